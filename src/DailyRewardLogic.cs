using UnityEngine;
using System;
using UnityEngine.UI;

public class DailyRewardLogic : MonoBehaviour
{
	public const string KEY_DAILY_REWARD_DAY = "keyDailyRewardDay";
	public const string KEY_LAST_TIME_DAILY_REWARD_CLAIMED = "keyLastDailyRewardClaimed";
	public const string KEY_FIRST_TIME_LAST_DAY_DAILY_REWARD = "keyFirstTimeLastDayDayliReward";
	public const int TOTAL_REWARDS = 5;
	//dependencies
	//dependencies
	//dependencies

	public GUIStoreLogic guiStoreLogic;
	//dependencies
	//dependencies
	//dependencies

	void OnEnable()
	{
		UpdateDailyReward();
		guiStoreLogic.UpdateCredits();
	}

	public bool UpdateDailyReward(int test = 0) 
	{ 
		guiStoreLogic.lbDailyRewardsInfo.text = Localization.Get("come_every_day");

        var lastClaimedTime = SettingsManager.GetTime (KEY_LAST_TIME_DAILY_REWARD_CLAIMED);

        DateTime currentDateTime = Manager.Instance.timeManager.GetTimeFromInternetPlusLocalTimenZone();

        if (test  < 0) { currentDateTime = currentDateTime.AddDays(.95f); }
        if (test  > 0)
        {                
            currentDateTime = currentDateTime.AddDays(2);
           
        }
        double elapsedHours = currentDateTime.Date.Subtract(lastClaimedTime.Date).TotalHours;

        if(lastClaimedTime.Ticks > 1 && elapsedHours > 24)
        {            
            guiStoreLogic.flagReset = true;
            Reset();
            CanCollect(SettingsManager.GetDayForDailyReward());
            return true;
        }
         

        if (lastClaimedTime.DayOfYear == currentDateTime.DayOfYear)
        {  
            
            CannotCollect(SettingsManager.GetDayForDailyReward());

            return false;
        }
        else
        {  
            CanCollect(SettingsManager.GetDayForDailyReward());

			return true; 
		}
	}

	void CanCollect(int day)
	{
		guiStoreLogic.CanCollectLogic(day);
	}

	void CannotCollect(int day)
	{
		guiStoreLogic.CannotCollectLogic(day);
	}

	public void Reset(bool lastDay = false)
	{
		
		guiStoreLogic.ResetLogic(lastDay);
		SettingsManager.SetDayForDailyReward(0);
		Manager.Instance.taskManager.taskDaily = Manager.Instance.taskManager.InitTaskDaily();
        guiStoreLogic.UpdateRewards();
        
    }

	public void ClaimDay()
	{
		int currentDay = SettingsManager.GetDayForDailyReward ();

		switch (currentDay) 
		{
		case 0: 
			MyAdsManager.Instance.ShowAd (MyAdsTypes.Video, "mediadailyreward");
			Unibiller.CreditBalance("credits", new decimal(50));
			guiStoreLogic.ShowPanelInfoReward(new decimal(50));
            Manager.Instance.taskManager.taskDaily.Reset();

            break;
		case 1: 
			MyAdsManager.Instance.ShowAd (MyAdsTypes.Video, "mediadailyreward");
			Unibiller.CreditBalance("credits", new decimal(100));
			guiStoreLogic.ShowPanelInfoReward(new decimal(100));
            Manager.Instance.taskManager.taskDaily.Reset();
								break;
		case 2: 
			MyAdsManager.Instance.ShowAd (MyAdsTypes.Video, "mediadailyreward");
			Unibiller.CreditBalance("credits", new decimal(150));
			guiStoreLogic.ShowPanelInfoReward(new decimal(150));
            Manager.Instance.taskManager.taskDaily.Reset();
					break;
		case 3:
			MyAdsManager.Instance.ShowAd (MyAdsTypes.Video, "mediadailyreward");
			Unibiller.CreditBalance("credits", new decimal(300));
			guiStoreLogic.ShowPanelInfoReward(new decimal(300));
			Manager.Instance.taskManager.taskDaily.Reset();
			break;
		case 4:
			MyAdsManager.Instance.ShowAd (MyAdsTypes.Video, "mediadailyreward");
			if(SettingsManager.IsFirstTimeLastDayReward (KEY_FIRST_TIME_LAST_DAY_DAILY_REWARD) && 
				! SettingsManager.IsCarBought ("keyCar" + guiStoreLogic.dailyRewardCarID.ToString ()))
			{
				SettingsManager.SetFirstTimeLastDayReward (KEY_FIRST_TIME_LAST_DAY_DAILY_REWARD, false);
				guiStoreLogic.UpdateRewards ();
				guiStoreLogic.ShowPanelInfoReward (decimal.MinusOne);
				
				SettingsManager.SetCarBought ("keyCar" + guiStoreLogic.dailyRewardCarID.ToString (), true);

				UIWidget btEarnedCarReward = guiStoreLogic.btOkInfoReward;
				GUIStoreButton storeButton = btEarnedCarReward.GetComponent<GUIStoreButton>();
				storeButton.function = GUIStoreButton.StoreButtonFunction.ShowEarnedCar;

				#if !UNITY_EDITOR && UNITY_IOS
				ManagerAnalytics.instance.FireCarUnlocked (Manager.Instance.GetCarNameIDFromID(guiStoreLogic.dailyRewardCarID),"daily_reward");
				#endif
			}
			else
			{
                int reward = UnityEngine.Random.Range(500, 700);
                Unibiller.CreditBalance("credits", reward);
                guiStoreLogic.ShowPanelInfoReward(reward);
            }
            break;
		}

		#if !UNITY_EDITOR && UNITY_IOS
		ManagerAnalytics.instance.FireRetentionClaim ("daily", (currentDay+1).ToString());
		#endif
		guiStoreLogic.UpdateCredits ();
        if (currentDay >= TOTAL_REWARDS)
			Reset (true); 
		else
			NextDay (currentDay);
	}

	void NextDay(int currentDay)
	{
		SettingsManager.SetDayForDailyReward((currentDay +1) % TOTAL_REWARDS);
		SettingsManager.SetTime (KEY_LAST_TIME_DAILY_REWARD_CLAIMED, Manager.Instance.timeManager.GetTimeFromInternetPlusLocalTimenZone ());
		Manager.Instance.taskManager.taskDaily = Manager.Instance.taskManager.InitTaskDaily();
        UpdateDailyReward();		
	}
    
	public void TestAlmostADay()
	{
		UpdateDailyReward (-1);
	}

	public void TestMoreThanADay()
    {
        UpdateDailyReward (2);
	}
}
