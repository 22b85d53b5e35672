/*
 * Tests the store's daily rewards. StoreTest first waits for internet time, because OpenStore
 * dates the last claim from it. OpenStore saves a reward day and, optionally, a claim that many
 * days back, then opens the rewards panel. Slots reads the three day slots so each test can
 * compare them as strings. The tests cover a first claim, later days, a missed day, and the fifth
 * day's car.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

/// <summary>
/// A world whose internet time has come, as the store's daily rewards need.
/// </summary>
public abstract class StoreTest : WorldTest
{
	protected StoreTest()
	{
		// Each wait is 0.1 s, so this gives up after about 8 s. It stops as soon as the time
		// arrives, and if the time never comes the constructor simply returns.
		for (int i = 0; i < 80 && !Object.FindObjectOfType<InternetTimeUtility>().HasTimeFromInternet(); i++)
		{
			Run("wait 0.1");
		}
	}
}

public class DailyRewardTests : StoreTest
{

	/// <summary>
	/// Opens the store by message rather than by driving into the workshop. The fifth-day test uses
	/// it for its road case.
	/// </summary>
	private const string FROM_HERE = "send \"UI Root\" OpenStore";

	/// <summary>
	/// Saves the reward day and a claim that many days back, then opens the store and its daily
	/// rewards from the workshop, or runs the given commands.
	/// </summary>
	private static void OpenStore(int day, int daysBack, params string[] open)
	{
		PlayerPrefs.SetInt(DailyRewardLogic.KEY_DAILY_REWARD_DAY, day);
		// A daysBack of 0 saves no claim time, so only the saved day decides what is offered.
		if (daysBack > 0)
		{
			// For example, daysBack 2 dates the last claim two days before now.
			// MissedDayRestartsAtDayOne shows that this resets the day to 0.
			SettingsManager.SetTime(DailyRewardLogic.KEY_LAST_TIME_DAILY_REWARD_CLAIMED, Manager.Instance.timeManager.GetTimeFromInternetPlusLocalTimenZone().AddDays(-daysBack));
		}
		// With no commands given, the default route drives into the workshop, waits, opens the
		// store and shows the rewards panel.
		Run(open.Length > 0 ? open : new[] { "enter DoorInside Car", "wait 0.2", "click OpenStore", "click ShowDailyRewardsPanel" });
	}

	private static string[] Slots()
	{
		// For each of Day1 to Day3, the first active child in the order done, today, tomorrow
		// names the slot. If none of them is active, the slot reads "-".
		return Array.ConvertAll(new[] { 1, 2, 3 }, i => Active("Day" + i + "/done") ? "done" : Active("Day" + i + "/today") ? "today" : Active("Day" + i + "/tomorrow") ? "tomorrow" : "-");
	}

	[Fact]
	public void ClaimsTodayOnceThenTheNextDay()
	{
		OpenStore(0, 0);
		Assert.Equal(new[] { "today", "tomorrow", "-" }, Slots());
		Assert.Equal("Claim", Text("lbDailyReward"));
		Assert.Equal(GUIStoreButton.StoreButtonFunction.HideDailyRewardsPanel, Find<BackButtonStore>("BackButton").function);

		string output = Run("click ClaimReward");
		Assert.Contains("Ads: showing Video at mediadailyreward", output);
		// Day 0 pays 50 credits, and the claim plays a rewarded video first.
		Assert.Equal(50, Credits);
		Assert.Equal("50", Text("lbQuantity"));
		Assert.Equal(new[] { "done", "tomorrow", "-" }, Slots());
		Assert.Equal("View", Text("lbDailyReward"));
		Assert.False(Find<TweenColor>("ShowDailyRewardsPanel").enabled);

		// Moving the saved claim a day earlier makes the next day claimable without waiting.
		SettingsManager.SetTime(DailyRewardLogic.KEY_LAST_TIME_DAILY_REWARD_CLAIMED, SettingsManager.GetTime(DailyRewardLogic.KEY_LAST_TIME_DAILY_REWARD_CLAIMED).AddDays(-1));
		Run("click ShowDailyRewardsPanel");
		Assert.Equal(new[] { "done", "today", "tomorrow" }, Slots());
		Run("click ClaimReward");
		// The second claim adds 100, so 50 + 100 = 150.
		Assert.Equal(150, Credits);
	}

	[Theory]
	[InlineData(2, 150)]
	[InlineData(3, 300)]
	public void LaterDaysCreditMore(int day, int credits)
	{
		OpenStore(day, 1);
		Run("click ClaimReward");
		Assert.Equal(credits, Credits);
		// A claim moves the saved day on by one, for example from 2 to 3.
		Assert.Equal(day + 1, SettingsManager.GetDayForDailyReward());
	}

	[Fact]
	public void MissedDayRestartsAtDayOne()
	{
		OpenStore(3, 2, FROM_HERE);
		Assert.Equal("Claim", Text("lbDailyReward"));
		Assert.True(Find<TweenScale>("ShowDailyRewardsPanel").enabled);
		// Two days since the last claim already read the saved day 3 back as 0, before anything is
		// claimed.
		Assert.Equal(0, SettingsManager.GetDayForDailyReward());
		Run("click ShowDailyRewardsPanel");
		Assert.Equal(new[] { "today", "tomorrow", "-" }, Slots());

		Run("key Escape");
		Assert.False(Active("pnDailyRewards"));

		// After a claim, the TestMoreThanADay button brings back the first-day slot layout.
		Run("click ShowDailyRewardsPanel", "click ClaimReward", "click TestMoreThanADay");
		Assert.Equal(new[] { "today", "tomorrow", "-" }, Slots());
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void FifthDayGivesTheCarOnceThenCredits(bool fromRoad)
	{
		OpenStore(4, 1, fromRoad ? new[] { FROM_HERE, "click ShowDailyRewardsPanel" } : new string[0]);
		Run("click ClaimReward");
		Assert.True(SettingsManager.IsCarBought("keyCar25"));
		Assert.Equal(MultigameResources.CAR_DAILY_REWARDS_SPRITE_NAME_GAME_0, Find<UISprite>("spCarReward").spriteName);
		Assert.True(Active("spCarReward") && !Active("ContainerCreditsReward") && !Active("spriteCar"));
		// The fifth day pays the car instead of credits, and the slots wrap back to the first day.
		Assert.Equal(new[] { "tomorrow", "-", "-" }, Slots());
		Assert.Equal(0, Credits);

		// Confirming the reward leaves the store for level 1 with car 25 selected.
		Run("click OkInfoReward", "wait 0.1");
		Assert.Equal(25, Manager.Instance.guiMenuLogic.currentCar.GetComponent<InfoCar>().id);
		Assert.Equal(-1, Manager.Instance.carUnlockedId);
		Assert.Null(Manager.Instance.guiStoreLogic);
		Assert.Equal(1, Application.loadedLevel);

		// The car is already owned by now, so a second fifth-day claim pays between 500 and 699
		// credits instead.
		Manager.Instance.storeInitData.storeDailyRewards = true;
		OpenStore(4, 1, FROM_HERE);
		Run("click ClaimReward");
		Assert.InRange(Credits, 500, 699);
		Assert.Equal(Credits.ToString(), Text("lbQuantity"));
	}
}
