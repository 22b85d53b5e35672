using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's assets and levels: 0 start, 1 menu, 2 road, 3 workshop, 4 store.
/// </summary>
public static partial class World
{
	private static List<InfoCar> cars;
	private static UIAtlas atlasCar;
	private static GameObject loadingPanel;
	private static GameObject loadingPurchasePanel;

	private static void RegisterAssets()
	{
		cars = new List<InfoCar>();
		cars.Add(CarPrefab(0, "Car0", InfoCar.PurchasablePack.none, false, true, new Color(0.8f, 0.1f, 0.1f)));
		cars.Add(CarPrefab(1, "Car1", InfoCar.PurchasablePack.pack1, true, true, Color.blue));
		cars.Add(CarPrefab(2, "Car2", InfoCar.PurchasablePack.pack1, true, true, Color.green));
		cars.Add(CarPrefab(3, "Car3", InfoCar.PurchasablePack.pack1, false, false, Color.white));
		cars.Add(CarPrefab(4, "Car4", InfoCar.PurchasablePack.pack2, true, true, Color.black));
		cars.Add(CarPrefab(5, "Car5", InfoCar.PurchasablePack.pack2, true, true, Color.white));
		InfoCar dailyRewardCar = CarPrefab(MultigameResources.CAR_DAILY_REWARDS_ID_GAME_0, "Car" + MultigameResources.CAR_DAILY_REWARDS_ID_GAME_0, InfoCar.PurchasablePack.pack2, false, true, Color.red);
		dailyRewardCar.iconName = MultigameResources.CAR_DAILY_REWARDS_SPRITE_NAME_GAME_0;
		cars.Add(dailyRewardCar);

		atlasCar = Asset("AtlasCar").AddComponent<UIAtlas>();
		loadingPanel = Asset("UIRootLoading");
		loadingPanel.AddComponent<UIPanel>();
		loadingPurchasePanel = Asset("pnLoadingPurchase");
		loadingPurchasePanel.AddComponent<UIPanel>();
	}

	/// <summary>
	/// An asset: out of the scene, never sent messages; Instantiate gives scene copies.
	/// </summary>
	private static GameObject Asset(string name)
	{
		GameObject go = new GameObject(name);
		Host.RegisterAsset(name, go);
		return go;
	}

	/// <summary>
	/// A car: body (in its default colour) and LOD renderers, rigidbody, collider and an interior camera.
	/// </summary>
	private static InfoCar CarPrefab(int id, string idName, InfoCar.PurchasablePack pack, bool purchasable, bool paintable, Color color)
	{
		GameObject car = Asset(idName);
		car.tag = "Car";
		InfoCar info = car.AddComponent<InfoCar>();
		info.id = id;
		info.idName = idName;
		info.iconName = idName + "Icon";
		info.purchasablePack = pack;
		info.purchasable = purchasable;
		info.paintable = paintable;
		info.defaultColor = color;
		car.AddComponent<Rigidbody>();
		car.AddComponent<Collider>();
		CarVisuals visuals = car.AddComponent<CarVisuals>();
		visuals.Body = Add("Body", car.transform);
		visuals.Body.AddComponent<Renderer>().sharedMaterial = new Material { color = color };
		Renderer lod = Add<Renderer>("BodyLOD1", car.transform);
		lod.sharedMaterial = new Material();
		visuals.paintableLODMesh = new[] { lod };
		Add<Camera>("InteriorCamera", car.transform).gameObject.layer = 14;
		return info;
	}

	private static GameObject Spawn(string prefab, string name)
	{
		GameObject go = (GameObject)Object.Instantiate(Resources.Load(prefab));
		go.name = name;
		return go;
	}

	/// <summary>
	/// Level 0: the object kept across loads.
	/// </summary>
	private static void BuildStart()
	{
		GameObject start = Add("Manager", null, false);
		Manager manager = start.AddComponent<Manager>();
		manager.carsInfoPrefabs = cars.ToArray();
		manager.cronoColors = new[] { Color.green, new Color(1f, 0.5f, 0f), Color.red };
		manager.atlasCar = atlasCar;
		manager.UIRootLoading = loadingPanel;
		manager.pnLoadingPurchase = loadingPurchasePanel;
		start.AddComponent<InternetTimeUtility>();
		start.AddComponent<RemoteConfiguration>().timeServers = new[] { "127.0.0.1" };
		start.AddComponent<LocalNotificationManager>();
		start.AddComponent<ManagerAnalytics>();
		start.AddComponent<RewardedVideoAdsSetting>();
		Object.DontDestroyOnLoad(start);
		start.SetActive(true);
	}

