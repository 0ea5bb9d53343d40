// Stand-in for the Android ad plugin that the scripts call as AppLift.AppBrain (an interstitial
// shown when the player quits). No ad network exists here: the show request is only told to the
// host.
using UnityEngine;

namespace AppLift
{
	public static class AppBrain
	{
		private static Ads ads = new Ads();

		public static Ads GetAds()
		{
			return ads;
		}
	}

	public class Ads
	{
		public void ShowInterstitial(bool option)
		{
			EngineHost.Report("ad: quit interstitial: none loaded, nothing shown");
		}
	}
}
