/*
 * Turns a button click into one GUIStoreLogic call, chosen by the function value set in the
 * inspector or by other scripts such as the back button. The logic object is read from
 * Manager.Instance.guiStoreLogic on first use and cached. The pack and infoPack fields matter only
 * for ShowThisPack, and the arrow functions pass a direction of +1 or -1.
 */
using UnityEngine;

public class GUIStoreButton : MonoBehaviour {

	//memory responsibility
	//memory responsibility
	//memory responsibility
	
	GUIStoreLogic _logic;
	
	//memory responsibility
	//memory responsibility
	//memory responsibility
	
	//dependencies
	//dependencies
	//dependencies
	
	public InfoCar.PurchasablePack pack;
    public InfoPack infoPack;
    //dependencies
	//dependencies
	//dependencies


	//state responsibility
	//state responsibility
	//state responsibility

	public enum StoreButtonFunction
	{
		/// <summary>
		/// Each member has a fixed integer because Unity serializes enum fields by value, so
		/// renumbering or inserting members would change what already configured buttons do.
		/// </summary>
		None = -1,
		ExitStore = 0,
		HideInfoPanel = 1,
		VideoRewardForCredits = 2,
		HideInfoPurchaseFailed = 3,
		ShowThisPack = 4,
		BuyThisPack = 5,
		BuyThisCar = 6,
		HideOffersPanel = 7,
		ShowStore = 8,
		HideStore = 9,
		ClaimReward = 10,
		TestAlmostADay = 11,
		TestMoreThanADay = 12,
		HideInternetFailPanel = 13,
		ShowDailyRewardsPanel = 14,
		HideDailyRewardsPanel = 15,
		ShowEarnedCar = 16,
		BackToPackStore = 17,
		RightArrow = 18,
		LeftArrow = 19,
		DownArrow = 20,
		UpArrow = 21,
		CloseStarterPack = 22,
	}
	
	/// <summary>
	/// This can change at runtime; for example, DailyRewardLogic switches the reward OK button to
	/// ShowEarnedCar.
	/// </summary>
	public StoreButtonFunction function;
	
	//state responsibility
	//state responsibility
	//state responsibility

	//logic
	//logic
	//logic


	public GUIStoreLogic logic
	{
		get
		{
			// Unity's null check also treats a destroyed logic object as null, so a replaced
			// guiStoreLogic is fetched again.
			if (_logic == null)
			{
				_logic = Manager.Instance.guiStoreLogic;
			}
			return _logic;
		}
	}

	//logic
	//logic
	//logic

    
	
	//resultant
	//resultant
	//resultant
	
	public void OnClick()
	{
        Debug.Log("jdoe--storebtn--" + function);
		// None and any value without a case fall through and do nothing.
		switch (function) 
		{
			case StoreButtonFunction.ExitStore:
			{
				logic.ExitStore();
				break;
			}
			case StoreButtonFunction.HideInfoPanel:
			{
				logic.HideInfoPanel();
				break;
			}
			case StoreButtonFunction.VideoRewardForCredits:
			{
				logic.ShowVideoRewardForCredits();
				break;
			}
			case StoreButtonFunction.HideInfoPurchaseFailed:
			{
				logic.HideInfoPurchaseFailedPanel();
				break;
			}
			case StoreButtonFunction.ShowThisPack:
			{
				// An assigned infoPack takes precedence, and pack is used only when infoPack is
				// missing.
				if(infoPack)logic.ShowThisPack(infoPack, true, true);
                else
				logic.ShowThisPack(pack, true, true);
				break;
			}
			
			case StoreButtonFunction.BuyThisPack:
			{
				logic.BuyThisPack();
				break;
			}
			
			case StoreButtonFunction.BuyThisCar:
			{
				logic.BuyThisCar();
				break;
			}
			case StoreButtonFunction.HideOffersPanel:
			{
				logic.ShowOffersPanel(false);
				break;
			}

			case StoreButtonFunction.ShowStore:
			{
				logic.ShowOrHideStore(true);
				break;
			}
			case StoreButtonFunction.HideStore:
			{
				logic.ShowOrHideStore(false);
				break;
			}		
			
			case StoreButtonFunction.ClaimReward:
			{
				logic.ClaimReward();
				break;
			}		
			case StoreButtonFunction.TestAlmostADay:
			{
				logic.TestAlmostADay();
				break;
			}
			case StoreButtonFunction.TestMoreThanADay:
			{
				logic.TestMoreThanADay();
				break;
			}	
			
			case StoreButtonFunction.HideInternetFailPanel:
			{
				logic.ShowInternetFailedPanel(false);
				break;
			}		
			
			case StoreButtonFunction.ShowDailyRewardsPanel:
			{
				logic.ShowDailyRewardsPanel(true);
				break;
			}	
			
			case StoreButtonFunction.HideDailyRewardsPanel:
			{
				logic.ShowDailyRewardsPanel(false);
				break;
			}
			case StoreButtonFunction.ShowEarnedCar:
			{
				logic.ShowEarnedCar();
				break;
			}				
			case StoreButtonFunction.BackToPackStore:
			{
				logic.BackToPackStore();
				break;
			}
			case StoreButtonFunction.RightArrow:
			{
				// Right and Left step the car selection by +1 and -1, while Down and Up pass -1
				// and +1 to UpDownArrow.
				logic.SelectCar(1);
				break;
			}
			case StoreButtonFunction.LeftArrow:
			{
				logic.SelectCar(-1);
				break;
			}
			case StoreButtonFunction.DownArrow:
			{
				logic.UpDownArrow(-1);
				break;
			}				
			case StoreButtonFunction.UpArrow:
			{
				logic.UpDownArrow(1);
				break;
			}
			case StoreButtonFunction.CloseStarterPack:
			{
				logic.CloseStarterPackPanel();
				break;
			}
		}
	}
	//resultant
	//resultant
	//resultant
}
