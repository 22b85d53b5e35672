/*
 * Maps a stored action value to a single call: OnClick switches on function and forwards it to the
 * workshop logic or to the screenshot-mode singleton. Other scripts, such as the workshop logic,
 * rewrite function at runtime, so one button changes meaning as panels open and close.
 */
using UnityEngine;

public class GUIWorkshopButton : MonoBehaviour {

	public enum WorkshopButtonFunction
	{
		None,
		DeletePaintJob,
		SavePaintJob,
		BackToDriving,
		DismissConfirmation,
		BackToDrivingConfirmation,
		DeletePaintJobConfirmation,
		/// <summary>
		/// Members after this one take 12, 13 and so on in order, so inserting a member before the
		/// end changes the number stored for every later member.
		/// </summary>
		ApplyPaintJob_Currency = 11,
		HasVideoRewardPaintJob,
		HasNotVideoRewardPaintJob,
		DismissInfoNoVideoRewards,
		OpenStore,
		
		ScreenshotMode,
		CancelScreenshot,
		TakeScreenshot,
		ResumeScreenshot,
		MinimizeResumeScreenshot,
		SubmitScreenshot,

		CloseAchievementPanel
	}

	public WorkshopButtonFunction function;
	private GUIWorkshopLogic guiWorkshopLogic;

	void Start ()
	{
		// The cached logic is set only here, so workshop actions sent through OnClick need Start
		// to have run first.
		guiWorkshopLogic = MySingleton<Manager>.Instance.guiWorkshopLogic;
	}

	public void OnClick ()
	{
		Debug.Log ("jdoe--workshopbtn--" + function);
		// None, and any value without a case, does nothing.
		switch (function) 
		{
			case WorkshopButtonFunction.DeletePaintJob:
				guiWorkshopLogic.DeletePaintJob();
				break;
			case WorkshopButtonFunction.SavePaintJob:
				guiWorkshopLogic.SaveColor();
				break;
			case WorkshopButtonFunction.BackToDriving:
				guiWorkshopLogic.BackToDriving();
				break;
			case WorkshopButtonFunction.DismissConfirmation:
				guiWorkshopLogic.DismissConfirmation();
				break;
			case WorkshopButtonFunction.BackToDrivingConfirmation:
				guiWorkshopLogic.BackToDrivingConfirmation();
				break;
			case WorkshopButtonFunction.DeletePaintJobConfirmation:
				guiWorkshopLogic.DeletePaintJobConfirmation();
				break;
			case WorkshopButtonFunction.ApplyPaintJob_Currency :
				guiWorkshopLogic.ApplyPaintJobForCurrency();
				break;
			case WorkshopButtonFunction.HasVideoRewardPaintJob:
				guiWorkshopLogic.ShowVideoRewardForPaintJob();
				break;
			case WorkshopButtonFunction.HasNotVideoRewardPaintJob:
				guiWorkshopLogic.ShowVideoNotAvailableInfo();
				break;
			case WorkshopButtonFunction.DismissInfoNoVideoRewards:
				guiWorkshopLogic.HideVideoNotAvailableInfo();
				break;

			case WorkshopButtonFunction.OpenStore:
				guiWorkshopLogic.OpenStore();
				break;

			case WorkshopButtonFunction.ScreenshotMode:
				// The zone name must contain an underscore, and analytics gets the text between
				// the first and second one. For example, "a_b_c" gives "b", and a name without '_'
				// throws here.
				string[] parts = MySingleton<Manager>.Instance.currentLevelZoneName.Split('_');
				// Reads the car through the manager's workshop logic rather than through the
				// cached field.
				ManagerAnalytics.instance.FirePhotoMode(MySingleton<Manager>.Instance.guiWorkshopLogic.currentCar.GetComponent<InfoCar>().idName, "workshop", parts[1]);
				GUIFacebookScreenshotMode.Instance().ScreenshotMode();
				break;
			
			case WorkshopButtonFunction.CancelScreenshot:
				GUIFacebookScreenshotMode.Instance().CancelScreenshot();
				break;
			
			case WorkshopButtonFunction.TakeScreenshot:
	            GUIFacebookScreenshotMode.Instance().TakeScreenshot();
				break;
			
			case WorkshopButtonFunction.ResumeScreenshot:
				GUIFacebookScreenshotMode.Instance().ResumeScreenshot();
				break;
			case WorkshopButtonFunction.MinimizeResumeScreenshot:
				GUIFacebookScreenshotMode.Instance().OnFacebookMinimizeResumeScreenshot();
				break;
			
			case WorkshopButtonFunction.SubmitScreenshot:
	            GUIFacebookScreenshotMode.Instance().SubmitScreenshot();
				break;
			case WorkshopButtonFunction.CloseAchievementPanel:
				guiWorkshopLogic.ActiveAchievementPanel(false);
				break;
		}
	}
}
