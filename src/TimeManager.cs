using System;
using UnityEngine;

public delegate void InternetTimeIsReady(DateTime time);

/// <summary>
/// The game's clock: internet time plus the local time zone, from the configured time servers.
/// </summary>
public class TimeManager
{
	public DateTime GetTimeFromInternetPlusLocalTimenZone()
	{
		return UnityEngine.Object.FindObjectOfType<InternetTimeUtility>().GetTimeFromInternetPlusLocalTimenZone();
	}

	public string[] GetTimeServers()
	{
		return UnityEngine.Object.FindObjectOfType<RemoteConfiguration>().timeServers;
	}
}

/// <summary>
/// The game's configuration; tells its listeners once it is loaded.
/// </summary>
public class RemoteConfiguration : MonoBehaviour
{
	public static event Action OnRemoteConfigurationLoad;

	public string[] timeServers;

	void Start()
	{
		if (OnRemoteConfigurationLoad != null)
		{
			OnRemoteConfigurationLoad();
		}
	}
}
