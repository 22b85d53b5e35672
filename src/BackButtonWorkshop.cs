/*
 * Gives the workshop an Escape-key back action. Start registers this component with the workshop
 * logic and sets the default action. Update fires the wrapped button's current action unless a
 * store screen is present.
 */
using UnityEngine;

public class BackButtonWorkshop : MonoBehaviour 
{
	public GUIWorkshopButton backButton;

	public GUIWorkshopButton.WorkshopButtonFunction function
	{
		get
		{
			return backButton.function;
		}
		set
		{
			backButton.function = value;
		}
	}
	void Start ()
	{
		if (backButton == null)
		{			
			backButton = gameObject.AddComponent<GUIWorkshopButton>();
		}
		MySingleton<Manager>.Instance.guiWorkshopLogic.backButton = this;

		function = GUIWorkshopButton.WorkshopButtonFunction.BackToDrivingConfirmation;
	}

	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && MySingleton<Manager>.Instance.guiStoreLogic == null)
		{
			backButton.OnClick();
		}	
	}
}
