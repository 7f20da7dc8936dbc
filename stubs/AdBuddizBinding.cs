// Stand-in for the AdBuddiz ad SDK: it shows no ad; it logs each call.
using UnityEngine;

public static class AdBuddizBinding
{
	public static void SetAndroidPublisherKey(string key)
	{
		Debug.Log("AdBuddiz: Android publisher key " + key);
	}

	public static void SetIOSPublisherKey(string key)
	{
		Debug.Log("AdBuddiz: iOS publisher key " + key);
	}

	public static void CacheAds()
	{
		Debug.Log("AdBuddiz: cache ads");
	}

	public static void ShowAd()
	{
		Debug.Log("AdBuddiz: show ad (none is shown)");
	}

	public static class RewardedVideo
	{
		public static void Fetch()
		{
			Debug.Log("AdBuddiz: fetch rewarded video");
		}
	}
}
