// Stand-in for the ad networks: the interstitial/video ad manager and the rewarded-video SDK.
// Nothing is shown; each ad is printed. SdkNextFrame (shared with the Facebook stand-in) delivers
// the SDKs' later answers on the next frame.
using System;
using System.Collections;
using UnityEngine;

public enum MyAdsTypes { interstitial, Video }

/// Shows interstitial and video ads by placement.
public class MyAdsManager
{
	static MyAdsManager instance;

	public static MyAdsManager Instance => instance ?? (instance = new MyAdsManager());

	public void ShowAd(MyAdsTypes type, string placement)
	{
		Console.WriteLine("Ads: showing " + type + " at " + placement);
	}
}

/// The rewarded-video SDK: a video is available or not (a setting); a shown one is watched to the end.
public static class RewardedVideoAds
{
	public static bool available = true;
	public static event Action<bool> OnAvailabilityChanged;
	public static event Action<bool> OnVideoFinished;

	public static bool IsAvailable()
	{
		return available;
	}

	/// Reports the video finished (watched) and, on the next frame, the availability again.
	public static void Show(string placement)
	{
		Console.WriteLine("Ads: rewarded video at " + placement + (available ? ", watched to the end" : ", none available"));
		if (!available)
			return;
		OnVideoFinished?.Invoke(true);
		SdkNextFrame.Run(() => OnAvailabilityChanged?.Invoke(available));
	}

	public static void SetAvailable(bool value)
	{
		available = value;
		OnAvailabilityChanged?.Invoke(value);
	}
}

/// Lets the host switch video availability with its set command.
public class RewardedVideoAdsSetting : MonoBehaviour
{
	public bool available
	{
		get => RewardedVideoAds.available;
		set => RewardedVideoAds.SetAvailable(value);
	}
}

/// Hidden object kept across loads that runs the SDKs' answers one frame later.
class SdkNextFrame : MonoBehaviour
{
	static SdkNextFrame runner;

	public static void Run(Action action)
	{
		if (runner == null)
		{
			GameObject go = new GameObject("SdkNextFrame");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<SdkNextFrame>();
		}
		runner.StartCoroutine(Later(action));
	}

	static IEnumerator Later(Action action)
	{
		yield return null;
		action();
	}
}
