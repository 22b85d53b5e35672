/*
 * Makes the Escape key and the store's back button share one GUIStoreButton, whose action depends
 * on how the store was opened. The component is added and registered with guiStoreLogic on first
 * access, and its function is chosen only then.
 */
using UnityEngine;

public class BackButtonStore : MonoBehaviour {

	GUIStoreButton _backButton;

	public GUIStoreButton backButton
	{
		get
		{
			if(_backButton == null)
			{
				_backButton = NGUITools.AddMissingComponent<GUIStoreButton>(gameObject);
				if(Manager.Instance.guiStoreLogic){
					Manager.Instance.guiStoreLogic.backButton = this;
				}
				// This assignment goes through the function property, which reenters this getter
				// but finds _backButton already set.
				if(!Manager.Instance.storeInitData.storeFromCarPacks) // go to main menu
				{
					if(Manager.Instance.starterPackPanelIsActive)
					{
						function = GUIStoreButton.StoreButtonFunction.CloseStarterPack;
					}
					else
					{
						function = GUIStoreButton.StoreButtonFunction.ExitStore;
					}
				}
				else // go to car store
				{
					function = GUIStoreButton.StoreButtonFunction.BackToPackStore;
				}
			}
			
			return _backButton;
		}
	}
	
	public GUIStoreButton.StoreButtonFunction function
	{
		get{ return backButton.function; }
		set{  backButton.function = value; }
	}
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            backButton.OnClick();
        }
    }
}
