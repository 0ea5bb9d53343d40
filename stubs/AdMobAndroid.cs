// Stand-in for the Android banner and interstitial ad plugin that the scripts call as AdMobAndroid,
// with its AdMobAndroidAd and AdMobAdPlacement. No ad network exists here: the banner is only
// created, hidden and destroyed on request (kept and told to the host), an interstitial request
// fails through interstitialFailedToReceiveAdEvent, next frame, and none is ever ready to show.
using System;
using UnityEngine;

public enum AdMobAndroidAd
{
	phone_320x50,
	tablet_728x90
}

public enum AdMobAdPlacement
{
	BottomCenter
}

public class AdMobAndroid
{
#pragma warning disable 0067 // the success event is never raised: no ad is ever received here
	public static event Action interstitialReceivedAdEvent;
	public static event Action interstitialFailedToReceiveAdEvent;
#pragma warning restore 0067

	private static bool bannerCreated = false;
	private static bool bannerHidden = false;

	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		bannerCreated = true;
		bannerHidden = false;
		EngineHost.Report("ad: banner " + type + " created at " + placement);
	}

	public static void hideBanner(bool hide)
	{
		if (!bannerCreated)
		{
			EngineHost.Report("ad: no banner to " + (hide ? "hide" : "show"));
			return;
		}
		bannerHidden = hide;
		EngineHost.Report("ad: banner " + (bannerHidden ? "hidden" : "shown"));
	}

	public static void destroyBanner()
	{
		bannerCreated = false;
		bannerHidden = false;
		EngineHost.Report("ad: banner destroyed");
	}

	public static void requestInterstital(string adUnitId)
	{
		EngineHost.Post(delegate
		{
			if (interstitialFailedToReceiveAdEvent != null)
				interstitialFailedToReceiveAdEvent();
		});
	}

	public static bool isInterstitalReady()
	{
		return false;
	}

	public static void displayInterstital()
	{
		EngineHost.Report("ad: interstitial: none received, nothing shown");
	}
}
