/*
 * Runs the paint workshop scene: it loads the player's car, previews picker colors on it, saves or
 * resets the paint, charges credits or starts a rewarded video, and returns to driving. Three
 * colors hold the state: defaultColor from the car data, currentColor as the saved paint, and
 * pickerColor as the preview. Any difference between the last two counts as unsaved. The back
 * button's action is switched as confirmation, info and screenshot panels open and close, and it
 * rests at BackToDrivingConfirmation.
 */
using UnityEngine;
using Unibill;

public class GUIWorkshopLogic : GUILogic, GUIFacebookScreenshotModeExtension 
{
	private enum WorkshopConfimationMessage
	{
		None,
		DeletePaintJob,
		UnappliedPaintJob	
	}

	/// <summary>
	/// Set either by BackButtonWorkshop.Start or by Awake adding one; every back-action change
	/// below goes through it.
	/// </summary>
	[HideInInspector]
	public BackButtonWorkshop backButton;
	[SerializeField]
	private UIPanel pnConfirmation;
	[SerializeField]
	private UIPanel pnNoVideoInfo;
	[SerializeField]
	private UILabel lbConfirmationTitle;
	[SerializeField]
	private UILabel lbConfirmationText;
	[SerializeField]
	private UILabel lbDistance;
	[SerializeField]
	private UILabel lbDistanceUnit;
	[SerializeField]
	private UILabel lbCredits;
	[SerializeField]
	public UILabel lbGameTitleFacebook;
	[SerializeField]
	private GUIWorkshopButton btYes;
	[SerializeField]
	private GUIWorkshopButton btVideoRewardForJob;
	[SerializeField]
	private Color defaultColor;
	[SerializeField]
	private Color currentColor;
	public Color pickerColor;

	private InfoCar infoCar;
	[HideInInspector]
	public GameObject currentCar;
	[SerializeField]
	public Transform carContainer;
	/// <summary>
	/// Never reset, so only the first OnColorChange in this component's lifetime is ignored.
	/// </summary>
	private bool firstTime = true;


	[SerializeField]
	private UIPanel pnWorkshop;



	/// <summary>
	/// Registering with the manager comes first, because the buttons' Start methods read this
	/// reference from there. LoadCar must run before any color method, since they all use
	/// currentCar and infoCar.
	/// </summary>
	void Awake () 
	{
		MySingleton<Manager>.Instance.guiWorkshopLogic = this;
		MySingleton<Manager>.Instance.returningFromWorkshop = true;
		
		if (backButton == null)
		{			
			backButton = gameObject.AddComponent<BackButtonWorkshop>();
		}
		AwakeFacebookScreenshotMode();

		UpdateLabels();
		LoadCar();
	}

	protected override void OnEnable ()
	{
		base.OnEnable();
		UpdateLabels();
		OnVideoRewardsAvailabilityChanged(MySingleton<Manager>.Instance.ads.heyzapController.IsVideoRewardAvailable());
		btVideoRewardForJob.gameObject.active=false;
	}

	private void UpdateLabels ()
	{
		lbDistance.text = Converter.MetersToCurrentUnits(MySingleton<Manager>.Instance.stats.metersDrove);
		lbDistanceUnit.text = Converter.GetDistanceUnit();
		lbCredits.text = Unibiller.GetCurrencyBalance("credits").ToString();
	}

	public override void UpdateLocalizeLabels ()
	{
	}

	public void LoadCar ()
	{
		// Converts the manager's current car id to an array index, then loads a prefab whose
		// resource name is that car's idName.
		this.infoCar = MySingleton<Manager>.Instance.carsInfoPrefabs[MySingleton<Manager>.Instance.GetIndexArrayPosFromId(MySingleton<Manager>.Instance.indexCurrentCar)];
		GameObject carPrefab = Resources.Load(this.infoCar.idName) as GameObject;
		currentCar = (GameObject) Instantiate(carPrefab, carContainer.position, carContainer.rotation);
		// This local shadows the field: the instance's InfoCar is initialized from the prefab
		// data, while the field keeps the prefab entry whose id and defaultColor the color methods
		// use.
		InfoCar infoCar = NGUITools.AddMissingComponent<InfoCar>(currentCar);
		infoCar.Initialize(this.infoCar);
		// Freezing X and Z leaves only vertical movement, so the car stays over the container.
		currentCar.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;

		Camera[] cameras = currentCar.GetComponentsInChildren<Camera>();
		foreach (Camera camera in cameras)
		{
			camera.gameObject.SetActive(false);
		}

		LoadColor();
	}

	public void LoadColor ()
	{
		defaultColor = infoCar.defaultColor;
		currentColor = SettingsManager.GetCarColor(infoCar.id, defaultColor);

		SetCarMaterialColor(currentColor);
		// Starting the picker at the saved color means HasChangesForApply reports no change until
		// the picker moves.
		pickerColor = currentColor;
	}
	public void SaveColor ()
	{
		currentColor = pickerColor;
		SetCarMaterialColor(currentColor);
		SettingsManager.SetCarColor(infoCar.id, currentColor);
	}

