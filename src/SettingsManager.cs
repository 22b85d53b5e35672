/*
 * Saves the player's settings in PlayerPrefs, each under its own key. Times are stored as tick
 * strings, and booleans as 1 or 0. A car colour is stored as four float keys. Converter turns
 * metres and seconds into display text, and IProgressFormatter writes the progress text for an
 * achievement.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's saved settings.
/// </summary>
public static class SettingsManager
{
	/// <summary>
	/// Seconds left of the starter pack offer at which its counter changes colour.
	/// </summary>
	public const float STARTER_PACK_2ND_STEP = 43200;
	/// <summary>
	/// 3600 seconds is one hour left; 43200 above is twelve hours.
	/// </summary>
	public const float STARTER_PACK_3ND_STEP = 3600;

	private const string KEY_STARTER_PACK = "keyStarterPackBoughtOrEnded";
	private const string KEY_CAR_COLOR = "keyCarColor";
	private const string KEY_CAR_PACKS_BOUGHT = "keyCarPacksBought";

	public static DateTime GetTime(string key)
	{
		// A missing key parses as 0 ticks. LocalChrono treats that value as "not started yet".
		return new DateTime(long.Parse(PlayerPrefs.GetString(key, "0"), CultureInfo.InvariantCulture));
	}

	public static void SetTime(string key, DateTime time)
	{
		PlayerPrefs.SetString(key, time.Ticks.ToString(CultureInfo.InvariantCulture));
	}

	public static int GetDayForDailyReward()
	{
		return PlayerPrefs.GetInt(DailyRewardLogic.KEY_DAILY_REWARD_DAY, 0);
	}

	public static void SetDayForDailyReward(int day)
	{
		PlayerPrefs.SetInt(DailyRewardLogic.KEY_DAILY_REWARD_DAY, day);
	}

	public static bool IsFirstTimeLastDayReward(string key)
	{
		// This flag defaults to true when the key is absent, unlike the other booleans, which
		// default to false.
		return PlayerPrefs.GetInt(key, 1) == 1;
	}

	public static void SetFirstTimeLastDayReward(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static bool IsCarBought(string key)
	{
		return PlayerPrefs.GetInt(key, 0) == 1;
	}

	public static void SetCarBought(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static Color GetCarColor(int id, Color defaultColor)
	{
		string key = KEY_CAR_COLOR + id;
		// Only the "r" key is checked, because SetCarColor always writes all four keys together.
		// For id 3, the keys are "keyCarColor3r" through "keyCarColor3a".
		if (!PlayerPrefs.HasKey(key + "r"))
		{
			return defaultColor;
		}
		return new Color(PlayerPrefs.GetFloat(key + "r"), PlayerPrefs.GetFloat(key + "g"), PlayerPrefs.GetFloat(key + "b"), PlayerPrefs.GetFloat(key + "a"));
	}

	public static void SetCarColor(int id, Color color)
	{
		string key = KEY_CAR_COLOR + id;
		PlayerPrefs.SetFloat(key + "r", color.r);
		PlayerPrefs.SetFloat(key + "g", color.g);
		PlayerPrefs.SetFloat(key + "b", color.b);
		PlayerPrefs.SetFloat(key + "a", color.a);
	}

	public static int GetCarPacksBought()
	{
		return PlayerPrefs.GetInt(KEY_CAR_PACKS_BOUGHT, 0);
	}

	public static void SetCarPacksBought(int count)
	{
		PlayerPrefs.SetInt(KEY_CAR_PACKS_BOUGHT, count);
	}

	public static bool GetStarterPackBoughtOrEnded()
	{
		return PlayerPrefs.GetInt(KEY_STARTER_PACK, 0) == 1;
	}

	public static void SetStarterPackBoughtOrEnded(bool value)
	{
		PlayerPrefs.SetInt(KEY_STARTER_PACK, value ? 1 : 0);
	}
}

/// <summary>
/// Turns distances and seconds into the texts the screens show.
/// </summary>
public static class Converter
{
	/// <summary>
	/// Kilometres with one decimal, e.g. 1500 m gives "1.5".
	/// </summary>
	public static string MetersToCurrentUnits(float meters)
	{
		// Always in kilometres, matching GetDistanceUnit.
		return (meters / 1000f).ToString("0.0", CultureInfo.InvariantCulture);
	}

	public static string GetDistanceUnit()
	{
		return "km";
	}

	/// <summary>
	/// 210 seconds give "03:30".
	/// </summary>
	public static string SecondsToMmSs(float seconds)
	{
		// The cast drops the fraction, and minutes are not capped, so 3725 seconds gives "62:05".
		int total = (int)seconds;
		return string.Format("{0:00}:{1:00}", total / 60, total % 60);
	}

	/// <summary>
	/// 3725 seconds give "01:02:05".
	/// </summary>
	public static string SecondsToHhMmSs(float seconds)
	{
		int total = (int)seconds;
		// Hours are not capped, so 90000 seconds gives "25:00:00".
		return string.Format("{0:00}:{1:00}:{2:00}", total / 3600, total / 60 % 60, total % 60);
	}
}

/// <summary>
/// Writes an achievement's progress towards its target.
/// </summary>
public interface IProgressFormatter
{
	/// <summary>
	/// AchievementsPanel appends the returned text after the localized achievement name.
	/// </summary>
	string Format(float progress, float target);
}
