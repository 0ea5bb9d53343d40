// Stand-in for the Android ad-network plugin that the scripts call as ChartboostAndroid
// (interstitials, the more-apps page and rewarded videos, each at a named location). No ad network
// exists here: every cache request fails through its failure event, next frame, nothing is ever
// cached, and a show request is only told to the host.
using System;
using UnityEngine;

public class ChartboostAndroid
{
#pragma warning disable 0067 // the success events are never raised: nothing is ever cached here
	public static event Action<string> didCacheInterstitialEvent;
	public static event Action<string> didFailToCacheInterstitialEvent;
	public static event Action<string> didCacheMoreAppsEvent;
	public static event Action<string> didFailToCacheMoreAppsEvent;
	public static event Action<int> didCompleteRewardedVideoEvent;
	public static event Action<string> didFailToLoadRewardedVideoEvent;
#pragma warning restore 0067

	// Nothing is ever shown here, so how it would be shown changes nothing.
	public static void setImpressionsUseActivities(bool useActivities)
	{
	}

	public static void cacheInterstitial(string location)
	{
		EngineHost.Post(delegate
		{
			if (didFailToCacheInterstitialEvent != null)
				didFailToCacheInterstitialEvent(location);
		});
	}

	public static bool hasCachedInterstitial(string location)
	{
		return false;
	}

	public static void showInterstitial(string location)
	{
		EngineHost.Report("ad: interstitial at " + location + ": none cached, nothing shown");
	}

	public static void cacheMoreApps(string location)
	{
		EngineHost.Post(delegate
		{
			if (didFailToCacheMoreAppsEvent != null)
				didFailToCacheMoreAppsEvent(location);
		});
	}

	public static bool hasCachedMoreApps(string location)
	{
		return false;
	}

	public static void showMoreApps(string location)
	{
		EngineHost.Report("ad: more apps at " + location + ": none cached, nothing shown");
	}

	public static void cacheRewardedVideo(string location)
	{
		EngineHost.Post(delegate
		{
			if (didFailToLoadRewardedVideoEvent != null)
				didFailToLoadRewardedVideoEvent(location);
		});
	}

	public static bool hasCachedRewardedVideo(string location)
	{
		return false;
	}

	public static void showRewardedVideo(string location)
	{
		EngineHost.Report("ad: rewarded video at " + location + ": none cached, nothing shown");
	}
}
