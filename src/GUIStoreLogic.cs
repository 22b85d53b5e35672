/*
 * Runs the in-game store screen. While enabled it hides the calling scene's UI root, shows panels
 * for credit packs, car packs, daily rewards, the starter-pack offer and purchase messages, and
 * keeps the back button's function in step with whichever panel is open. Other screens leave
 * requests in the Manager singleton's storeInitData, which OnEnable reads once and then clears.
 * Car packs are previewed by instantiating car prefabs onto spinner transforms and tweening the
 * camera between stop points, with arrowIndex and isCameraMoving guarding each move. Billing and
 * video callbacks from GUILogic refresh credits and show reward popups, and a coroutine counts
 * down the starter-pack offer.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using Unibill;

/// <summary>
/// Unity calls Awake before the first OnEnable, so the starter-pack state and back-button function
/// set in Awake are in place before OnEnable chooses which panel to show.
/// </summary>
public class GUIStoreLogic : GUILogic
{
    /// <summary>
    /// OnEnable looks the scene's UI root up by this exact name, so the root object in every scene
    /// that opens the store must carry it.
    /// </summary>
    private const string UI_ROOT_NAME_GAME_OBJECT = "UI Root";

    public UIPanel pnStarterPackBought;               // Panel que se muestra cuando el jugador se ha aprovisionado del Starter Pack
    public GameObject gridStarterPack;
    public UIPanel pnStarterPack;                  // Panel que oferta el Starter Pack
    public DailyRewardLogic dailyRewardLogic;           // Componente con la logica de las RecompensasDiarias
    /// <summary>
    /// Set in OnEnable and re-enabled then cleared in OnDisable, so each enable must be matched by
    /// a disable for the caller's UI to come back.
    /// </summary>
    private GameObject currentUIRootDisabled;           // El UI Root que se ha desactibado para no imterferir con los nuevos paneles que se crean en la nueva escena
    [SerializeField] private UIPanel pnInfoReward;      // Panel que muestra la recompensa y el mensaje
    public UIPanel pnPackStore;                           // Panel que se usa para mostrar packs concretos en el PackStore
    [SerializeField] private UIPanel pnPurchaseInfo;      // Panel que indica que no se dispone de los creditos suficientes para comprar el pack
    [SerializeField] private UIPanel pnStore;             // Panel de la store principal
    [SerializeField] private UIPanel pnInfoPurchaseFailed;// Panel que muestra un mensaje informativo cuando falla la compra
    [SerializeField] private UIPanel pnNoInternet;        // Panel que muestra un mensaje notificando de la falta de conexion de red

    [SerializeField] private UILabel lbQuantity;          // Texto de cantidad de la recompensa
    
    [SerializeField] private UILabel lbCreditsStore;       // Texto que muestra los Creditos dentro de la Store
    [SerializeField] private UILabel lbCreditsStorePack;       // Texto que muestra los Creditos dentro de la Store cuando aprietas un pack
    [SerializeField] private UILabel lbCreditsDailyRewards; // Texto que muestra los Creditos en la interfaz de RecompensasDiarias
    [SerializeField] private UIPanel pnDailyRewards;      // Panel que muestra las RecompensasDiarias
    [SerializeField] private UIPanel pnInfo;              // Panel informativo de lo que hace cada pack (muestra un texto y un icono de lo que ofrece)
    public UILabel lbInfoTitle;                           // Texto del titulo de la recompensa
    public UILabel lbInfoText;                            // Texto que muestra en el Panel pnInfo que informa sobre lo que hace cada Pack en interfaz principal de la store (en pnStore)
    [SerializeField] private UIWidget btShowVideo;        // Boton del panel pnStore que permite mostrar el video para ganar creditos
    [SerializeField] private UIWidget lbVideoNotAvailable;// Boton que informa de que no hay videos disponibles ahora mismo en el panel pnStore

    /// <summary>
    /// Read by UpdateRewards and ShowPanelInfoReward to draw the daily-reward car; dailyRewardCarID
    /// below is the id checked for ownership through the "keyCar" + id setting key.
    /// </summary>
    public string dailyRewardsCarSpriteName;                // Sprite display of DailyReward CarIcon
    public int dailyRewardCarID;

    public BackButtonStore backButton;

    public AudioSource rewardClaimedSound;

    public UIGrid      carsGrid;
    /// <summary>
    /// Set by both ShowThisPack overloads; BuyThisPack unlocks every car whose purchasablePack
    /// equals this value.
    /// </summary>
    public InfoCar.PurchasablePack currentPack;

    public UILabel lbPurchaseInfo;
    /// <summary>
    /// PutCarSpinner uses only spinner[0]; PutCarSpinnerNew places car i on spinner[i], so this
    /// array needs at least as many entries as currentCars.
    /// </summary>
    public Transform[] spinner;
    public UIWidget btBuyPack;
    public UIWidget btBuyCar;
    public UIWidget btPackBought;
    public UIPanel pnScrollViewCars;
    public UISprite spSoloPack;
    public UILabel lbPackName;
    public UIPanel pnScrollView;
    public UISprite spriteCar;
    public UISprite spriteCredits;
    public UIWidget wdContainerCreditsReward;
    public Camera mainCamera;

    public UIDailyRewardSpriteLogic[] dailyRewardSprites;

    public UIWidget btClaimDailyReward; 
    public UILabel lbDailyReward;
    public UILabel lbDailyRewardsInfo;

    public UISprite spCarReward;

    public UIWidget btOkInfoReward; 

    public UISprite guiBackButton;
    
    /// <summary>
    /// When true, UpdateRewards shows the claim state without asking dailyRewardLogic, and then
    /// sets it back to false, so it acts once.
    /// </summary>
    public bool flagReset;

    public GameObject currentCar;

    public UISprite leftArrow;
    public UISprite rigthArrow;
    public UISprite upArrow;
    public UISprite downArrow;

    /// <summary>
    /// Index into currentCars and stopPointsCamera of the car the camera faces; -1 means none
    /// chosen yet. Nothing here sets it back to -1, so the fallback to slot 1 in PutCarSpinnerNew
    /// only runs while it is still -1.
    /// </summary>
    private int arrowIndex = -1;

    public GameObject[] currentPrefabs;
    /// <summary>
    /// Its length fixes how many cars PutCarSpinnerNew loads; slot i sits on spinner[i] and is
    /// viewed from stopPointsCamera[i].
    /// </summary>
    public GameObject[] currentCars;

    /// <summary>
    /// FORWARD tweens from backPosition to the selected car's stop point, BACKWARD the reverse, and
    /// LEFT and RIGHT between neighbouring stop points.
    /// </summary>
    public enum CameraMovement
    {
        FORWARD,
        BACKWARD,
        LEFT,
        RIGHT,
    }

    /// <summary>
    /// MoveCamera sets its from and to transforms and restarts it for every accepted camera move.
    /// </summary>
    public TweenTransform tweenTransform;
    public Transform[] stopPointsCamera;
    public Transform backPosition;

    /// <summary>
    /// Set to true when a move starts; only SetIsCameraMoving clears it, and until then MoveCamera
    /// ignores new moves and SelectCar leaves arrowIndex unchanged.
    /// </summary>
    private bool isCameraMoving = false;
    private CameraMovement currentCameraState;
    /// <summary>
    /// Stored by ShowThisPack; when true, PutCarSpinnerNew does not look for the menu's current car
    /// and falls back to the back view.
    /// </summary>
    private bool fromStore;
    public InfoCar[] currentInfoCars; 

    /// <summary>
    /// Seconds left on the starter-pack offer, re-read from the manager's chrono on each pass of
    /// RefreshCrono.
    /// </summary>
    private float starterPackTime = 0.0f;
    private float savedStarterPackTime;

    public UILabel lbCounterofferPopup;
    public UILabel lbCounterofferStore;


    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    private void Awake()
    {
        // Registers this instance on the shared manager so other code can reach the store, and
        // creates the watch-video task with a 75-credit reward.
        MySingleton<Manager>.Instance.guiStoreLogic = this;
        MySingleton<Manager>.Instance.taskManager.taskWatchVideoForCredits = new Task(TaskManager.TaskId.WatchVideoForCredits.ToString(), new RewardCredit(75));

        // The whole starter-pack setup, including the countdown, runs only while the offer has
        // been neither bought nor ended; otherwise the offer grid and popup are hidden at once.
        if ( !SettingsManager.GetStarterPackBoughtOrEnded() )
        {
            NGUITools.SetActive(gridStarterPack, true);
            // The popup opens automatically only if it has not already been seen and the store was
            // not opened from pause.
            if ( !MySingleton<Manager>.Instance.starterPopUpAlreadySeen && !MySingleton<Manager>.Instance.storeInitData.packStoreFromPause) 
            {
                // It also needs a menu logic to exist and the store not to have been opened from
                // the garage. If purchases are being restored, the back button still closes the
                // offer but the popup itself stays hidden.
                if (MySingleton<Manager>.Instance.guiMenuLogic && !MySingleton<Manager>.Instance.guiMenuLogic.openingPackStoreFromGaraje ) 
                {
                    MySingleton<Manager>.Instance.starterPackPanelIsActive = true;
                    backButton.function = GUIStoreButton.StoreButtonFunction.CloseStarterPack;
                    if ( ! MySingleton<Manager>.Instance.restorePurchases ) 
                    {
                        NGUITools.SetActive(pnStarterPack.gameObject, true);
                    }
                }
            }
            else
            {
                // The seen flag is consumed here, so the next time the store opens the popup can
                // appear again.
                MySingleton<Manager>.Instance.starterPopUpAlreadySeen=false;
            }
           
            if (MySingleton<Manager>.Instance.guiMenuLogic)
            {
                // Clears the garage flag so that it only applies to the one store opening that set
                // it.
                MySingleton<Manager>.Instance.guiMenuLogic.openingPackStoreFromGaraje=false;
            }

            // Countdown that recolours and updates the offer timers and hides the offer when the
            // time runs out.
            StartCoroutine(RefreshCrono());
        }
        else
        {
            HideStarterPack();
        }
        
    }

    /// <summary>
    /// This function is called when the object becomes enabled and active.
    /// </summary>
    protected override void OnEnable()
    {
        // The order below matters: the caller's UI root is hidden first, then credits and rewards
        // are drawn, then pending requests in storeInitData are served, each of which may replace
        // the visible panel and the back-button function.
        base.OnEnable();

        mainCamera = Camera.main;

        // Ocultamos el UI Root de la escena que lanza esta interfaz para evitar que los botones actuen
        // Seleccionamos el UI Root de la escena
        currentUIRootDisabled = GameObject.Find(UI_ROOT_NAME_GAME_OBJECT);
        if (currentUIRootDisabled == null)
        {
            Debug.LogError("Revisar que el UI Root de la escena se llama como indica la constante UI_ROOT_NAME_GAME_OBJECT");
        }
        // Deactivating the caller's root stops its buttons from reacting to touches while the
        // store is on top.
        NGUITools.SetActive(currentUIRootDisabled.gameObject, false);

        UpdateGUI();

        // Shows a credits popup when the manager has a pending store credit amount, and consumes
        // it.
        ShowInfoIfFlag();

        ShowPurchasablePack();

        // Passes the requested title, text and show flag; ShowInfoPanel clears them afterwards so
        // they are served once.
        ShowInfoPanel(MySingleton<Manager>.Instance.storeInitData.titleInfo, 
                      MySingleton<Manager>.Instance.storeInitData.textInfo, 
                      MySingleton<Manager>.Instance.storeInitData.InfoStore);

        // A request to open straight on the daily rewards is honoured and then cleared.
        if ( MySingleton<Manager>.Instance.storeInitData.storeDailyRewards)
        {
            ShowDailyRewardsPanel(true);

            MySingleton<Manager>.Instance.storeInitData.storeDailyRewards=false;
        }

        // Subscribed here and removed in OnDisable, so each enable/disable cycle adds exactly one
        // handler.
        MySingleton<Manager>.Instance.billingManager.StarterPackBoughtEvent += this.StarterPackWasBought;

        // A starter pack bought while the store was closed is announced when it next opens.
        if (MySingleton<Manager>.Instance.starterPackBought)
        {
            ShowStarterPackBought();
        }

        // These lookups walk a fixed path under the object named "Camera", so renaming or moving
        // any node in that hierarchy makes Find return null and the chained .gameObject throw.
        GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/Watch a video").gameObject.SetActive(false);

        // Logs the current text of each pack's claim label before it is overwritten below.
        Debug.Log("devlog--pnstore--miniPack"+GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/MiniPack/btClaim/Label").gameObject.GetComponent<UILabel>().text);

        Debug.Log("devlog--pnstore--bigPack"+GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/Big Pack/btClaim/Label").gameObject.GetComponent<UILabel>().text);
        Debug.Log("devlog--pnstore--mediumPack"+GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/Medium Pack/btClaim/Label").gameObject.GetComponent<UILabel>().text);
        Debug.Log("devlog--pnstore--storeElement"+GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/StoreElement/btClaim/Label").gameObject.GetComponent<UILabel>().text);
        Debug.Log("devlog--pnstore--megaPack"+GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/Mega Pack/btClaim/Label").gameObject.GetComponent<UILabel>().text);
        Debug.Log("devlog--pnstore--superMegaPack"+GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/Super Mega Pack/btClaim/Label").gameObject.GetComponent<UILabel>().text);
        Debug.Log("devlog--pnstore--smallPack"+GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/Small Pack/btClaim/Label").gameObject.GetComponent<UILabel>().text);

        
        // Overwrites the claim-button labels of the six credit packs with fixed text, replacing
        // whatever those labels held before.
        GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/MiniPack/btClaim/Label").gameObject.GetComponent<UILabel>().text = "看视频领取";
        GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/Small Pack/btClaim/Label").gameObject.GetComponent<UILabel>().text = "12元";
        GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/Medium Pack/btClaim/Label").gameObject.GetComponent<UILabel>().text = "18元";
        GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/Big Pack/btClaim/Label").gameObject.GetComponent<UILabel>().text = "30元";
        GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/Mega Pack/btClaim/Label").gameObject.GetComponent<UILabel>().text = "40元";
        GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/Super Mega Pack/btClaim/Label").gameObject.GetComponent<UILabel>().text = "60元";


        // Logs every component on the largest pack's claim button.
        foreach (Component c in GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/Super Mega Pack/btClaim").gameObject.GetComponents<Component>()) {
            Debug.Log("devlogtest---" + c);
         }
        // Deactivates five paid credit packs, the hourly reward entry and the recommended label of
        // the purchase-info panel; this runs after UpdateGUI, so it is the last word on their
        // visibility for this opening.
        GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/Small Pack").gameObject.SetActive(false);
        GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/Medium Pack").gameObject.SetActive(false);
        GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/Big Pack").gameObject.SetActive(false);
        GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/Mega Pack").gameObject.SetActive(false);
        GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/Super Mega Pack").gameObject.SetActive(false);
        GameObject.Find("Camera").transform.Find("pnStore/Scroll View/Grid/HourReward").gameObject.SetActive(false);
        GameObject.Find("Camera").transform.Find("PnPurchaseInfo/panel/lbRecommended").gameObject.SetActive(false);
        
        

    }

    /// <summary>
    /// This function is called when the behaviour becomes disabled.
    /// </summary>
    private void OnDisable()
    {
        // Volvemos a activar el UI Root
        NGUITools.SetActive(currentUIRootDisabled.gameObject, true);
        // Cleared so the next OnEnable looks the root up afresh in whatever scene is loaded then.
        currentUIRootDisabled = null;

        MySingleton<Manager>.Instance.billingManager.StarterPackBoughtEvent -= this.StarterPackWasBought;
        StopCoroutine(RefreshCrono());
    }

    /// <summary>
    /// Plays the reward sound regardless of the listener's volume setting and clears the manager's
    /// bought flag, so the confirmation appears once per purchase.
    /// </summary>
    public void ShowStarterPackBought()
    {
        rewardClaimedSound.ignoreListenerVolume = true;
        rewardClaimedSound.Play();
        
        NGUITools.SetActive(pnStarterPackBought.gameObject, true);
        MySingleton<Manager>.Instance.starterPackBought = false;

        
    }

    /// <summary>
    /// The confirmation panel owns the back button while it is open; closing it hands the button
    /// back to leaving the store.
    /// </summary>
    public void CloseStarterPackBought()
    {
        NGUITools.SetActive(pnStarterPackBought.gameObject, false);
        backButton.function = GUIStoreButton.StoreButtonFunction.ExitStore;
    }

    /// <summary>
    /// Empty or null title and text leave the labels with their previous text. The storeInitData
    /// request is always cleared, so a call with show false just consumes it.
    /// </summary>
    public void ShowInfoPanel( string title, string info, bool show )
    {
        if (title!=null && title!=string.Empty)
        {
            lbInfoTitle.text = title;
        }

        if ( info!=null && info!=string.Empty )
        {
            lbInfoText.text = info;
        }

        MySingleton<Manager>.Instance.storeInitData.titleInfo = null;
        MySingleton<Manager>.Instance.storeInitData.textInfo = null;
        MySingleton<Manager>.Instance.storeInitData.InfoStore = false;

        // When a starter pack purchase is waiting to be announced, the bought confirmation
        // replaces the info panel and the bought flag is cleared.
        if (show && ! MySingleton<Manager>.Instance.starterPackBought)
        { 
            NGUITools.SetActive(pnStore.gameObject, false);
            NGUITools.SetActive(pnInfo.gameObject, true);
        } 
        else if (show && MySingleton<Manager>.Instance.starterPackBought)
        {
            rewardClaimedSound.ignoreListenerVolume = true;
            rewardClaimedSound.Play();
            
            NGUITools.SetActive(pnStore.gameObject, false);
            
            NGUITools.SetActive(pnStarterPackBought.gameObject, true);
            MySingleton<Manager>.Instance.starterPackBought = false;
        }
    }

   
    /// <summary>
    /// Takes the amount already formatted as text and recentres the label when it has an
    /// auto-resize component, so numbers of different widths stay centred.
    /// </summary>
    public void ShowInfoRewardPanel( string amount )
    {

        lbQuantity.text = amount;

        Debug.Log("Label sin UIAutoResizable", lbQuantity);
        UIAutoResizeLabel autoResizableLabel = lbQuantity.GetComponent<UIAutoResizeLabel>();
        if (autoResizableLabel)
        {
            autoResizableLabel.RecenterInParent();
        }

        rewardClaimedSound.ignoreListenerVolume = true;
        rewardClaimedSound.Play();

        // The back button now closes this popup before it can leave the store.
        backButton.function = GUIStoreButton.StoreButtonFunction.HideInfoPanel;

        NGUITools.SetActive(pnInfoReward.gameObject, true);    
    }

    /// <summary>
    /// Hides both the reward popup and the not-enough-credits panel. The back button returns to the
    /// pack store when the store was entered through a car pack, flagged by ShowThisPack, and
    /// otherwise leaves the store.
    /// </summary>
    public void HideInfoPanel()
    {
        NGUITools.SetActive(pnInfoReward.gameObject, false);
        NGUITools.SetActive(pnPurchaseInfo.gameObject, false);

        if (!MySingleton<Manager>.Instance.storeInitData.storeFromCarPacks)
        {
            backButton.function = GUIStoreButton.StoreButtonFunction.ExitStore;
        }
        else
        {
            backButton.function = GUIStoreButton.StoreButtonFunction.BackToPackStore;
        }
    }

    /// <summary>
    /// Shown from PurchaseFailed; the back button first dismisses this message, and
    /// HideInfoPurchaseFailedPanel hands it back to leaving the store.
    /// </summary>
    public void ShowInfoPurchaseFailedPanel()
    {
        NGUITools.SetActive(pnInfoPurchaseFailed.gameObject, true);
        backButton.function = GUIStoreButton.StoreButtonFunction.HideInfoPurchaseFailed;
    }

    public void HideInfoPurchaseFailedPanel()
    {
        NGUITools.SetActive(pnInfoPurchaseFailed.gameObject, false);
        backButton.function = GUIStoreButton.StoreButtonFunction.ExitStore;
    }

    /// <summary>
    /// Refreshes the credit labels, the reward layout and the video button from the ads
    /// controller's current availability.
    /// </summary>
    public void UpdateGUI()
    {
        UpdateCredits();
        UpdateRewards();

        OnVideoRewardsAvailabilityChanged(MySingleton<Manager>.Instance.ads.heyzapController.IsVideoRewardAvailable());
    }

    /// <summary>
    /// The same "credits" balance feeds the three labels, so the main store, the pack view and the
    /// daily rewards always agree.
    /// </summary>
    public void UpdateCredits()
    {
        lbCreditsStore.text = Unibiller.GetCurrencyBalance ("credits").ToString();
        lbCreditsStorePack.text =  Unibiller.GetCurrencyBalance ("credits").ToString();
        lbCreditsDailyRewards.text = Unibiller.GetCurrencyBalance ("credits").ToString();

    }

    public void UpdateRewards()
    {
        // Mostramos el coche, por dia afortado siempre y cuando no lo tenga ya comprado, si no, se muestra la cantidad de creditos
        if (!SettingsManager.IsFirstTimeLastDayReward(DailyRewardLogic.KEY_FIRST_TIME_LAST_DAY_DAILY_REWARD) ||
             SettingsManager.IsCarBought("keyCar" + dailyRewardCarID.ToString()) )
        {
            NGUITools.SetActive(spriteCar.gameObject, false);
            NGUITools.SetActive(spriteCredits.gameObject, true);
        }
        else
        {
            spriteCar.atlas = MySingleton<Manager>.Instance.atlasCar;
            spriteCar.spriteName = dailyRewardsCarSpriteName;
        }

        // The two anchor and offset pairs match the two layouts of the list, with and without the
        // starter-pack grid, which Awake and HideStarterPack toggle on the same setting.
        if (SettingsManager.GetStarterPackBoughtOrEnded())
        {
            pnScrollView.topAnchor.absolute = -159;
            pnScrollView.UpdateAnchors();
            SpringPanel.Begin(pnScrollView.gameObject, new Vector3(0, 43), 7);

        } 
        else if (!SettingsManager.GetStarterPackBoughtOrEnded())
        {
            pnScrollView.topAnchor.absolute = -274;
            pnScrollView.UpdateAnchors();
            SpringPanel.Begin(pnScrollView.gameObject, new Vector3(0, -71), 8);
        }

        // Actualizamos el Panel de las RecompensasDiarias
        if (flagReset || dailyRewardLogic.UpdateDailyReward(0))
        {
            btClaimDailyReward.GetComponent<TweenColor>().enabled = true; 
            btClaimDailyReward.GetComponent<TweenScale>().enabled = true; 
            lbDailyReward.text = Localization.Get ("claim");

            flagReset = false;
        }
        else 
        {
            // Stopping the tweens alone would freeze the button mid-animation, so its colour and
            // scale are put back to the tween's start colour and unit scale.
            TweenColor tweenColor = btClaimDailyReward.GetComponent<TweenColor>();
            tweenColor.enabled = false;
            btClaimDailyReward.GetComponent<TweenScale>().enabled = false;
            btClaimDailyReward.GetComponent<UISprite>().color = tweenColor.from;
            btClaimDailyReward.transform.localScale = Vector3.one;
            lbDailyReward.text = Localization.Get ("view");
        }      
    }

    public override void UpdateLocalizeLabels()
    {

    }

    /// <summary>
    /// Does nothing when no video is ready. Each call builds a new 75-credit task for the ads
    /// controller and logs a rewarded-video event tagged "IAP_shop".
    /// </summary>
    public void ShowVideoRewardForCredits()
    {
        if ( MySingleton<Manager>.Instance.ads.heyzapController.IsVideoRewardAvailable())
        {
            MySingleton<Manager>.Instance.ads.heyzapController.ShowVideoReward(new Task(TaskManager.TaskId.WatchVideoForCredits.ToString(), new RewardCredit(75)));
        
            ManagerAnalytics.instance.FireRewardedVideo("IAP_shop");
        }
    }

    public void ShowInternetFailedPanel(bool show)
    {
        NGUITools.SetActive(pnNoInternet.gameObject, show);
    }

    /// <summary>
    /// Showing refreshes the reward state and makes the back button hide this panel; hiding hands
    /// the back button to the pack store or to leaving the store, as HideInfoPanel does.
    /// </summary>
    public void ShowDailyRewardsPanel(bool show)
    {
        if (show)
        {
            dailyRewardLogic.UpdateDailyReward(0);
            backButton.function = GUIStoreButton.StoreButtonFunction.HideDailyRewardsPanel;

        } 
        else if (!MySingleton<Manager>.Instance.storeInitData.storeFromCarPacks)
        {
            backButton.function = GUIStoreButton.StoreButtonFunction.ExitStore;
        }
        else
        {
            backButton.function = GUIStoreButton.StoreButtonFunction.BackToPackStore;
        }

        NGUITools.SetActive(pnDailyRewards.gameObject, show);
    }

    /// <summary>
    /// Stores the reward car's id on the manager for the next screen and leaves the store, then
    /// returns to the menu through the game logic when the last scene was index 2, or loads scene 1
    /// otherwise.
    /// </summary>
    public void ShowEarnedCar()
    {
        MySingleton<Manager>.Instance.carUnlockedId = dailyRewardCarID;

        ExitStore();

        if (MySingleton<Manager>.Instance.storeInitData.lastSceneLoaded == 2)
        {
            MySingleton<Manager>.Instance.guiGameLogic.BackToMenu();
        }
        else
        {
            Application.LoadLevel(1);
        }
    }

    /// <summary>
    /// After the day is claimed, UpdateGUI redraws credits and the claim button from the new reward
    /// state.
    /// </summary>
    public void ClaimReward()
    {
        // Marcamos el dia como recogido y comprobamos si el siguiente dia pasado se daba coche
        dailyRewardLogic.ClaimDay();

        // Actualizamos el GUI y mostramos la nueva recompensa 
        UpdateGUI();
    }

    /// <summary>
    /// For example, with day 2, slots 0 and 1 show done, slot 2 today, slot 3 tomorrow and the rest
    /// are hidden. dailyRewardSprites needs at least TOTAL_REWARDS entries.
    /// </summary>
    public void CanCollectLogic( int day )
    {
        for (int i = 0; i < DailyRewardLogic.TOTAL_REWARDS; ++i)
        { 
            if ( i < day)
            { 
                dailyRewardSprites[i].ShowDone(); 
            }
            else if( i == day )
            {
                dailyRewardSprites[i].ShowToday();
            }
            else if ( i == day + 1 )
            {
                dailyRewardSprites[i].ShowTomorrow();
            }
            else
            {
                dailyRewardSprites[i].HideAll();
            }
        }  
    }
    
    /// <summary>
    /// Used when today's reward has already been claimed: with day 2, slots 0 and 1 show done, slot
    /// 2 shows as tomorrow and the rest are hidden.
    /// </summary>
    public void CannotCollectLogic( int day )
    {
        for (int i = 0; i < DailyRewardLogic.TOTAL_REWARDS; ++i)
        { 
            if ( i < day)
            { 
                dailyRewardSprites[i].ShowDone(); 
            }
            else if( i == day )
            {
                dailyRewardSprites[i].ShowTomorrow();
            }
            else
            {
                dailyRewardSprites[i].HideAll();
            }
        }
        
    }

    /// <summary>
    /// Restarts the strip at slot 0. Normally slot 0 is today and slot 1 tomorrow; when lastDay is
    /// true, slot 0 only shows as tomorrow.
    /// </summary>
    public void ResetLogic(bool lastDay)
    {
        if (!lastDay)
        {
            for (int i = 0; i < DailyRewardLogic.TOTAL_REWARDS; ++i)
            {
                if (i == 0)
                {
                    dailyRewardSprites[i].ShowToday();
                }
                else if(i == 1)
                {
                    dailyRewardSprites[i].ShowTomorrow();
                }
                else
                {
                    dailyRewardSprites[i].HideAll();
                }
            }
        }
        else
        {
            for (int i = 0; i < DailyRewardLogic.TOTAL_REWARDS; ++i)
            { 
                if( i == 0 )
                {
                    dailyRewardSprites[i].ShowTomorrow();
                }
                else
                {
                    dailyRewardSprites[i].HideAll();
                }
            }
        }

    }

    /// <summary>
    /// Closes only the popup; the offer stays in the store grid until it is bought or expires.
    /// </summary>
    public void CloseStarterPackPanel()
    {
        NGUITools.SetActive(pnStarterPack.gameObject, false);
        MySingleton<Manager>.Instance.starterPackPanelIsActive = false;

        backButton.function = GUIStoreButton.StoreButtonFunction.ExitStore;
    }

    /// <summary>
    /// Removes the offer from both the grid and the popup, then calls UpdateGUI so the scroll view
    /// re-anchors to the layout without it.
    /// </summary>
    public void HideStarterPack()
    {
        NGUITools.SetActive(gridStarterPack, false);
        NGUITools.SetActive( pnStarterPack.gameObject,false) ;
        MySingleton<Manager>.Instance.starterPackPanelIsActive = false;
        UpdateGUI();
    }

    /// <summary>
    /// Handler for the billing manager's starter-pack event, subscribed in OnEnable.
    /// </summary>
    public void StarterPackWasBought()
    {
        HideStarterPack();
        ShowStarterPackBought();
    }


    /// <summary>
    /// A negative value marks a car reward: the car sprite replaces the credits container, e.g. -1
    /// shows the daily-reward car while 500 shows credits. The label shows the raw value either
    /// way.
    /// </summary>
    public void ShowPanelInfoReward(decimal value)
    {
        backButton.function = GUIStoreButton.StoreButtonFunction.HideInfoPanel;

        lbQuantity.text = value.ToString();

        if (value<0)
        {
            spCarReward.atlas = MySingleton<Manager>.Instance.atlasCar;
            spCarReward.spriteName = dailyRewardsCarSpriteName;
            
            NGUITools.SetActive(spCarReward.gameObject, true);
            NGUITools.SetActive(wdContainerCreditsReward.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(spCarReward.gameObject, false);
            NGUITools.SetActive(wdContainerCreditsReward.gameObject, true);
        }
        
        NGUITools.SetActive(pnInfoReward.gameObject, true);

        rewardClaimedSound.ignoreListenerVolume = true;
        rewardClaimedSound.Play();

    }

    /// <summary>
    /// TestAlmostADay and TestMoreThanADay pass straight through to the daily reward logic.
    /// </summary>
    public void TestAlmostADay()
    {
        dailyRewardLogic.TestAlmostADay();
    }
    public void TestMoreThanADay()
    {
        dailyRewardLogic.TestMoreThanADay();
    }

    // Mostramos este cuando se quiere mostrar unos de los packs iso que compra
    public void ShowPurchasablePack()
    {
        // A pack requested by another screen switches from the main store to the pack view and
        // hides the main camera, looking it up by tag if OnEnable did not cache it. The request is
        // then cleared so the next opening starts on the main store.
        if (MySingleton<Manager>.Instance.storeInitData.packID != InfoCar.PurchasablePack.none) 
        {
            NGUITools.SetActive(pnStore.gameObject, false);

            NGUITools.SetActive(pnPackStore.gameObject, true);

            if (mainCamera == null)
            {
                mainCamera = GameObject.FindGameObjectWithTag("MainCamera").camera;
            }
            NGUITools.SetActive(mainCamera.gameObject, false);
            
            ShowThisPack(MySingleton<Manager>.Instance.storeInitData.packID);

            MySingleton<Manager>.Instance.storeInitData.packID = InfoCar.PurchasablePack.none;
            MySingleton<Manager>.Instance.storeInitData.pack = null;
        }

        // The back button closes the starter-pack popup while that popup is up, otherwise it
        // leaves the store.
        if (MySingleton<Manager>.Instance.starterPackPanelIsActive)
        {
            backButton.function = GUIStoreButton.StoreButtonFunction.CloseStarterPack;
        } else {
            backButton.function = GUIStoreButton.StoreButtonFunction.ExitStore;
        }
    }


    // Muestra un pack concreto (solo packs con coches)
    public void ShowThisPack(InfoCar.PurchasablePack pack, bool reloadCar = true, bool fromStore = false)
    {
        // Marks the store as entered through a car pack, so later back presses return to the pack
        // store.
        MySingleton<Manager>.Instance.storeInitData.storeFromCarPacks = true;
        this.fromStore = fromStore;
        currentPack = pack;

        if (lbPackName)
        {
            NGUITools.SetActive(lbPackName.gameObject, true);
            lbPackName.text = Localization.Get(MySingleton<Manager>.Instance.GetPackNameKey(currentPack));
        }
        
        // Outside SanFrancisco the car grid is refilled: all children are hidden, then one child
        // per car of the pack is shown in order, so the grid needs at least as many children as
        // the pack has cars.
        if( MySingleton<Manager>.Instance.selectedGame != Manager.SelectedGame.SanFrancisco)
        {
            // Ocultamos los coches
            foreach (Transform t in carsGrid.transform)
            {
                t.gameObject.SetActive(false);
            }
        }

        // Mostramos los coches del pack

        int indexArray = 0;
        bool indexLoadSpinner = true;
        bool allBought = true;

        foreach (InfoCar infoCar in MySingleton<Manager>.Instance.carsInfoPrefabs)
        {
            if (infoCar.purchasablePack == pack)
            {

                // Colocamos el sprite y mostramos el coche, si existia
                if( MySingleton<Manager>.Instance.selectedGame != Manager.SelectedGame.SanFrancisco)
                {
                    carsGrid.GetChild(indexArray).gameObject.SetActive(true);
                    carsGrid.GetChild(indexArray).GetComponentInChildren<UISprite>().atlas = MySingleton<Manager>.Instance.atlasCar;
                    carsGrid.GetChild(indexArray).GetComponentInChildren<UISprite>().spriteName = infoCar.iconName;
                    carsGrid.GetChild(indexArray).GetComponentInChildren<GUICarId>().carId = infoCar.id;
                }

                // Parsed as (indexLoadSpinner && reloadCar) || packStoreFromPause. Both flags are
                // cleared after the first load, so at most the first matching car triggers a
                // spinner load per call; SanFrancisco loads the whole pack at once.
                if ( indexLoadSpinner && reloadCar != false || MySingleton<Manager>.Instance.storeInitData.packStoreFromPause)
                {
                    if( MySingleton<Manager>.Instance.selectedGame == Manager.SelectedGame.SanFrancisco)
                    {
                        PutCarSpinnerNew(pack);
                    }
                    else
                    {
                    PutCarSpinner(infoCar.id);
                    }
                    indexLoadSpinner = false;
                    MySingleton<Manager>.Instance.storeInitData.packStoreFromPause = false;
                }

                if( ! infoCar.isBought)
                {
                    allBought = false;
                }

                indexArray++;
            }
        }

        // If no car matches the pack, allBought stays true and the pack is shown as already
        // bought.
        if( allBought ) 
        {
            HideBuyPackButton(true);
        } 
        else
        {
            HideBuyPackButton(false);
        }
    }

    // Muestra un pack concreto (packs varios)
    public void ShowThisPack(InfoPack infoPack, bool reloadCar = true, bool fromStore = false)
    {
        Debug.Log("devlog--storeLogic--ShowThisPack"+infoPack.packId);
        MySingleton<Manager>.Instance.storeInitData.storeFromCarPacks = true;
        this.fromStore = fromStore;
        currentPack = infoPack.packId;

        if (lbPackName)
        {
            NGUITools.SetActive(lbPackName.gameObject, false);
            if (lbPackName)
            {
                NGUITools.SetActive(lbPackName.gameObject, true);
                lbPackName.text = Localization.Get(infoPack.packNameKey);
            }
        }

        // Ocultamos los coches
        foreach (Transform t in carsGrid.transform)
        {
            t.gameObject.SetActive(false);
        }

        

        int indexArray = 0;
        bool indexLoadSpinner = true;
        bool allBought = true;

        // Mostramos los coches del pack

        foreach (InfoCar infoCar in MySingleton<Manager>.Instance.carsInfoPrefabs)
        {
            if (infoCar.purchasablePack == infoPack.packId)
            {

                // Colocamos el sprite y mostramos el coche, si existia
                carsGrid.GetChild(indexArray).gameObject.SetActive(true);
                carsGrid.GetChild(indexArray).GetComponentInChildren<UISprite>().atlas = MySingleton<Manager>.Instance.atlasCar;
                carsGrid.GetChild(indexArray).GetComponentInChildren<UISprite>().spriteName = infoCar.iconName;
                carsGrid.GetChild(indexArray).GetComponentInChildren<GUICarId>().carId = infoCar.id;

                if ( indexLoadSpinner && reloadCar != false || MySingleton<Manager>.Instance.storeInitData.packStoreFromPause)
                {
                    if( MySingleton<Manager>.Instance.selectedGame == Manager.SelectedGame.SanFrancisco)
                    {
                        PutCarSpinnerNew(currentPack);
                    }
                    else
                    {
                        PutCarSpinner(infoCar.id);
                    }
                    indexLoadSpinner = false;
                    MySingleton<Manager>.Instance.storeInitData.packStoreFromPause = false;
                }

                if( ! infoCar.isBought)
                {
                    allBought = false;
                }
                
                indexArray++;
            }
        }
        
        
        if( allBought ) 
        {
            HideBuyPackButton(true);
        } 
        else
        {
            HideBuyPackButton(false);
        }
    }

    public void BuyThisPack()
    {
        Debug.Log("devlog--storelogic--BuyThisPack");
        // A pack costs 5500 credits. With less, the offers panel shows the shortfall and the
        // method returns before anything is debited or unlocked.
        if (Unibiller.GetCurrencyBalance ("credits") < 5500)
        {
            
            ShowOffersPanel( true, true );
            backButton.function = GUIStoreButton.StoreButtonFunction.HideOffersPanel;
            
            return;
        }

        // Stats are counted and the sound played before the debit; only cars not yet owned are
        // unlocked and reported to analytics, so owned cars get no second event.
        MySingleton<Manager>.Instance.stats.AddCarPackBought();

        rewardClaimedSound.ignoreListenerVolume = true;
        rewardClaimedSound.Play();

        Unibiller.DebitBalance("credits", 5500);

        foreach (InfoCar infoCar in MySingleton<Manager>.Instance.carsInfoPrefabs)
        {
            if (infoCar.purchasablePack == currentPack) 
            {
                if (! infoCar.isBought)
                {
                    infoCar.isBought = true;
                    ManagerAnalytics.instance.FireCarUnlocked (infoCar.idName, "currency_pack");
                }
            }
        }

        UpdateCredits();
        // After buying, the buy-pack button gives way to the bought marker, and the solo-pack and
        // buy-car buttons are hidden.
        HideBuyPackButton(true);
        HideSoloPackButton(true);
        HideBuyCarButton(true);
    }


    public void BuyThisCar()
    {
        Debug.Log("devlog--storelogic--BuyThisPack");
        // A single car costs 3500 credits; with less, the offers panel shows the car shortfall and
        // nothing is debited.
        if (Unibiller.GetCurrencyBalance ("credits") < 3500)
        {
            ShowOffersPanel( true, false);
            backButton.function = GUIStoreButton.StoreButtonFunction.HideOffersPanel;
            return;
        }

        rewardClaimedSound.ignoreListenerVolume = true;
        rewardClaimedSound.Play();

        Unibiller.DebitBalance("credits", 3500);
        

        // Marks the InfoCar on the car now on the spinner as bought.
        currentCar.GetComponent<InfoCar>().isBought = true;
        ManagerAnalytics.instance.FireCarUnlocked (currentCar.GetComponent<InfoCar>().idName, "currency_car_from_pack");

        HideBuyCarButton(true);
        UpdateCredits();
    }

    public void ShowOffersPanel( bool show, bool isPack = false )
    {
        if ( show )
        {
            // Shortfall is price minus balance, cast to int: with 2000 credits a car is 1500 short
            // and a pack 3500 short.
            int creditsMissing = (int)(3500 
                                       - Unibiller.GetCurrencyBalance("credits")); 
            if( isPack )
            {
                creditsMissing = (int) (5500 
                                        - Unibiller.GetCurrencyBalance("credits"));
            }
            lbPurchaseInfo.text = (string.Format(Localization.Get("need_more_credits_placeholder"), creditsMissing.ToString()));
        }

        NGUITools.SetActive(pnPurchaseInfo.gameObject, show);

        // Hiding the panel hands the back button back to leaving the store.
        if ( ! show )
        {
            backButton.function = GUIStoreButton.StoreButtonFunction.ExitStore;
        }

    }

    /// <summary>
    /// Shows one car on spinner[0] for non-SanFrancisco packs. The car is rebuilt only when none is
    /// loaded or a different id is asked for; the same id keeps the existing instance.
    /// </summary>
    public void PutCarSpinner(int carId)
    {
      
        MySingleton<Manager>.Instance.indexLastCarInstantiate = carId;

        if ( currentCar && currentCar.GetComponent<InfoCar>().id != carId )
        {
            NGUITools.Destroy(currentCar);
        }
        
        // The id clause covers the car destroyed just above, since a destroyed Unity object still
        // tests as present until the end of the frame.
        if ( ! currentCar || (currentCar && currentCar.GetComponent<InfoCar>().id != carId ) )
        {
            InfoCar car = MySingleton<Manager>.Instance.carsInfoPrefabs[MySingleton<Manager>.Instance.GetIndexArrayPosFromId(carId)];
            // The prefab is loaded from Resources by the car's idName, so every car needs a prefab
            // of that name in a Resources folder.
            GameObject go = Resources.Load(car.idName) as GameObject;
            currentCar = GameObject.Instantiate(go, spinner[0].position, spinner[0].rotation) as GameObject;
            
            // Freezing X and Z position keeps the car in place on the spinner while still letting
            // it move vertically and rotate.
            currentCar.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;

            // Puts the car on the Store layer, leaving subtrees already on the Interior layer
            // untouched.
            SetLayerCulled(currentCar, LayerMask.NameToLayer("Store"), LayerMask.NameToLayer("Interior"));
            InfoCar infoCar = NGUITools.AddMissingComponent<InfoCar>(currentCar);
            infoCar.Initialize(car);

            // Buy-car shows only for unowned purchasable cars; the solo-pack marker shows only for
            // unowned cars that are not purchasable.
            HideBuyCarButton(infoCar.isBought || ! infoCar.purchasable );
            HideSoloPackButton(infoCar.isBought || infoCar.purchasable );

            // Desactivamos las camaras del inetrior
            Camera[] camaras = currentCar.GetComponentsInChildren<Camera>();
            foreach(Camera cam in camaras)
            {
                cam.gameObject.SetActive(false);
            }


            // Parenting to the spinner makes the car turn with it.
            currentCar.transform.parent = spinner[0].transform;
        }

        pnScrollViewCars.GetComponent<UIScrollView>().ResetPosition();

    }

    /// <summary>
    /// Loads a whole pack onto the spinners, one car per currentCars slot. The manager's
    /// alreadyLoaded flag and last pack let a repeated call for the same pack only refresh the
    /// buttons.
    /// </summary>
    public void PutCarSpinnerNew(InfoCar.PurchasablePack pack)
    {
        // Switching to a different pack destroys all previously spawned cars and forces a reload.
        if ( MySingleton<Manager>.Instance.indexLastPackInstantiate != InfoCar.PurchasablePack.none 
             && MySingleton<Manager>.Instance.indexLastPackInstantiate != pack )
        {
            foreach (GameObject spinnerCar in currentCars)
            {
                NGUITools.Destroy(spinnerCar);
            }

            MySingleton<Manager>.Instance.alreadyLoaded = false;

        }

        if ( ! MySingleton<Manager>.Instance.alreadyLoaded )
        {
            int loadIndex = 0;
            int indexFake = -1;

            // Every slot is instantiated below, so the pack must contain exactly
            // currentCars.Length cars: fewer leaves null entries and more overruns the array.
            InfoCar[] load = new InfoCar[currentCars.Length];

            foreach (InfoCar infoCar in MySingleton<Manager>.Instance.carsInfoPrefabs)
            {
                if( infoCar.purchasablePack == pack)
                {
                    load[loadIndex] = infoCar;

                    if ( indexFake == -1 && ! infoCar.purchasable)
                    {
                         indexFake = loadIndex;
                    }

                    loadIndex++;
                }
            } 

            // Moves that car (if any) into slot 1, the slot the back view starts on. For example, with cars
            // [A, B, C] where C is not purchasable, indexFake is 2 and load becomes [A, C, B].
            if (indexFake != 1 && indexFake != -1)
            {
                InfoCar swap = load[1];
                load[1] = load[indexFake];
                load[indexFake] = swap;
            }

            for (int i = 0; i < load.Length; i++ )
            {
                GameObject go = Resources.Load(load[i].idName) as GameObject;
                currentCars[i] = GameObject.Instantiate(go, spinner[i].position, spinner[i].rotation) as GameObject;
                // Unlike PutCarSpinner, these cars freeze all motion.
                currentCars[i].rigidbody.constraints = RigidbodyConstraints.FreezeAll;
                
                SetLayerCulled(currentCars[i], LayerMask.NameToLayer("Store"), LayerMask.NameToLayer("Interior"));
                
                InfoCar infoCar = NGUITools.AddMissingComponent<InfoCar>(currentCars[i]);
                infoCar.Initialize(load[i]);

                // Desactivamos las camaras del inetrior
                Camera[] camaras = currentCars[i].GetComponentsInChildren<Camera>();
                foreach(Camera cam in camaras)
                {
                    cam.gameObject.SetActive(false);
                }


                currentCars[i].transform.parent = spinner[i].transform;

                // Si no ha venido de la store, busca el actual coche y mira el indice en el que esta
                if (!fromStore && MySingleton<Manager>.Instance.guiMenuLogic.currentCar != null)
                {
                    if( currentCars[i].GetComponent<InfoCar>().id == MySingleton<Manager>.Instance.guiMenuLogic.currentCar.GetComponent<InfoCar>().id)
                    {
                        arrowIndex = i;
                        MoveCamera(CameraMovement.FORWARD);
                    }
                }
            }

            // Without a match, slot 1, where the first non-purchasable car was moved, is selected
            // and the camera shows the back view.
            if (arrowIndex < 0)
            {
                arrowIndex = 1;
                MoveCamera(CameraMovement.BACKWARD);
            }

            currentCar = currentCars[arrowIndex];


            MySingleton<Manager>.Instance.alreadyLoaded = true;
        }

       
        // Runs for both fresh and reused loads, so buttons always reflect the selected car.
        InfoCar infoCarData = currentCar.GetComponent<InfoCar>();

        HideBuyCarButton(infoCarData.isBought || ! infoCarData.purchasable );

        // While the up arrow is visible the camera is in the back view, so buy-car and solo-pack
        // are both hidden. In the else branch the upArrow test is always true, leaving isBought ||
        // purchasable.
        if (upArrow.gameObject.activeSelf)
        {
            HideSoloPackButton(true);
            HideBuyCarButton(true);
        }
        else
        {
            HideSoloPackButton(! upArrow.gameObject.activeSelf && (infoCarData.isBought || infoCarData.purchasable ));
        }


        // Remembered so the next call can tell whether the pack changed.
        MySingleton<Manager>.Instance.indexLastPackInstantiate = pack;

    }

    /// <summary>
    /// Recursively sets layer on go and its children, but any child already on layerCulled stops
    /// the recursion, keeping that whole subtree on its own layer. It logs the name and layer
    /// whenever the layer is not 13.
    /// </summary>
    public static void SetLayerCulled(GameObject go, int layer, int layerCulled)
    {
        go.layer = layer;
         
        if (layer != 13)
        {
            Debug.Log(go.name);
            Debug.Log(layer);
        }
        Transform t = go.transform;
            
        for (int i = 0, imax = t.childCount; i < imax; ++i)
        {
            Transform child = t.GetChild(i);

            if ( child.gameObject.layer != layerCulled) 
            {
                SetLayerCulled(child.gameObject, layer, layerCulled);
            }
        }
    }

    /// <summary>
    /// Main store and the pack-related panels are toggled opposite each other. Both the back button
    /// and this object's own store button get the same function.
    /// </summary>
    public void ShowOrHideStore(bool show)
    {
        NGUITools.SetActive(pnStore.gameObject, show);
        NGUITools.SetActive(pnPurchaseInfo.gameObject, ! show);
        NGUITools.SetActive(pnPackStore.gameObject, ! show);

        if (!MySingleton<Manager>.Instance.storeInitData.storeFromCarPacks)
        {
            backButton.function = GUIStoreButton.StoreButtonFunction.ExitStore;
            GetComponent<GUIStoreButton>().function = GUIStoreButton.StoreButtonFunction.ExitStore;
        }
        else
        {
            backButton.function = GUIStoreButton.StoreButtonFunction.BackToPackStore;
            GetComponent<GUIStoreButton>().function = GUIStoreButton.StoreButtonFunction.BackToPackStore;
        }
    }

    public void BackToPackStore()
    {
        NGUITools.SetActive(pnStore.gameObject, false);

        NGUITools.SetActive(pnPackStore.gameObject, true);

        NGUITools.SetActive(pnDailyRewards.gameObject, false);

        backButton.function = GUIStoreButton.StoreButtonFunction.ExitStore;
    }



    /// <summary>
    /// Passing true hides the buy-pack button and shows the bought marker; false does the reverse.
    /// </summary>
    public void HideBuyPackButton(bool show)
    {
        NGUITools.SetActive(btBuyPack.gameObject, ! show);
        NGUITools.SetActive(btPackBought.gameObject, show);
    }
    /// <summary>
    /// True hides the button.
    /// </summary>
    public void HideBuyCarButton(bool show)
    {
        NGUITools.SetActive(btBuyCar.gameObject, ! show);
    }
    /// <summary>
    /// True hides the solo-pack sprite.
    /// </summary>
    public void HideSoloPackButton(bool show)
    {
        NGUITools.SetActive(spSoloPack.gameObject, ! show);
    }

    #region GUILogic Overrides

    public override void PurchasesRestored(bool success)
    {
    }

    public override void PurchaseCompleted(Unibill.PurchaseEvent purchase)
    {
        // Only consumable items show a popup, using the credit amount the billing manager maps to
        // the item's local id; every completed purchase refreshes the GUI.
        if (purchase.PurchasedItem.PurchaseType == PurchaseType.Consumable)
        {
            string value = MySingleton<Manager>.Instance.billingManager.GetCreditsAmount(purchase.PurchasedItem.LocalId).ToString();

            ShowInfoRewardPanel(value);
        }

        UpdateGUI();
    }

    public override void PurchaseCanceled(PurchasableItem item)
    {
    }

    public override void PurchaseFailed(PurchasableItem item)
    {
        ShowInfoPurchaseFailedPanel();
    }


    public override void BillerInitialized(UnibillState state)
    {
    }

    public override void OnRewardClaimed(RewardItem reward)
    {
        // Only credit rewards show the amount popup; any claimed reward refreshes the GUI.
        if(reward is RewardCredit)
        {
            ShowInfoRewardPanel(reward.rewardAmount.ToString());
        }

        UpdateGUI();
    }

    public override void OnVideoRewardsFinished(Task task)
    {
        // The reward is granted and shown only when the task completed. In every case the video
        // button is switched off and the controller's availability status cleared until
        // availability changes again.
        if (task.IsComplete())
        {
            task.reward.GiveReward();
            ShowInfoRewardPanel(task.reward.rewardAmount.ToString());
        }

        OnVideoRewardsAvailabilityChanged(false);
        MySingleton<Manager>.Instance.ads.heyzapController.currentVideoAvailableStatus = false;
    }

    public override void OnVideoRewardsAvailabilityChanged(bool isAvailable)
    {
        SetBtVideoRewardActive(isAvailable);
    }

    /// <summary>
    /// Exactly one of the video button and the not-available label is active at a time.
    /// </summary>
    private void SetBtVideoRewardActive(bool isVideoAvailable)
    {
        NGUITools.SetActive(lbVideoNotAvailable.gameObject, ! isVideoAvailable);
        NGUITools.SetActive(btShowVideo.gameObject, isVideoAvailable);
    }

    #endregion


    #region Private Methods


    private void ShowInfoIfFlag()
    {
        // Consumes the pending store credit amount; zero or less shows nothing.
        int creditsAmount = MySingleton<Manager>.Instance.ConsumeStoreFlag();

        if ( creditsAmount > 0 ) {
            ShowInfoRewardPanel( creditsAmount.ToString() );
        }
    }

    /// <summary>
    /// dir above 0 moves right, and any other value, zero included, moves left. The selection only
    /// changes when a neighbour exists and the camera is idle; while it moves, MoveCamera ignores
    /// the request too, so the swipe is dropped.
    /// </summary>
    public void SelectCar(int dir)
    {
        if( dir > 0) {
            // Comprobar que haya uno mas hacia la derecha
            if ( arrowIndex < currentCars.Length - 1) {
                // Si la camara no se esta moviendo te permite deslizar para
                // ir cambiando el coche actual sino, no
                if ( ! isCameraMoving ) { 
                    arrowIndex++;
                    currentCar = currentCars[arrowIndex];
                }
                MoveCamera(CameraMovement.RIGHT);
            }
        } else {
            if ( arrowIndex > 0 ) {
                if ( ! isCameraMoving ) { 
                    arrowIndex--;
                    currentCar = currentCars[arrowIndex];
                }
                MoveCamera(CameraMovement.LEFT);
            }
        }

        InfoCar infoCar = currentCar.GetComponent<InfoCar>();

        HideBuyCarButton(infoCar.isBought || ! infoCar.purchasable);
        HideSoloPackButton(infoCar.isBought || infoCar.purchasable);
    }

    /// <summary>
    /// Positive moves the camera forward onto the selected car, negative back to the back view, and
    /// zero does nothing.
    /// </summary>
    public void UpDownArrow(int dir)
    {
        if (dir > 0) {
            MoveCamera(CameraMovement.FORWARD);
        } else if (dir < 0) {
            MoveCamera(CameraMovement.BACKWARD);
        }
    }

    /// <summary>
    /// RIGHT and LEFT read the stop point next to arrowIndex as the start, so the caller must
    /// already have moved the index: going from slot 0 to 1, arrowIndex is 1 and the tween runs
    /// from stop 0 to stop 1.
    /// </summary>
    public void MoveCamera( CameraMovement cameraMovement )
    {
        //Si no se esta moviendo la camara y no coincide el estado con el estado
        //actual puede moverse
        if ( ! isCameraMoving ) {
            currentCameraState = cameraMovement;

            switch( cameraMovement )
            {
                case CameraMovement.BACKWARD:
                {
                    tweenTransform.from = stopPointsCamera[arrowIndex];
                    tweenTransform.to = backPosition;

                    // In the back view only the up arrow is offered, and buy-car and solo-pack are
                    // hidden.
                    NGUITools.SetActive(upArrow.gameObject, true );
                    NGUITools.SetActive(leftArrow.gameObject, false);
                    NGUITools.SetActive(rigthArrow.gameObject, false);
                    NGUITools.SetActive(downArrow.gameObject, false);
                    NGUITools.SetActive(btBuyCar.gameObject, false );
                    HideSoloPackButton(true);
                    
                    break;
                }
                case CameraMovement.FORWARD:
                {
                    tweenTransform.from = backPosition;
                    tweenTransform.to = stopPointsCamera[arrowIndex];

                    NGUITools.SetActive(upArrow.gameObject, false );
                    NGUITools.SetActive(leftArrow.gameObject, true);
                    NGUITools.SetActive(rigthArrow.gameObject, true);
                    NGUITools.SetActive(downArrow.gameObject, true);
                    // These override the two lines above: the left arrow hides on the first slot
                    // and the right arrow on the last.
                    NGUITools.SetActive(leftArrow.gameObject, ! (arrowIndex == 0) );
                    NGUITools.SetActive(rigthArrow.gameObject, ! (arrowIndex == currentCars.Length -1) );

                    if(currentCars[arrowIndex])
                    {
                        NGUITools.SetActive(btBuyCar.gameObject, currentCars[arrowIndex].GetComponent<InfoCar>().purchasable && ! currentCars[arrowIndex].GetComponent<InfoCar>().isBought );
                    }

                    InfoCar infoCar = currentCars[arrowIndex].GetComponent<InfoCar>();
                    HideSoloPackButton(infoCar.isBought || infoCar.purchasable );

                    break;
                }
                case CameraMovement.RIGHT:
                {
                    tweenTransform.from = stopPointsCamera[arrowIndex - 1];
                    tweenTransform.to = stopPointsCamera[arrowIndex];

                    NGUITools.SetActive(leftArrow.gameObject, ! (arrowIndex == 0) );
                    NGUITools.SetActive(rigthArrow.gameObject, ! (arrowIndex == currentCars.Length-1) );
                    
                    break;
                }
                case CameraMovement.LEFT:
                {
                    tweenTransform.from = stopPointsCamera[arrowIndex + 1];
                    tweenTransform.to = stopPointsCamera[arrowIndex];

                    NGUITools.SetActive(leftArrow.gameObject, ! (arrowIndex == 0) );
                    NGUITools.SetActive(rigthArrow.gameObject, ! (arrowIndex == currentCars.Length-1) );
                    
                    break;
                }
            }

            // Restarting from the beginning makes the tween play from the new from transform even
            // if it ran before.
            tweenTransform.ResetToBeginning();
            tweenTransform.enabled = true;

            // Stays true until SetIsCameraMoving is called, which blocks all further moves until
            // then.
            isCameraMoving = true;
        }
    }

    public void SetIsCameraMoving(bool isMoving = false)
    {
        isCameraMoving = isMoving;
    }

	/// <summary>
	/// If no time is left when it starts, the loop is skipped and the offer is marked ended and
	/// hidden at once.
	/// </summary>
	private IEnumerator RefreshCrono() {
	
        starterPackTime = MySingleton<Manager>.Instance.localChrono.GetRemainingUnescaled(MySingleton<Manager>.Instance.startingTime);

        while ( starterPackTime > 0 )
        {                            
            // Colour bands: above the second step uses cronoColors[0], above the third step up to
            // the second uses [1], and the rest uses [2], so cronoColors needs at least three
            // entries.
            if ( starterPackTime > SettingsManager.STARTER_PACK_2ND_STEP )
            {
                lbCounterofferPopup.color = MySingleton<Manager>.Instance.cronoColors[0];
                lbCounterofferStore.color = MySingleton<Manager>.Instance.cronoColors[0];
            }
            else if ( starterPackTime > SettingsManager.STARTER_PACK_3ND_STEP && starterPackTime <= SettingsManager.STARTER_PACK_2ND_STEP )
            {
                lbCounterofferPopup.color = MySingleton<Manager>.Instance.cronoColors[1];
                lbCounterofferStore.color = MySingleton<Manager>.Instance.cronoColors[1];
            }
            else
            {
                lbCounterofferPopup.color = MySingleton<Manager>.Instance.cronoColors[2];
                lbCounterofferStore.color = MySingleton<Manager>.Instance.cronoColors[2];
            }
            lbCounterofferPopup.text = Converter.SecondsToHhMmSs(starterPackTime);
            lbCounterofferStore.text = Converter.SecondsToHhMmSs(starterPackTime);

            
            // Re-read before the one-second wait, so the loop test after waking uses the value
            // read before sleeping.
            starterPackTime = MySingleton<Manager>.Instance.localChrono.GetRemainingUnescaled (MySingleton<Manager>.Instance.startingTime);

            yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (1));

        }

		// Persisting the end makes Awake hide the offer on every later opening.
		SettingsManager.SetStarterPackBoughtOrEnded (true);

        Debug.Log("counter finish");
        HideStarterPack();
	}

    #endregion


}
