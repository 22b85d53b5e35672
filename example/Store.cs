using UnityEngine;
using Fn = GUIStoreButton.StoreButtonFunction;

/// <summary>
/// Level 4: the store, loaded over the current level. Everything hangs from one root; the screen
/// finds its grid under "Camera".
/// </summary>
public static partial class World
{
	private static readonly string[] gridPacks = { "MiniPack", "Small Pack", "Medium Pack", "Big Pack", "Mega Pack", "Super Mega Pack", "StoreElement", "HourReward", "Watch a video" };
	private static readonly BillingManager.InAppProduct[] gridProducts = { BillingManager.InAppProduct.MiniPack, BillingManager.InAppProduct.SmallPack, BillingManager.InAppProduct.MediumPack, BillingManager.InAppProduct.BigPack, BillingManager.InAppProduct.MegaPack, BillingManager.InAppProduct.ExclusivePack };

	private static void BuildStore()
	{
		GameObject root = Add("Store", null, false);
		Transform camera = Add("Camera", root.transform).transform;
		GUIStoreLogic store = root.AddComponent<GUIStoreLogic>();
		root.AddComponent<GUIStoreButton>().function = Fn.ExitStore;
		store.backButton = Add<BackButtonStore>("BackButton", root.transform);
		store.rewardClaimedSound = root.AddComponent<AudioSource>();
		store.dailyRewardsCarSpriteName = MultigameResources.CAR_DAILY_REWARDS_SPRITE_NAME_GAME_0;
		store.dailyRewardCarID = MultigameResources.CAR_DAILY_REWARDS_ID_GAME_0;

		// Main store: the grid of packs, the credits, the video and the daily rewards buttons
		UIPanel pnStore = Add<UIPanel>("pnStore", camera);
		Fill(store, "pnStore", pnStore);
		store.pnScrollView = Add<UIPanel>("Scroll View", pnStore.transform);
		Transform grid = Add("Grid", store.pnScrollView.transform).transform;
		for (int i = 0; i < gridPacks.Length; i++)
		{
			Transform claim = Add("btClaim", Add(gridPacks[i], grid).transform).transform;
			Label("Label", claim, gridPacks[i]);
			if (i < gridProducts.Length)
			{
				claim.gameObject.AddComponent<BillingButton>().product = gridProducts[i];
			}
		}
		store.gridStarterPack = Add("StarterPackGrid", pnStore.transform);
		store.lbCounterofferStore = Label("lbCounterofferStore", store.gridStarterPack.transform);
		Add<BillingButton>("StarterPack", store.gridStarterPack.transform).product = BillingManager.InAppProduct.StarterPack;
		Fill(store, "lbCreditsStore", Label("lbCreditsStore", pnStore.transform));
		Fill(store, "btShowVideo", StoreButton(Fn.VideoRewardForCredits, pnStore.transform).gameObject.AddComponent<UIWidget>());
		Fill(store, "lbVideoNotAvailable", Label("lbVideoNotAvailable", pnStore.transform, "No video available"));
		GUIStoreButton daily = StoreButton(Fn.ShowDailyRewardsPanel, pnStore.transform);
		store.btClaimDailyReward = daily.gameObject.AddComponent<UISprite>();
		daily.gameObject.AddComponent<TweenColor>().to = Color.red;
		daily.gameObject.AddComponent<TweenScale>().to = new Vector3(1.2f, 1.2f, 1);
		store.lbDailyReward = Label("lbDailyReward", daily.transform);
		store.spriteCar = Add<UISprite>("spriteCar", daily.transform);
		store.spriteCredits = Add<UISprite>("spriteCredits", daily.transform);
		StoreButton(Fn.ExitStore, pnStore.transform);

		// Missing credits
		Transform purchaseInfo = Add<UIPanel>("PnPurchaseInfo", camera, false).transform;
		Fill(store, "pnPurchaseInfo", purchaseInfo.GetComponent<UIPanel>());
		Transform panel = Add("panel", purchaseInfo).transform;
		Add("lbRecommended", panel);
		store.lbPurchaseInfo = Label("lbPurchaseInfo", panel);
		StoreButton(Fn.HideOffersPanel, panel);

		// A pack: icons, spinners and the camera moving between the cars
		store.pnPackStore = Add<UIPanel>("pnPackStore", camera, false);
		Transform pack = store.pnPackStore.transform;
		Fill(store, "lbCreditsStorePack", Label("lbCreditsStorePack", pack));
		store.lbPackName = Label("lbPackName", pack);
		store.pnScrollViewCars = Add<UIPanel>("pnScrollViewCars", pack);
		store.pnScrollViewCars.gameObject.AddComponent<UIScrollView>();
		store.carsGrid = Add<UIGrid>("CarsGrid", store.pnScrollViewCars.transform);
		for (int i = 0; i < 4; i++)
		{
			GameObject icon = Add("Icon" + i, store.carsGrid.transform, false);
			Add<UISprite>("Sprite", icon.transform).gameObject.AddComponent<GUICarId>();
		}
		store.btBuyPack = StoreButton(Fn.BuyThisPack, pack).gameObject.AddComponent<UIWidget>();
		store.btBuyCar = StoreButton(Fn.BuyThisCar, pack).gameObject.AddComponent<UIWidget>();
		store.btPackBought = Add<UIWidget>("PackBought", pack);
		store.spSoloPack = Add<UISprite>("SoloPack", pack);
		store.leftArrow = StoreButton(Fn.LeftArrow, pack).gameObject.AddComponent<UISprite>();
		store.rigthArrow = StoreButton(Fn.RightArrow, pack).gameObject.AddComponent<UISprite>();
		store.upArrow = StoreButton(Fn.UpArrow, pack).gameObject.AddComponent<UISprite>();
		store.downArrow = StoreButton(Fn.DownArrow, pack).gameObject.AddComponent<UISprite>();
		StoreButton(Fn.ShowStore, pack);
		PackButton("ShowThisPack", pnStore, store.pnPackStore).pack = InfoCar.PurchasablePack.pack1;
		GUIStoreButton infoPackButton = PackButton("ShowThisInfoPack", pnStore, store.pnPackStore);
		infoPackButton.infoPack = infoPackButton.gameObject.AddComponent<InfoPack>();
		infoPackButton.infoPack.packId = InfoCar.PurchasablePack.pack2;
		infoPackButton.infoPack.packNameKey = "pack_name_pack2";
		store.spinner = new Transform[3];
		store.stopPointsCamera = new Transform[3];
		store.currentCars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			store.spinner[i] = Add("Spinner" + i, root.transform).transform;
			store.spinner[i].position = new Vector3(i * 10, 0, 0);
			store.stopPointsCamera[i] = Add("StopPoint" + i, root.transform).transform;
			store.stopPointsCamera[i].position = new Vector3(i * 10, 2, -6);
		}
		store.backPosition = Add("BackPosition", root.transform).transform;
		store.backPosition.position = new Vector3(10, 8, -20);
		store.tweenTransform = Add<TweenTransform>("CarsCamera", root.transform);
		store.tweenTransform.duration = 0.5f;
		store.tweenTransform.enabled = false;
		store.tweenTransform.onFinished.Add(new EventDelegate(store, "SetIsCameraMoving"));

