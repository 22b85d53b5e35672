/*
 * Tests photo mode in the workshop. Back reads the name of the workshop back button's current
 * function, which lets each step be checked. EnterPhotoMode drives the car in, lets two frames
 * pass and opens photo mode, returning what was printed. The tests follow the flow from framing to
 * taking, posting and leaving.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PhotoModeTests : WorldTest
{
	static string Back => Manager.Instance.guiWorkshopLogic.backButton.function.ToString();

	static string EnterPhotoMode()
	{
		Run("enter DoorInside Car");
		Frames(2);
		return Run("click ScreenshotMode");
	}

	[Fact]
	public void TakesAndPostsAPhotoOfTheCar()
	{
		// Deleting the file first makes the later File.Exists prove that this run wrote it.
		File.Delete("screenshot.png");
		string output = EnterPhotoMode();
		Assert.Contains("photo_mode {car_id=Car0, location=workshop, zone=city}", output);
		Assert.False(Active("pnWorkshop"));
		Assert.True(Active("pnFraming"));
		Assert.Same(Manager.Instance.guiWorkshopLogic.currentCar.transform, GUIFacebookScreenshotMode.Instance().target);

		Run("click TakeScreenshot");
		Assert.True(File.Exists("screenshot.png"));
		Assert.True(Active("pnPhoto"));

		output = Run("click SubmitScreenshot");
		Assert.Contains("Facebook: posted photo (69 bytes)", output);
		Assert.Equal("MinimizeResumeScreenshot", Back);
		Run("key Escape");
		Assert.True(Active("pnFraming"));
		Assert.False(Active("pnPhoto"));
	}

	[Fact]
	public void BackFollowsEachStep()
	{
		EnterPhotoMode();
		Assert.Equal("CancelScreenshot", Back);
		Run("click TakeScreenshot");
		Assert.Equal("ResumeScreenshot", Back);
		Run("key Escape");
		Assert.True(Active("pnFraming"));
		Assert.Equal("CancelScreenshot", Back);

		Run("click TakeScreenshot");
		GUIFacebookScreenshotMode.Instance().SubmitScreenshot();
		// Right after submitting, the back button has no function. It only becomes
		// MinimizeResumeScreenshot two frames later.
		Assert.Equal("None", Back);
		Frames(2);
		Assert.Equal("MinimizeResumeScreenshot", Back);

		// Two Escapes step back from the photo to framing, then out of photo mode to the workshop.
		Run("key Escape", "key Escape");
		Assert.True(Active("pnWorkshop"));
		Assert.False(Active("pnFraming"));
		Assert.Equal("BackToDrivingConfirmation", Back);
	}
}