	public void DeletePaintJob ()
	{
		// Resetting all three colors keeps the picker, the car and the stored setting in
		// agreement, so nothing counts as unsaved afterwards.
		pickerColor = defaultColor;
		currentColor = defaultColor;
		SetCarMaterialColor(defaultColor);
		SettingsManager.SetCarColor(infoCar.id, defaultColor);
		DismissConfirmation();		
	}

	public void BackToDriving ()
	{
		ShowLoading();
		// Repainting with currentColor drops an unsaved preview before leaving. The scene load is
		// delayed 0.7 seconds through Invoke, which finds BackToSceneGame by its name string.
		SetCarMaterialColor(currentColor);
		Invoke("BackToSceneGame", 0.7f);
	}

	void BackToSceneGame ()
	{
		Application.LoadLevel(2);
	}
	void ShowLoading ()
	{
		Instantiate(MySingleton<Manager>.Instance.UIRootLoading);
	}

	public void ShowVideoNotAvailableInfo ()
	{
		NGUITools.SetActive(pnNoVideoInfo.gameObject, true);
		// While the info panel is open, Escape closes it instead of leaving the workshop.
		backButton.function = GUIWorkshopButton.WorkshopButtonFunction.DismissInfoNoVideoRewards;
	}

	public void HideVideoNotAvailableInfo ()
	{
		NGUITools.SetActive(pnNoVideoInfo.gameObject, false);
		backButton.function = GUIWorkshopButton.WorkshopButtonFunction.BackToDrivingConfirmation;
	}

	public void OnColorChange ()
	{
		if(!firstTime)
		{
			pickerColor = UIColorPicker.current.value;
			SetCarMaterialColor(pickerColor);
		}
		firstTime = false;
	}
	private void SetCarMaterialColor (Color color)
	{
		// Requires CarVisuals on currentCar. It uses renderer.material, which in Unity gives each
		// renderer its own material instance, and it unloads unused assets on every call,
		// including each picker change.
		CarVisuals carVisuals = currentCar.GetComponent<CarVisuals>();

		carVisuals.Body.renderer.material.color = color; 
		if(carVisuals.paintableLODMesh != null && carVisuals.paintableLODMesh.Length > 0)
		{
			for(int i = 0; i < carVisuals.paintableLODMesh.Length; i++)
			{
				carVisuals.paintableLODMesh[i].material.color = color;
			}
		}
		Resources.UnloadUnusedAssets(); 
	}

	public void ApplyPaintJobForCurrency ()
	{
		// The paint job costs 50 credits. A balance of 50 is debited to 0, the color is saved and
		// the scene is left; a balance of 49 opens the store with nothing charged or saved.
		bool isEnoughCurrency = Unibiller.GetCurrencyBalance("credits") >= 50;
		if(isEnoughCurrency)
		{
			ManagerAnalytics.instance.FireCustomization(MySingleton<Manager>.Instance.guiWorkshopLogic.currentCar.GetComponent<InfoCar>().idName, "currency");
			Unibiller.DebitBalance("credits", 50);
			SaveColor();
			BackToDriving();
		}
		else
		{
			OpenStore();
		}
	}

	public void ShowVideoRewardForPaintJob ()
	{
		// Does nothing when no video is ready. Otherwise the task carries a RewardPaintjob, which
		// OnVideoRewardsFinished grants only if the task completes.
		if(MySingleton<Manager>.Instance.ads.heyzapController.IsVideoRewardAvailable())
		{
			ManagerAnalytics.instance.FireCustomization(MySingleton<Manager>.Instance.guiWorkshopLogic.currentCar.GetComponent<InfoCar>().idName, "video");
			ManagerAnalytics.instance.FireRewardedVideo("workshop");
			Task task = new Task(TaskManager.TaskId.WatchVideoForPaintjob.ToString(), new RewardPaintjob ());
			MySingleton<Manager>.Instance.ads.heyzapController.ShowVideoReward (task);
		}
	}

	private void ShowConfirmation (WorkshopConfimationMessage message)
	{
		// A None message leaves the labels and the Yes action unchanged but still shows the panel.
		switch (message)
		{
		case WorkshopConfimationMessage.DeletePaintJob:
			lbConfirmationTitle.text = Localization.Get("workshop_delete_paintjob_confirmation_title");
			lbConfirmationText.text = Localization.Get("workshop_delete_paintjob_confirmation_text");
			btYes.function = GUIWorkshopButton.WorkshopButtonFunction.DeletePaintJob;
			break;
		case WorkshopConfimationMessage.UnappliedPaintJob:
			lbConfirmationTitle.text = Localization.Get("workshop_unapplied_paintjob_confirmation_title");
			lbConfirmationText.text = Localization.Get("workshop_unapplied_paintjob_confirmation_text");
			btYes.function = GUIWorkshopButton.WorkshopButtonFunction.BackToDriving;
			break;
		}

		backButton.function = GUIWorkshopButton.WorkshopButtonFunction.DismissConfirmation;
		NGUITools.SetActive(pnConfirmation.gameObject, true);
	}