		// Daily rewards: five day slots, today's with its claim button
		UIPanel pnDailyRewards = Add<UIPanel>("pnDailyRewards", camera, false);
		Fill(store, "pnDailyRewards", pnDailyRewards);
		store.dailyRewardLogic = pnDailyRewards.gameObject.AddComponent<DailyRewardLogic>();
		store.dailyRewardLogic.guiStoreLogic = store;
		Fill(store, "lbCreditsDailyRewards", Label("lbCreditsDailyRewards", pnDailyRewards.transform));
		store.lbDailyRewardsInfo = Label("lbDailyRewardsInfo", pnDailyRewards.transform);
		store.dailyRewardSprites = new UIDailyRewardSpriteLogic[5];
		for (int i = 0; i < 5; i++)
		{
			UIDailyRewardSpriteLogic day = Add<UIDailyRewardSpriteLogic>("Day" + (i + 1), pnDailyRewards.transform);
			day.done = Label("done", day.transform, "Done").gameObject;
			day.today = Label("today", day.transform, "Today").gameObject;
			StoreButton(Fn.ClaimReward, day.today.transform);
			day.tomorrow = Label("tomorrow", day.transform, "Tomorrow").gameObject;
			store.dailyRewardSprites[i] = day;
		}
		StoreButton(Fn.HideDailyRewardsPanel, pnDailyRewards.transform);
		StoreButton(Fn.TestAlmostADay, pnDailyRewards.transform);
		StoreButton(Fn.TestMoreThanADay, pnDailyRewards.transform);

