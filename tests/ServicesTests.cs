/*
 * Tests the services started at boot. Internet time comes from a local server, skips a failing one
 * and retries. The notification setting is decided on first launch and saved to a prefs file,
 * which Launch reboots from and checks against the scheduled reminder. Debug builds use a
 * one-minute reminder, and a store and workshop run must reach analytics.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ServicesTests : WorldTest
{
	[Fact]
	public void InternetTimeComesFromTheLocalServerAtBoot()
	{
		// These extreme defaults make the range check fail if the event never fires.
		DateTime ready = DateTime.MinValue, now = DateTime.MaxValue;
		InternetTimeIsReady handler = t => { ready = t; now = DateTime.UtcNow; };
		InternetTimeUtility.OnInternetTimeIsReady += handler;
		string output;
		try
		{
			output = Run("wait 2");
		}
		finally
		{
			// The event is static, so the handler must come off here, or it would stay subscribed
			// in later tests.
			InternetTimeUtility.OnInternetTimeIsReady -= handler;
		}

		Assert.Contains(" UTC desde 127.0.0.1 ", output);
		Assert.True(Find<InternetTimeUtility>("Manager").HasTimeFromInternet());
		// The time is stored after the half-second pause that follows each attempt, so it runs that
		// much behind, more on a slow first run.
		Assert.InRange((now - ready).TotalSeconds, 0, 2);

		string zone = Environment.GetEnvironmentVariable("TZ");
		// Etc/GMT-3 is UTC+3, because the sign is inverted in these zone names. The cache is
		// cleared so that TimeZoneInfo reads the new TZ.
		Environment.SetEnvironmentVariable("TZ", "Etc/GMT-3");
		TimeZoneInfo.ClearCachedData();
		try
		{
			Assert.InRange((DateTime.Now - Manager.Instance.timeManager.GetTimeFromInternetPlusLocalTimenZone()).TotalSeconds, 0, 2);
		}
		finally
		{
			Environment.SetEnvironmentVariable("TZ", zone);
			TimeZoneInfo.ClearCachedData();
		}

		output = Run("send Manager Init", "send Manager Init", "wait 1.5");
		// Two Init calls in a row still produce only one fetch.
		Assert.Single(Regex.Matches(output, " UTC desde "));
	}

	[Fact]
	public void ServerThatFailsIsSkippedAndAPassWithNoAnswerIsRetriedAfterFiveSeconds()
	{
		InternetTimeUtility time = Find<InternetTimeUtility>("Manager");
		// Stopping the fetch started at boot leaves only the servers set below to be tried.
		time.StopAllCoroutines();
		string output = Run("set Manager RemoteConfiguration.timeServers 0.0.0.0", "send Manager Init", "wait 1",
			"set Manager InternetTimeUtility.servers 0.0.0.0,127.0.0.1", "wait 3.5");

		Assert.False(time.HasTimeFromInternet());

		output += Run("wait 3");

		Assert.True(time.HasTimeFromInternet());
		Assert.Equal(2, Regex.Matches(output, "0.0.0.0 ERROR").Count);
		Assert.Contains(" UTC desde 127.0.0.1 ", output);
	}

	[Fact]
	public void NotificationDecisionIsTakenAtTheFirstLaunchAndKept()
	{
		// A temporary prefs file lets the decision persist across boots.
		string file = Path.Combine(Path.GetTempPath(), "services-test-prefs.txt");
		File.Delete(file);
		try
		{
			int decision = Launch(file);
			Assert.InRange(decision, 0, 1);
			Run("quit");

			// Quitting writes the file, including the day of the year on which notifications were
			// set.
			Assert.Contains("local_notification_days_active\t" + DateTime.Now.DayOfYear, File.ReadAllText(file));
			Assert.Equal(decision, Launch(file));

			File.WriteAllText(file, "local_notification_active\t" + (1 - decision));
			// A flipped value written into the file is honoured on the next boot.
			Assert.Equal(1 - decision, Launch(file));
		}
		finally
		{
			File.Delete(file);
		}
	}

	/// <summary>
	/// Boots with the prefs file; checks the reminder is scheduled exactly when notifications are on.
	/// </summary>
	private static int Launch(string file)
	{
		// Clearing the scheduled reminders makes ContainsKey show only this boot's schedule.
		NativeToolkit.scheduled.Clear();
		World.Boot(file);
		int flag = PlayerPrefs.GetInt("local_notification_active", -1);
		Assert.Equal(flag == 1, Find<LocalNotificationManager>("Manager").enabled);
		Assert.Equal(flag == 1, NativeToolkit.scheduled.ContainsKey(1));
		if (flag == 1)
		{
			Assert.Equal(Localization.Get("localnotification_rewardready_title"), NativeToolkit.scheduled[1].title);
			// 10080 minutes is 7 days.
			Assert.Equal(10080, NativeToolkit.scheduled[1].delayInMinutes);
		}
		return flag;
	}

	[Fact]
	public void DebugBuildTurnsNotificationsOnWithAOneMinuteReminder()
	{
		// Clearing the prefs makes the new component decide again, this time as a debug build.
		Debug.isDebugBuild = true;
		PlayerPrefs.DeleteAll();
		Commands.Find("Manager", true).AddComponent<LocalNotificationManager>();
		Frames(1);

		Assert.Equal(1, PlayerPrefs.GetInt("local_notification_active"));
		Assert.Equal(1, NativeToolkit.scheduled[1].delayInMinutes);
	}

	[Fact]
	public void StoreWorkshopAndPurchaseCallsReachAnalytics()
	{
		string output = Run("enter DoorInside Car", "wait 0.3", "click ScreenshotMode", "click CancelScreenshot",
			"set Manager RewardedVideoAdsSetting.available True", "click OpenStore", "click VideoRewardForCredits",
			"click StarterPack", "set Store GUIStoreLogic.currentPack pack1");
		// The balance is set high enough for the pack and for the paint job that follows.
		Credits = 5550;
		output += Run("send Store BuyThisPack", "click ExitStore", "click ApplyPaintJob_Currency");

		Assert.Contains("Analytics: photo_mode {car_id=Car0, location=workshop, zone=city}", output);
		Assert.Contains("Analytics: rewarded_video {adplacement=IAP_shop}", output);
		Assert.Contains("Analytics: IAP_clicked {item=starter_pack, placement=store_scroll}", output);
		Assert.Contains("Analytics: car_unlocked {car_id=Car1, unlock_type=currency_pack}", output);
		Assert.Contains("Analytics: customization {car_id=Car0, currency_type=currency}", output);
	}
}