	public void DismissConfirmation ()
	{
		backButton.function = GUIWorkshopButton.WorkshopButtonFunction.BackToDrivingConfirmation;
		NGUITools.SetActive(pnConfirmation.gameObject, false);
	}

	public void BackToDrivingConfirmation ()
	{
		// Asks first only when there is an unsaved preview; the Yes button then calls
		// BackToDriving, which discards the preview.
		if (HasChangesForApply ()) 
		{
			ShowConfirmation (WorkshopConfimationMessage.UnappliedPaintJob);
		} else {
			BackToDriving ();
		}
	}

	private bool HasChangesForApply ()
	{
		// Compares the saved paint with the preview, so moving the picker back to the saved color
		// clears the pending change.
		return (currentColor != pickerColor);
	}

	public void DeletePaintJobConfirmation ()
	{
		ShowConfirmation(WorkshopConfimationMessage.DeletePaintJob);
	}

	#region UNIBILL IMPLEMENTATION
	public override void PurchasesRestored (bool success)
	{}
	public override void PurchaseCompleted (PurchaseEvent purchase)
	{}
	public override void PurchaseCanceled(PurchasableItem item)
	{}
	public override void PurchaseFailed(PurchasableItem item)
	{}
	public override void BillerInitialized (UnibillState state)
	{}
	#endregion

	#region VIDEO REWARDS IMPLEMENTATION
	public override void OnVideoRewardsFinished (Task task)
	{
		// The reward is granted only for a completed task, but availability is cleared in both the
		// button and the controller either way.
		if(task.IsComplete())
		{
			task.reward.GiveReward();
		}
		OnVideoRewardsAvailabilityChanged(false);
		MySingleton<Manager>.Instance.ads.heyzapController.currentVideoAvailableStatus = false;
	}

	public override void OnVideoRewardsAvailabilityChanged (bool isAvailable)
	{
		SetBtVideoRewardActive (isAvailable);
	}

	private void SetBtVideoRewardActive (bool isVideoAvailable)
	{
		if(isVideoAvailable)
		{
			btVideoRewardForJob.function = GUIWorkshopButton.WorkshopButtonFunction.HasVideoRewardPaintJob;
		}
		else
		{
			btVideoRewardForJob.function = GUIWorkshopButton.WorkshopButtonFunction.HasNotVideoRewardPaintJob;
		}
	}
	#endregion

	void AwakeFacebookScreenshotMode ()
	{
		GUIFacebookScreenshotMode.Instance().guiExtension = this;
	}

	#region GUIFBScreenshotMode Implementation

	/// <summary>
	/// Called by the screenshot mode as its steps change; None makes Escape do nothing.
	/// </summary>
	public void SetBackButtonFunctionToNone ()
	{
		backButton.function = GUIWorkshopButton.WorkshopButtonFunction.None;
	}

	public void SetBackButtonFunctionToMinimizeResumeScreenshot ()
	{
		backButton.function = GUIWorkshopButton.WorkshopButtonFunction.MinimizeResumeScreenshot;
	}

	public void SetBackButtonFunctionToCancelScreenshot ()
	{
		backButton.function = GUIWorkshopButton.WorkshopButtonFunction.CancelScreenshot;
	}

	public void SetBackButtonFunctionToLast ()
	{
		// Leaving screenshot mode restores the default back action, with the unsaved-paint
		// confirmation.
		backButton.function = GUIWorkshopButton.WorkshopButtonFunction.BackToDrivingConfirmation;
	}

	public void SetBackButtonFunctionToResumeScreenshot ()
	{
		backButton.function = GUIWorkshopButton.WorkshopButtonFunction.ResumeScreenshot;
	}

	public void PreInitMode ()
	{
		NGUITools.SetActive(pnWorkshop.gameObject, false);
		// Hides the workshop UI and gives the screenshot mode the car's transform as its target;
		// PostFinalizeMode shows the UI again.
		GUIFacebookScreenshotMode.Instance().SetTarget(MySingleton<Manager>.Instance.guiWorkshopLogic.currentCar.transform);
	}

	public void PostFinalizeMode ()
	{
		NGUITools.SetActive(pnWorkshop.gameObject, true);
	}

	public void BeforePerformCameraRotation ()
	{}

	public Camera GetCurrentCamera ()
	{
		return Camera.main;
	}
	#endregion
	public void ActiveAchievementPanel (bool active)
	{
		// Init runs only when the panel is shown, using the GENERAL category; hiding just
		// deactivates the panel.
		if(active)
			pnAchievements.GetComponent<AchievementsPanel>().Init(AchievementManager.AchievementCategory.GENERAL);

		NGUITools.SetActive(pnAchievements, active);
	}
}