	/// <summary>
	/// Level 1: the menu.
	/// </summary>
	private static void BuildMenu()
	{
		Add<Camera>("MainCamera", null).gameObject.tag = "MainCamera";
		GameObject root = Add("UI Root", null, false);
		Add<UIPanel>("pnMenu", root.transform);
		root.AddComponent<GUIMenuLogic>();
		root.SetActive(true);
	}

	/// <summary>
	/// Level 2: the road with the workshop, another car and the road's behaviours.
	/// </summary>
	private static void BuildRoad()
	{
		Add<Camera>("MainCamera", null).gameObject.tag = "MainCamera";

		GameObject root = Add("UI Root", null, false);
		Add<UIPanel>("pnGame", root.transform);
		GUIGameLogic gui = root.AddComponent<GUIGameLogic>();
		gui.pnCantPaint = Add<UIPanel>("pnCantPaint", root.transform, false);
		UIWidget widget = Add<UIWidget>("ResponsiveWidget", root.transform);
		widget.leftAnchor.absolute = 10;
		widget.rightAnchor.absolute = -10;
		widget.topAnchor.absolute = -20;
		widget.bottomAnchor.absolute = 20;
		UIResponsive responsive = widget.gameObject.AddComponent<UIResponsive>();
		responsive.scaleCurve = new AnimationCurve(new Keyframe(1, 1), new Keyframe(2, 0.5f));
		responsive.adjustAnchorsCurve = new AnimationCurve(new Keyframe(1, 0), new Keyframe(2, 1));
		responsive.adjustToLeft = true;
		root.SetActive(true);

		GameObject workshop = Add("Workshop", null, false);
		WorkshopDoorLogic door = workshop.AddComponent<WorkshopDoorLogic>();
		door.doorAnimator = Add<Animator>("Door", workshop.transform);
		door.spawnPoint = Add("SpawnPoint", workshop.transform).transform;
		door.spawnPoint.position = new Vector3(20, 0, 5);
		workshop.AddComponent<InfoWorkshop>();
		Add<WorkshopDoorEventTrigger>("DoorOpen", workshop.transform).eventTriggerType = WorkshopDoorEventTrigger.WorkshopDoorEventTriggerType.OpenDoor;
		Add<WorkshopDoorEventTrigger>("DoorInside", workshop.transform).eventTriggerType = WorkshopDoorEventTrigger.WorkshopDoorEventTriggerType.CarInside;
		workshop.SetActive(true);

		// The game places the player's car when its logic wakes: the workshop stands before it, and
		// the other car after the player's.
		GameObject logic = Add("GameLogic", null, false);
		GameLogic gameLogic = logic.AddComponent<GameLogic>();
		gameLogic.checkPointPrefab = Add("Checkpoint", logic.transform);
		gameLogic.checkPointPrefab.AddComponent<CheckpointLogic>().actualIndex = 3;
		Fill(logic.AddComponent<SendAnalyticsOnLoad>(), "zoneName", "zone_city");
		logic.SetActive(true);

		Spawn("Car3", "OtherCar");

		GameObject pedestrian = Add("Pedestrian", null, false);
		pedestrian.AddComponent<Rigidbody>();
		pedestrian.AddComponent<Collider>();
		pedestrian.AddComponent<Animator>();
		pedestrian.AddComponent<TSTrafficAI>();
		pedestrian.AddComponent<PedestrianController>();
		pedestrian.SetActive(true);

		GameObject traffic = Add("TrafficCar", null, false);
		TSAntiRollBar antiRollBar = traffic.AddComponent<TSAntiRollBar>();
		antiRollBar.wheel1 = Add<TSSimpleCar_Wheel>("WheelLeft", traffic.transform);
		antiRollBar.wheel2 = Add<TSSimpleCar_Wheel>("WheelRight", traffic.transform);
		traffic.SetActive(true);

		GameObject sparks = Add("Sparks", null, false);
		sparks.AddComponent<ParticleSystem>().Play();
		Fill(sparks.AddComponent<SparksParticlesFlare>(), "flare", Add("Flare", sparks.transform));
		sparks.SetActive(true);

		GameObject rubbish = Add("Rubbish", null, false);
		rubbish.AddComponent<ParticleSystem>();
		rubbish.AddComponent<RubbishParticles>();
		rubbish.SetActive(true);

		GameObject lightmapped = Add("Lightmapped", null, false);
		lightmapped.AddComponent<Renderer>();
		Fill(lightmapped.AddComponent<SwitchLightmapIndex>(), "indexLightmap", 2);
		lightmapped.SetActive(true);

		Add<Tracer>("Tracer", null, false);
		Add<Instantiater>("Instantiater", null);
	}

