using UnityEngine;

/// <summary>
/// The game's state kept across levels: the registered screens, the store's init data, the
/// players's flags and the helpers every screen reaches through MySingleton&lt;Manager&gt;.Instance.
/// </summary>
public class Manager : MySingleton<Manager>
{
	public enum GameMode
	{
		Free,
		Checkpoint
	}

	public enum SelectedGame
	{
		Classic,
		SanFrancisco
	}

	// Screens, registered by themselves in Awake
	public GUIStoreLogic guiStoreLogic;
	public GUIWorkshopLogic guiWorkshopLogic;
	public GUIGameLogic guiGameLogic;
	public GUIMenuLogic guiMenuLogic;
	public GameLogic gameLogic;
	/// <summary>
	/// The screen that receives purchase and video callbacks (GUILogic.OnEnable).
	/// </summary>
	public GUILogic guiLogic;

	public TaskManager taskManager = new TaskManager();
	public TimeManager timeManager = new TimeManager();
	public Stats stats = new Stats();
	public LocalChrono localChrono = new LocalChrono();
	public StoreInitData storeInitData = new StoreInitData();
	public BillingManager billingManager;
	public AdsManager ads;

	public GameMode gameMode;
	public SelectedGame selectedGame;

	public bool starterPopUpAlreadySeen;
	public bool starterPackPanelIsActive;
	public bool starterPackDoorActive;
	public bool starterPackBought;
	public bool restorePurchases;
	public bool alreadyLoaded;
	public bool returningFromWorkshop;

	public int indexCurrentCar;
	public int indexLastCarInstantiate;
	public InfoCar.PurchasablePack indexLastPackInstantiate = InfoCar.PurchasablePack.none;
	public int carUnlockedId = -1;
	public int currentCheckPoint;
	public string currentLevelZoneName = string.Empty;
	/// <summary>
	/// Credits of consumables bought while no store was open, shown at the next opening.
	/// </summary>
	public int storeFlagCredits;

	public InfoCar[] carsInfoPrefabs;
	public Color[] cronoColors;
	/// <summary>
	/// Length of the starter pack offer in seconds.
	/// </summary>
	public float startingTime = 86400;
	public UIAtlas atlasCar;
	public GameObject UIRootLoading;
	public GameObject pnLoadingPurchase;
	public GameObject currentLoadingPurchasePanel;

	/// <summary>
	/// Purchases go through the billing manager.
	/// </summary>
	public BillingManager unibill
	{
		get { return billingManager; }
	}

	void Awake()
	{
		billingManager = NGUITools.AddMissingComponent<BillingManager>(gameObject);
		ads = NGUITools.AddMissingComponent<AdsManager>(gameObject);
	}

	public int GetIndexArrayPosFromId(int id)
	{
		for (int i = 0; i < carsInfoPrefabs.Length; i++)
		{
			if (carsInfoPrefabs[i].id == id)
			{
				return i;
			}
		}
		return -1;
	}

	public string GetPackNameKey(InfoCar.PurchasablePack pack)
	{
		return "pack_name_" + pack.ToString().ToLower();
	}

	public int ConsumeStoreFlag()
	{
		int credits = storeFlagCredits;
		storeFlagCredits = 0;
		return credits;
	}
}
