// Stand-in for the Chartboost SDK (namespace ChartboostSDK): no ad network is reached. A cache call loads an
// empty ad for the location and reports it through didCache...; a show call asks shouldDisplay..., then
// reports the ad displayed, closed and dismissed. Nobody watches, so a rewarded video never reports
// didCompleteRewardedVideo. A shown ad is used up until it is cached again.
using System;
using System.Collections.Generic;

#pragma warning disable 67
namespace ChartboostSDK
{
	public class CBLocation
	{
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }

		public static readonly CBLocation Default = new CBLocation("Default");
		public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
		public static readonly CBLocation MainMenu = new CBLocation("Main Menu");
		public static readonly CBLocation GameScreen = new CBLocation("Game Screen");
		public static readonly CBLocation ItemStore = new CBLocation("Item Store");
		public static readonly CBLocation LevelComplete = new CBLocation("Level Complete");
	}

	/// <summary>
	/// These error enums have no members here, unlike the Chartboost SDK's, which name its error
	/// kinds.
	/// </summary>
	public enum CBImpressionError { }
	public enum CBClickError { }

	public static class Chartboost
	{
		static readonly HashSet<string> cached = new HashSet<string>();

		/// <summary>
		/// Nothing in this stub raises the load-failure, click, more-apps, in-play or
		/// click-confirmation events, so every cache call succeeds. The SDK raises the failure
		/// events when no ad can load.
		/// </summary>
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadMoreApps, didFailToLoadRewardedVideo, didFailToLoadInPlay;
		public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial, didDisplayInterstitial;
		public static event Action<CBLocation> didDismissMoreApps, didCloseMoreApps, didClickMoreApps, didCacheMoreApps, didDisplayMoreApps;
		public static event Action<CBLocation> didDismissRewardedVideo, didCloseRewardedVideo, didClickRewardedVideo, didCacheRewardedVideo, didDisplayRewardedVideo;
		public static event Action<CBLocation> didCacheInPlay, willDisplayVideo;
		public static event Func<CBLocation, bool> shouldDisplayInterstitial, shouldDisplayMoreApps, shouldDisplayRewardedVideo;
		public static event Action<CBLocation, CBClickError> didFailToRecordClick;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action didPauseClickForConfirmation;

		static void Cache(string kind, CBLocation location, Action<CBLocation> didCache)
		{
			cached.Add(kind + location);
			if (didCache != null)
				didCache(location);
		}

		static void Show(string kind, CBLocation location, Func<CBLocation, bool> shouldDisplay, Action<CBLocation> didDisplay, Action<CBLocation> didClose, Action<CBLocation> didDismiss)
		{
			if (shouldDisplay != null && !shouldDisplay(location))
				return;
			cached.Remove(kind + location);
			if (didDisplay != null) didDisplay(location);
			if (didClose != null) didClose(location);
			if (didDismiss != null) didDismiss(location);
		}

		public static bool hasInterstitial(CBLocation location) { return cached.Contains("interstitial" + location); }
		public static void cacheInterstitial(CBLocation location) { Cache("interstitial", location, didCacheInterstitial); }
		public static void showInterstitial(CBLocation location) { Show("interstitial", location, shouldDisplayInterstitial, didDisplayInterstitial, didCloseInterstitial, didDismissInterstitial); }

		public static bool hasRewardedVideo(CBLocation location) { return cached.Contains("video" + location); }
		public static void cacheRewardedVideo(CBLocation location) { Cache("video", location, didCacheRewardedVideo); }

		public static void showRewardedVideo(CBLocation location)
		{
			if (willDisplayVideo != null)
				willDisplayVideo(location);
			Show("video", location, shouldDisplayRewardedVideo, didDisplayRewardedVideo, didCloseRewardedVideo, didDismissRewardedVideo);
		}
	}
}