	/// <summary>
	/// Level 3: the paint workshop and its photo mode.
	/// </summary>
	private static void BuildWorkshop()
	{
		Add<Camera>("MainCamera", null).gameObject.tag = "MainCamera";
		Transform container = Add("CarContainer", null).transform;
		container.position = new Vector3(0, 1, 5);

		GameObject photo = Add("PhotoMode", null, false);
		GUIFacebookScreenshotMode photoMode = photo.AddComponent<GUIFacebookScreenshotMode>();
		photoMode.pnFraming = Add<UIPanel>("pnFraming", photo.transform, false);
		WorkshopButton(GUIWorkshopButton.WorkshopButtonFunction.TakeScreenshot, photoMode.pnFraming.transform);
		WorkshopButton(GUIWorkshopButton.WorkshopButtonFunction.CancelScreenshot, photoMode.pnFraming.transform);
		photoMode.pnPhoto = Add<UIPanel>("pnPhoto", photo.transform, false);
		WorkshopButton(GUIWorkshopButton.WorkshopButtonFunction.SubmitScreenshot, photoMode.pnPhoto.transform);
		WorkshopButton(GUIWorkshopButton.WorkshopButtonFunction.ResumeScreenshot, photoMode.pnPhoto.transform);
		WorkshopButton(GUIWorkshopButton.WorkshopButtonFunction.MinimizeResumeScreenshot, photoMode.pnPhoto.transform);
		photo.SetActive(true);

		GameObject root = Add("UI Root", null, false);
		GUIWorkshopLogic gui = root.AddComponent<GUIWorkshopLogic>();
		UIPanel pnWorkshop = Add<UIPanel>("pnWorkshop", root.transform);
		Fill(gui, "pnWorkshop", pnWorkshop);
		Fill(gui, "lbDistance", Label("lbDistance", pnWorkshop.transform));
		Fill(gui, "lbDistanceUnit", Label("lbDistanceUnit", pnWorkshop.transform));
		Fill(gui, "lbCredits", Label("lbCredits", pnWorkshop.transform));
		Fill(gui, "carContainer", container);
		Fill(gui, "btVideoRewardForJob", WorkshopButton(GUIWorkshopButton.WorkshopButtonFunction.HasVideoRewardPaintJob, pnWorkshop.transform, "VideoRewardForPaintJob"));
		WorkshopButton(GUIWorkshopButton.WorkshopButtonFunction.ApplyPaintJob_Currency, pnWorkshop.transform);
		WorkshopButton(GUIWorkshopButton.WorkshopButtonFunction.SavePaintJob, pnWorkshop.transform);
		WorkshopButton(GUIWorkshopButton.WorkshopButtonFunction.DeletePaintJobConfirmation, pnWorkshop.transform);
		WorkshopButton(GUIWorkshopButton.WorkshopButtonFunction.BackToDrivingConfirmation, pnWorkshop.transform);
		WorkshopButton(GUIWorkshopButton.WorkshopButtonFunction.OpenStore, pnWorkshop.transform);
		WorkshopButton(GUIWorkshopButton.WorkshopButtonFunction.ScreenshotMode, pnWorkshop.transform);
		UIColorPicker picker = Add<UIColorPicker>("ColorPicker", pnWorkshop.transform);
		picker.onChange.Add(new EventDelegate(gui, "OnColorChange"));

		UIPanel pnConfirmation = Add<UIPanel>("pnConfirmation", root.transform, false);
		Fill(gui, "pnConfirmation", pnConfirmation);
		Fill(gui, "lbConfirmationTitle", Label("lbConfirmationTitle", pnConfirmation.transform));
		Fill(gui, "lbConfirmationText", Label("lbConfirmationText", pnConfirmation.transform));
		Fill(gui, "btYes", WorkshopButton(GUIWorkshopButton.WorkshopButtonFunction.None, pnConfirmation.transform, "Yes"));
		WorkshopButton(GUIWorkshopButton.WorkshopButtonFunction.DismissConfirmation, pnConfirmation.transform, "No");

		UIPanel pnNoVideoInfo = Add<UIPanel>("pnNoVideoInfo", root.transform, false);
		Fill(gui, "pnNoVideoInfo", pnNoVideoInfo);
		WorkshopButton(GUIWorkshopButton.WorkshopButtonFunction.DismissInfoNoVideoRewards, pnNoVideoInfo.transform);

		gui.pnAchievements = Add("pnAchievements", root.transform, false);
		gui.pnAchievements.AddComponent<UIPanel>();
		gui.pnAchievements.AddComponent<AchievementsPanel>().grid = Add("Grid", gui.pnAchievements.transform).transform;
		WorkshopButton(GUIWorkshopButton.WorkshopButtonFunction.CloseAchievementPanel, gui.pnAchievements.transform);
		FillRest(gui, "currentCar", "backButton");
		root.SetActive(true);
	}
}