		// Reward shown
		UIPanel pnInfoReward = Add<UIPanel>("pnInfoReward", camera, false);
		Fill(store, "pnInfoReward", pnInfoReward);
		store.wdContainerCreditsReward = Add<UIWidget>("ContainerCreditsReward", pnInfoReward.transform);
		UILabel quantity = Label("lbQuantity", store.wdContainerCreditsReward.transform);
		quantity.gameObject.AddComponent<UIAutoResizeLabel>();
		Fill(store, "lbQuantity", quantity);
		store.spCarReward = Add<UISprite>("spCarReward", pnInfoReward.transform, false);
		store.btOkInfoReward = StoreButton(Fn.HideInfoPanel, pnInfoReward.transform, "OkInfoReward").gameObject.AddComponent<UIWidget>();

		// Info, purchase failed, no internet and the starter pack
		UIPanel pnInfo = Add<UIPanel>("pnInfo", camera, false);
		Fill(store, "pnInfo", pnInfo);
		store.lbInfoTitle = Label("lbInfoTitle", pnInfo.transform);
		store.lbInfoText = Label("lbInfoText", pnInfo.transform);
		GUIStoreButton closeInfo = StoreButton(Fn.ShowStore, pnInfo.transform);
		closeInfo.gameObject.AddComponent<UIButtonActivate>().target = pnInfo.gameObject;
		closeInfo.GetComponent<UIButtonActivate>().state = false;
		UIPanel pnInfoPurchaseFailed = Add<UIPanel>("pnInfoPurchaseFailed", camera, false);
		Fill(store, "pnInfoPurchaseFailed", pnInfoPurchaseFailed);
		StoreButton(Fn.HideInfoPurchaseFailed, pnInfoPurchaseFailed.transform);
		UIPanel pnNoInternet = Add<UIPanel>("pnNoInternet", camera, false);
		Fill(store, "pnNoInternet", pnNoInternet);
		StoreButton(Fn.HideInternetFailPanel, pnNoInternet.transform);
		store.pnStarterPack = Add<UIPanel>("pnStarterPack", camera, false);
		store.lbCounterofferPopup = Label("lbCounterofferPopup", store.pnStarterPack.transform);
		Add<BillingButton>("BuyStarterPack", store.pnStarterPack.transform).product = BillingManager.InAppProduct.StarterPack;
		StoreButton(Fn.CloseStarterPack, store.pnStarterPack.transform);
		store.pnStarterPackBought = Add<UIPanel>("pnStarterPackBought", camera, false);
		FillRest(store, "currentCar", "mainCamera", "currentPrefabs", "currentInfoCars");
		root.SetActive(true);
	}

	/// <summary>
	/// A ShowThisPack button that, like the scene's UIButtonActivate pair, shows the pack view
	/// before the pack is shown and hides the store after.
	/// </summary>
	private static GUIStoreButton PackButton(string name, UIPanel store, UIPanel pack)
	{
		GameObject go = Add(name, store.transform);
		go.AddComponent<UIButtonActivate>().target = pack.gameObject;
		GUIStoreButton button = go.AddComponent<GUIStoreButton>();
		button.function = Fn.ShowThisPack;
		UIButtonActivate hide = go.AddComponent<UIButtonActivate>();
		hide.target = store.gameObject;
		hide.state = false;
		return button;
	}
}
