/*
 * Tests painting in the workshop. Workshop, Body and Back read the current workshop, its car's
 * body colour and its back-button function. EnterWorkshop drives in and lets two frames pass.
 * AssertBackToDriving checks that the loading screen returns to level 2. The tests cover previews
 * that aren't saved, paying 50 credits or watching a video, the store opening when credits run
 * short, deleting back to the default, and confirming before leaving with an unapplied preview.
 */
using UnityEngine;
using Xunit;

public class WorkshopTests : WorldTest
{
	/// <summary>
	/// Car 0's default body colour, as the first test checks on entry.
	/// </summary>
	static readonly Color Red = new Color(0.8f, 0.1f, 0.1f);

	static GUIWorkshopLogic Workshop => Manager.Instance.guiWorkshopLogic;

	static Color Body => Workshop.currentCar.GetComponent<CarVisuals>().Body.renderer.material.color;

	static string Back => Workshop.backButton.function.ToString();

	static void EnterWorkshop()
	{
		Run("enter DoorInside Car");
		Frames(2);
	}

	/// <summary>
	/// Level 2 is back after the loading screen's 0.7 s.
	/// </summary>
	static void AssertBackToDriving()
	{
		// The loading screen shows while level 3 is still loaded, and one 1 s frame passes its 0.7
		// s.
		Assert.True(Active("UIRootLoading(Clone)"));
		Assert.Equal(3, Application.loadedLevel);
		Frames(1, 1f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LoadsTheCarAndPreviewsWithoutSaving()
	{
		Manager.Instance.stats.metersDrove = 12345;
		EnterWorkshop();
		GameObject car = Workshop.currentCar;
		// The car is placed at (0, 1, 5) with X and Z frozen and its own camera off.
		Assert.Equal(new Vector3(0, 1, 5), car.transform.position);
		Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ, car.rigidbody.constraints);
		Assert.False(car.GetComponentInChildren<Camera>(true).gameObject.activeSelf);
		// 12345 metres is shown as 12.3 km.
		Assert.Equal("12.3", Text("lbDistance"));
		Assert.Equal(Red, Body);

		Run("pick 0 0 1");
		Assert.Equal(Color.blue, Body);
		Run("pick 0 1 0");
		Assert.Equal(Color.green, Body);
		Assert.Equal(Color.green, car.GetComponent<CarVisuals>().paintableLODMesh[0].material.color);
		// Previews also tint the LOD mesh, yet the saved colour is still not green.
		Assert.Equal(Red, SettingsManager.GetCarColor(0, Red));
	}

	[Fact]
	public void AppliesForFiftyCreditsAndKeepsTheColour()
	{
		Credits = 120;
		EnterWorkshop();
		string output = Run("pick 0 1 0", "click ApplyPaintJob_Currency");
		Assert.Contains("customization {car_id=Car0, currency_type=currency}", output);
		// Applying costs 50 credits, so 120 leaves 70, and the level changes back to driving.
		Assert.Equal(70, Credits);
		AssertBackToDriving();
		Assert.Equal(Color.green, Find<CarVisuals>("Car").Body.renderer.material.color);
		EnterWorkshop();
		Assert.Equal(Color.green, Body);
	}

	[Fact]
	public void TooFewCreditsOpenTheStore()
	{
		// 49 credits is one short of 50, so the store opens and nothing is charged.
		Credits = 49;
		EnterWorkshop();
		Run("pick 0 1 0", "click ApplyPaintJob_Currency");
		Assert.NotNull(Manager.Instance.guiStoreLogic);
		Assert.Equal(49, Credits);
	}

	[Fact]
	public void DeleteAsksThenRestoresTheDefault()
	{
		SettingsManager.SetCarColor(0, Color.blue);
		EnterWorkshop();
		Run("click DeletePaintJobConfirmation");
		Assert.Equal("Delete paint job", Text("lbConfirmationTitle"));
		Assert.Equal("DismissConfirmation", Back);
		Run("key Escape");
		Assert.False(Active("pnConfirmation"));

		Run("click DeletePaintJobConfirmation", "click Yes");
		Assert.False(Active("pnConfirmation"));
		Assert.Equal(Red, Body);
		// With white as the default, getting red back shows that red is what is now saved.
		Assert.Equal(Red, SettingsManager.GetCarColor(0, Color.white));
	}

	[Fact]
	public void LeavingConfirmsAnUnappliedPreview()
	{
		EnterWorkshop();
		Run("pick 0 1 0", "key Escape");
		Assert.Equal("Unapplied paint job", Text("lbConfirmationTitle"));
		Run("click Yes");
		// Answering Yes discards the preview and then leaves the workshop.
		Assert.Equal(Red, Body);
		AssertBackToDriving();

		EnterWorkshop();
		// Without a preview, Escape leaves the workshop straight away.
		Run("key Escape");
		AssertBackToDriving();
	}

	[Fact]
	public void VideoPaintsForFree()
	{
		EnterWorkshop();
		Assert.False(Active("VideoRewardForPaintJob"));
		string output = Run("pick 0 1 0", "send GUIWorkshopLogic ShowVideoRewardForPaintJob");
		Assert.Contains("customization {car_id=Car0, currency_type=video}", output);
		Assert.Contains("rewarded_video {adplacement=workshop}", output);
		// The video saves the previewed colour at no cost and then leaves.
		Assert.Equal(Color.green, SettingsManager.GetCarColor(0, Red));
		Assert.Equal(0, Credits);
		AssertBackToDriving();
	}

	[Fact]
	public void WithoutVideoTheButtonShowsTheInfo()
	{
		Run("set Manager RewardedVideoAdsSetting.available false");
		EnterWorkshop();
		Assert.DoesNotContain("Analytics", Run("send GUIWorkshopLogic ShowVideoRewardForPaintJob"));
		// With no video available, the call logs nothing and the workshop stays loaded.
		Assert.Equal(3, Application.loadedLevel);

		// Forcing the button on and clicking it opens the no-video info instead.
		Run("set VideoRewardForPaintJob active true", "click VideoRewardForPaintJob");
		Assert.True(Active("pnNoVideoInfo"));
		Assert.Equal("DismissInfoNoVideoRewards", Back);
		Run("key Escape");
		Assert.False(Active("pnNoVideoInfo"));
		Assert.Equal("BackToDrivingConfirmation", Back);
	}

	[Fact]
	public void AchievementsPanelListsTheGeneralOnes()
	{
		EnterWorkshop();
		string output = Run("send GUIWorkshopLogic ActiveAchievementPanel true", "show");
		Assert.Contains("Grid/achievement_drive: Drive 100 km 0.0 / 100.0 km", output);
		Assert.Contains("Grid/achievement_car_packs: Buy a car pack 0/1", output);
		Run("click CloseAchievementPanel");
		Assert.False(Active("pnAchievements"));
	}
}
