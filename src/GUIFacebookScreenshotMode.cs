/*
 * Runs a photo mode that moves between two panels. ScreenshotMode shows the framing panel.
 * TakeScreenshot saves the screen image to a file and switches to the photo panel.
 * ResumeScreenshot goes back to framing, SubmitScreenshot posts the saved file to Facebook, and
 * CancelScreenshot hides both panels. At every step, guiExtension is told how the back button
 * should behave, so it must be set before any of these calls.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// What a screen does at each step of the photo mode.
/// </summary>
public interface GUIFacebookScreenshotModeExtension
{
	void SetBackButtonFunctionToNone();
	void SetBackButtonFunctionToMinimizeResumeScreenshot();
	void SetBackButtonFunctionToCancelScreenshot();
	void SetBackButtonFunctionToLast();
	void SetBackButtonFunctionToResumeScreenshot();
	void PreInitMode();
	void PostFinalizeMode();
	void BeforePerformCameraRotation();
	Camera GetCurrentCamera();
}

/// <summary>
/// Photo mode: frames the target, takes the photo and posts it to Facebook.
/// </summary>
public class GUIFacebookScreenshotMode : MonoBehaviour
{
	private const string SCREENSHOT_FILE = "screenshot.png";

	private static GUIFacebookScreenshotMode instance;

	public GUIFacebookScreenshotModeExtension guiExtension;
	public UIPanel pnFraming;
	public UIPanel pnPhoto;
	public Transform target;
	public Camera currentCamera;

	/// <summary>
	/// Looks up the scene object only while the cached field is null. A destroyed instance compares
	/// equal to null in Unity, so it is looked up again.
	/// </summary>
	public static GUIFacebookScreenshotMode Instance()
	{
		if (instance == null)
		{
			instance = FindObjectOfType<GUIFacebookScreenshotMode>();
		}
		return instance;
	}

	public void SetTarget(Transform target)
	{
		this.target = target;
		// The camera is read only after the rotation hook has run, so currentCamera reflects that
		// rotation.
		guiExtension.BeforePerformCameraRotation();
		currentCamera = guiExtension.GetCurrentCamera();
	}

	public void ScreenshotMode()
	{
		guiExtension.PreInitMode();
		NGUITools.SetActive(pnFraming.gameObject, true);
		guiExtension.SetBackButtonFunctionToCancelScreenshot();
	}

	public void TakeScreenshot()
	{
		// Writes to the same constant file name that SubmitScreenshot later reads, so a submit
		// needs an earlier capture.
		Application.CaptureScreenshot(SCREENSHOT_FILE);
		NGUITools.SetActive(pnFraming.gameObject, false);
		NGUITools.SetActive(pnPhoto.gameObject, true);
		guiExtension.SetBackButtonFunctionToResumeScreenshot();
	}

	public void ResumeScreenshot()
	{
		NGUITools.SetActive(pnPhoto.gameObject, false);
		NGUITools.SetActive(pnFraming.gameObject, true);
		guiExtension.SetBackButtonFunctionToCancelScreenshot();
	}

	public void SubmitScreenshot()
	{
		// The back button is turned off while the post is in flight, and OnPosted turns it on
		// again.
		guiExtension.SetBackButtonFunctionToNone();
		FB.PostPhoto(File.ReadAllBytes(SCREENSHOT_FILE), Localization.Get("facebook_photo_caption"), OnPosted);
	}

	/// <summary>
	/// The back function is set the same way whether done is true or false.
	/// </summary>
	private void OnPosted(bool done)
	{
		guiExtension.SetBackButtonFunctionToMinimizeResumeScreenshot();
	}

	public void OnFacebookMinimizeResumeScreenshot()
	{
		ResumeScreenshot();
	}

	public void CancelScreenshot()
	{
		NGUITools.SetActive(pnFraming.gameObject, false);
		NGUITools.SetActive(pnPhoto.gameObject, false);
		guiExtension.PostFinalizeMode();
		guiExtension.SetBackButtonFunctionToLast();
	}
}
