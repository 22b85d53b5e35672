using System;
using UnityEngine;

/// <summary>
/// The achievements and how far the player is on each.
/// </summary>
public static class AchievementManager
{
	public enum AchievementCategory
	{
		GENERAL
	}

	public class Achievement
	{
		public string nameKey;
		public AchievementCategory category;
		public float target;
		public IProgressFormatter formatter;
		public Func<float> progress;
	}

	public static Achievement[] achievements =
	{
		new Achievement { nameKey = "achievement_drive", category = AchievementCategory.GENERAL, target = 100000, formatter = new DistanceFormatter(), progress = () => MySingleton<Manager>.Instance.stats.metersDrove },
		new Achievement { nameKey = "achievement_car_packs", category = AchievementCategory.GENERAL, target = 1, formatter = new ProgressFormatter(), progress = () => MySingleton<Manager>.Instance.stats.carPacksBought },
	};
}

/// <summary>
/// Lists the achievements of a category with their progress, a label each.
/// </summary>
public class AchievementsPanel : MonoBehaviour
{
	public Transform grid;

	public void Init(AchievementManager.AchievementCategory category)
	{
		foreach (Transform child in grid)
		{
			Destroy(child.gameObject);
		}
		foreach (AchievementManager.Achievement achievement in AchievementManager.achievements)
		{
			if (achievement.category == category)
			{
				GameObject item = new GameObject(achievement.nameKey);
				item.transform.parent = grid;
				item.AddComponent<UILabel>().text = Localization.Get(achievement.nameKey) + " " + achievement.formatter.Format(achievement.progress(), achievement.target);
			}
		}
	}
}

/// <summary>
/// Hands the game's events to the analytics service.
/// </summary>
public class AmplitudeController
{
	public void LogEvent(string eventType, System.Collections.Generic.Dictionary<string, object> data)
	{
		Amplitude.LogEvent(eventType, data);
	}
}
