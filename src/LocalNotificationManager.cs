using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

/// <summary>
/// Schedules a reward reminder a week ahead for players whose stored flag is 1.
/// </summary>
public class LocalNotificationManager : MonoBehaviour 
{
	/// <summary>
	/// Each value doubles as the native notification ID through GetIDByEnum.
	/// </summary>
	public enum LocalNotificationType // Ids de notificaciones. No se deben repetir
	{
		None = 0,
		RewardReady = 1
	}

	private const string KEY_LOCAL_NOTIFICATION_FLAG = "local_notification_active";
	private const string KEY_LOCAL_NOTIFICATION_DAYS_FLAG = "local_notification_days_active";

	#region Shared Preferences Get/Set

	/// <summary>
	/// Persisted opt-in: -1 means undecided, 1 means on and 0 means off. The decision is made once
	/// and kept across launches.
	/// </summary>
	private int flag
	{ get { return ObscuredPrefs.GetInt( KEY_LOCAL_NOTIFICATION_FLAG, -1 ); } set { ObscuredPrefs.SetInt( KEY_LOCAL_NOTIFICATION_FLAG, value ); } }
	/// <summary>
	/// Day of the year stored at the last quit; -1 before the first quit.
	/// </summary>
	private int lastDay
	{ get { return ObscuredPrefs.GetInt( KEY_LOCAL_NOTIFICATION_DAYS_FLAG, -1 ); } set { ObscuredPrefs.SetInt( KEY_LOCAL_NOTIFICATION_DAYS_FLAG, value ); } }

	#endregion

	void Awake()
	{
		bool needToDecide = flag == -1;

		if(needToDecide)
		{
			// Debug builds always opt in, so the reminder can be tested.
			if(Debug.isDebugBuild)
			{
				flag = 1;
			} else
			{
				DecideIfNotificationsAreActive();
			}
		}
	}

	void Start()
	{
		// Opted-out players disable this component, so nothing is ever scheduled or cleared for
		// them.
		if(flag == 0)
		{
			if(HasPassedAWeek())
			{
				// Nothing here
			}

			enabled = false;
			return;
		}

		if(NativeToolkit.WasLaunchedFromNotification() == true)
		{
			// Hay algo que hacer con las notificaciones? de momento nada, venimos con otra.
		} else
		{
			if(HasPassedAWeek()) // Entramos por otro motivo y ha pasado mucho tiempo, las notificaciones pueden estar obsoletas
			{
			}
		}

		// En principio el juego se vuelve a lanzar tan pronto como hay recompensa disponible, para evitar notificaciones muy seguidas
		// se cancela la notificación anterior. Sin embargo, siempre se crea sin importar la noficación previa, debido a que si una notificación es configurada igual, solo se actualiza la que ya esta creada
		ClearNotification( LocalNotificationType.RewardReady );
		CreateLocalNotification( LocalNotificationType.RewardReady );
	}

	void DecideIfNotificationsAreActive()
	{
		// 50% chance; the result is persisted through flag, so each player is assigned only once.
		bool decision = UnityEngine.Random.Range( 0f, 1f ) < 0.5f;

		if(decision == true)
		{
			flag = 1;
		} else
		{
			flag = 0;
		}
	}

	public void CreateLocalNotification( LocalNotificationType type )
	{
		switch(type)
		{
			case LocalNotificationType.None:
				{
					// Nothing here
					break;
				}

			case LocalNotificationType.RewardReady:
				{
					CreateRewardReadyNotification();
					break;
				}
		}
	}

	void CreateRewardReadyNotification()
	{
		if(Debug.isDebugBuild)
		{
			// Debug builds use a delay of 1. 10080 is 7 × 24 × 60, which is a week when the delay
			// is in minutes.
			NativeToolkit.ScheduleLocalNotification( Localization.Get( "localnotification_rewardready_title" ), string.Empty, GetIDByEnum( LocalNotificationType.RewardReady ), 1, "default_sound", false, "small_logo", "large_logo" );
		} else
		{
			// Envío primera notificación más adelante, el tiempo al parecer es por el tiempo de la hora del sistema
			NativeToolkit.ScheduleLocalNotification( Localization.Get( "localnotification_rewardready_title" ), string.Empty, GetIDByEnum( LocalNotificationType.RewardReady ), 10080, "default_sound", false, "small_logo", "large_logo" );
		}
	}

	void ClearNotification( int id )
	{
		NativeToolkit.ClearLocalNotification( id );
	}

	void ClearNotification( LocalNotificationType type )
	{
		NativeToolkit.ClearLocalNotification( GetIDByEnum( type ) );
	}

	void ClearAllNotifications()
	{
		NativeToolkit.ClearAllLocalNotifications();
	}

	/// <summary>
	/// The enum value is the ID; None maps to 0.
	/// </summary>
	int GetIDByEnum( LocalNotificationType type )
	{
		return (int) type;
	}

	/// <summary>
	/// Compares only the day of the year. For example, lastDay 100 on day 107 gives true. It
	/// returns false while lastDay is unset.
	/// </summary>
	bool HasPassedAWeek()
	{
		bool result = false;

		if(lastDay != -1)
		{
			if(lastDay <= DateTime.Now.DayOfYear - 7)
			{
				result = true;
			}
		}

		return result;
	}

	void OnApplicationQuit()
	{
		// Written only on quit, so later sessions compare against the previous session's quit day.
		lastDay = DateTime.Now.DayOfYear;
	}
}
