// Stand-in for the Chartboost ad SDK (ChartboostSDK): written for this project from its callers,
// not the SDK's code. No network and no real ads: an ad is "cached" per location when asked for,
// and showing one prints a line and raises the SDK's events in their order.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation MainMenu = new CBLocation("Main Menu");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public enum CBImpressionError { NoAdFound }
	public enum CBClickError { Internal }

	public static class Chartboost
	{
		public static event Action<bool> didInitialize;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadMoreApps, didFailToLoadRewardedVideo, didFailToLoadInPlay;
		public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial, didDisplayInterstitial;
		public static event Action<CBLocation> didDismissMoreApps, didCloseMoreApps, didClickMoreApps, didCacheMoreApps, didDisplayMoreApps;
		public static event Action<CBLocation> didDismissRewardedVideo, didCloseRewardedVideo, didClickRewardedVideo, didCacheRewardedVideo, didDisplayRewardedVideo;
		public static event Action<CBLocation> didCacheInPlay, willDisplayVideo;
		public static event Action<CBLocation, CBClickError> didFailToRecordClick;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action didPauseClickForConfirmation;

		static HashSet<CBLocation> interstitials = new HashSet<CBLocation>(), videos = new HashSet<CBLocation>();
		static bool autoCache;

		public static void setAutoCacheAds(bool autoCacheAds) { autoCache = autoCacheAds; }

		public static void cacheInterstitial(CBLocation location)
		{
			interstitials.Add(location);
			didCacheInterstitial?.Invoke(location);
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			videos.Add(location);
			didCacheRewardedVideo?.Invoke(location);
		}

		public static bool hasInterstitial(CBLocation location) { return interstitials.Contains(location); }
		public static bool hasRewardedVideo(CBLocation location) { return videos.Contains(location); }

		public static void showInterstitial(CBLocation location)
		{
			// Showing is synchronous in this stub: the cached ad is used up and display, dismiss
			// and close all fire at once, where the SDK raises them later as the user views and
			// closes the ad.
			if (!interstitials.Remove(location)) { didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound); return; }
			Console.WriteLine("[ad] interstitial at " + location);
			didDisplayInterstitial?.Invoke(location);
			didDismissInterstitial?.Invoke(location);
			didCloseInterstitial?.Invoke(location);
			if (autoCache) cacheInterstitial(location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			if (!videos.Remove(location)) { didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound); return; }
			Console.WriteLine("[ad] rewarded video at " + location);
			willDisplayVideo?.Invoke(location);
			didDisplayRewardedVideo?.Invoke(location);
			// The reward is fixed at 1 here; the SDK passes the reward set for the location.
			didCompleteRewardedVideo?.Invoke(location, 1);
			didDismissRewardedVideo?.Invoke(location);
			didCloseRewardedVideo?.Invoke(location);
			if (autoCache) cacheRewardedVideo(location);
		}
	}
}
