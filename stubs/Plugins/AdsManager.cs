// Stand-in for the ad networks manager: logs ads, plays a pretend reward video.
using UnityEngine;

public static class AdsManager
{
	public static bool videoReady = true;
	public static string rewardKey = "";

	public static void ShowFullScreenAd(bool show) { Debug.Log("AdsManager: full-screen ad"); }

	public static bool VideoIncentiveAvailable() { return videoReady; }

	public static void ShowVideoAdIncentive(System.Action<string> onFinished)
	{
		Debug.Log("AdsManager: playing reward video");
		if(onFinished != null) onFinished(rewardKey);
	}
}
