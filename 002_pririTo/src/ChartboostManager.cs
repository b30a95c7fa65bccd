using UnityEngine;
using ChartboostSDK;
using System;
using System.Collections.Generic;

/// <summary>
/// Interstitial and rewarded-video front for Chartboost that hands each request to a fallback
/// provider when Chartboost has nothing cached for that space.
/// </summary>
public class ChartboostManager : pririTo.Singleton<ChartboostManager>, IAdProvider 
{
	private IAdProvider fallbackImageAdProvider;
	private IAdProvider fallbackVideoAdProvider;
	
	private bool adsAvailable{get;set;}
	private string rewardKey;
	
	private int maxCacheReloadCount = 3;
	private List<string> cachedVideos = new List<string>();
	
	void Awake()
	{
		DontDestroyOnLoad(this);
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		// Runs only on resume, not when the app is being paused.
		if(!pauseStatus)
		{
			InitProvider();
		}
	}
	
	public void InitProvider ()
	{
		pririTo.DebugManager.Log(this, "InitProvider");
	}
	
	public void SetFallbackProvider(IAdProvider imageAdProvider, IAdProvider videoAdProvider)
	{
		this.fallbackImageAdProvider = imageAdProvider;
		this.fallbackVideoAdProvider = videoAdProvider;

	}
	
	
	/// <summary>
	/// Every handler added here must be removed in RemoveEvents, or the static Chartboost events
	/// keep calling this object and fire duplicate broadcasts after a second AddEvents.
	/// </summary>
	public void AddEvents()
	{
		pririTo.DebugManager.Log(this, "AddEvents");
			// Listen to all impression-related events
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		
		// Listen to all more-apps events
		Chartboost.didFailToLoadMoreApps += didFailToLoadMoreApps;
		Chartboost.didDismissMoreApps += didDismissMoreApps;
		Chartboost.didCloseMoreApps += didCloseMoreApps;
		Chartboost.didClickMoreApps += didClickMoreApps;
		Chartboost.didCacheMoreApps += didCacheMoreApps;
		Chartboost.shouldDisplayMoreApps += shouldDisplayMoreApps;
		Chartboost.didDisplayMoreApps += didDisplayMoreApps;
		Chartboost.didFailToRecordClick += didFailToRecordClick;
		
		// Listen to all video-related events
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo += didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
		
		// Listen to all in-play related events
		Chartboost.didCacheInPlay += didCacheInPlay;
		Chartboost.didFailToLoadInPlay += didFailToLoadInPlay;
		Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
		Chartboost.willDisplayVideo += willDisplayVideo;
	
	}

	
	
	public void RemoveEvents()
	{
		// Remove listening to all impression-related events
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial -= didDismissInterstitial;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		
		// Remove listening to all more-apps events
		Chartboost.didFailToLoadMoreApps -= didFailToLoadMoreApps;
		Chartboost.didDismissMoreApps -= didDismissMoreApps;
		Chartboost.didCloseMoreApps -= didCloseMoreApps;
		Chartboost.didClickMoreApps -= didClickMoreApps;
		Chartboost.didCacheMoreApps -= didCacheMoreApps;
		Chartboost.shouldDisplayMoreApps -= shouldDisplayMoreApps;
		Chartboost.didDisplayMoreApps -= didDisplayMoreApps;
		Chartboost.didFailToRecordClick -= didFailToRecordClick;
		
		// Remove listening to all video-related events
		Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
		
		// Remove listening to all in-play related event
		Chartboost.didCacheInPlay -= didCacheInPlay;
		Chartboost.didFailToLoadInPlay -= didFailToLoadInPlay;
		Chartboost.didPauseClickForConfirmation -= didPauseClickForConfirmation;
		Chartboost.willDisplayVideo -= willDisplayVideo;



	}
	
	/// <summary>
	/// Maps game ad-space names to Chartboost locations; any unknown name, including null, falls
	/// back to CBLocation.Default.
	/// </summary>
	private CBLocation MapLocation(string adSpace)
	{
		if(adSpace == "mainmenu")
		{
			return CBLocation.MainMenu;
		}
		else if(adSpace == "gamemap")
		{
			return CBLocation.HomeScreen;
		}
		else if(adSpace == "ingame")
		{
			return CBLocation.GameScreen;
		}
		else if(adSpace == "booster")
		{
			return CBLocation.ItemStore;
		}
		else if(adSpace == "scorescreen")
		{
			return CBLocation.LevelComplete;
		}
		else
		{
			return CBLocation.Default;	
		}
		
	}
	
	/// <summary>
	/// Inverse of the string overload; Default and every unlisted location map to an empty string.
	/// </summary>
	private string MapLocation(CBLocation location)
	{
		if(location == CBLocation.MainMenu)
		{
			return "mainmenu";
		}
		else if(location == CBLocation.HomeScreen)
		{
			return "gamemap";
		}
		else if(location == CBLocation.GameScreen)
		{
			return "ingame";
		}
		else if(location == CBLocation.ItemStore)
		{
			return "booster";
		}
		else if(location == CBLocation.LevelComplete)
		{
			return "scorescreen";
		}
		
		return string.Empty;
	}
	
	public void SetRewardKey(string rewardKey)
	{
		this.rewardKey = rewardKey;
	}
	
	public void CacheAd(string adSpace)
	{
		if (!Chartboost.hasInterstitial(this.MapLocation(adSpace)))
		{
			Chartboost.cacheInterstitial(this.MapLocation(adSpace));
		}
	}
	
	/// <summary>
	/// True if Chartboost or the fallback image provider has an ad, so ShowAd may still end up
	/// showing a fallback ad.
	/// </summary>
	public bool HasAd (string adSpace)
	{
		if (Chartboost.hasInterstitial(this.MapLocation(adSpace)))
		{
			return true;

		}	
		
		if(fallbackImageAdProvider != null)
		{
			return fallbackImageAdProvider.HasAd(adSpace);
		}
		
		return false;
	}
	
	/// <summary>
	/// Order matters: Chartboost first, then the fallback, and AdNotAvailable is broadcast only
	/// when there is no fallback provider.
	/// </summary>
	public void ShowAd (string adSpace)
	{
		pririTo.DebugManager.Log(this, "ShowAd");
		if (Chartboost.hasInterstitial(this.MapLocation(adSpace)))
		{
			pririTo.DebugManager.Log(this, "showInterstitial");
			Chartboost.showInterstitial(this.MapLocation(adSpace));
		}
		else	
		{
			pririTo.DebugManager.Log(this, "hasCachedInterstitial = false");
			if(fallbackImageAdProvider != null)
			{
				fallbackImageAdProvider.ShowAd(adSpace);
			}
			else
			{
				Messenger.Broadcast(pririTo.EventName.AdManager.AdNotAvailable);
			}
		}
		
	}
	
	
	
	/// <summary>
	/// Same order as ShowAd but with the video fallback and VideoAdNotAvailable.
	/// </summary>
	public void ShowVideoAd (string adSpace)
	{
		pririTo.DebugManager.Log(this, "ShowVideoAd");
		if (Chartboost.hasRewardedVideo(this.MapLocation(adSpace)))
		{
			pririTo.DebugManager.Log(this, "hasRewardedVideo");
			Chartboost.showRewardedVideo(this.MapLocation(adSpace));
		}
		else	
		{
			pririTo.DebugManager.Log(this, "hasRewardedVideo Not!");
			if(fallbackVideoAdProvider != null)
			{
				fallbackVideoAdProvider.ShowVideoAd(adSpace);
			}
			else
			{
				Messenger.Broadcast(pririTo.EventName.AdManager.VideoAdNotAvailable);
			}
		}
		
		// Requests the next video on every call, whichever path was taken above.
		CacheVideoAd(adSpace);
		
	}
	
	public void CacheVideoAd(string adSpace)
	{
		// Cache failures are swallowed so a failed preload never stops ShowVideoAd.
		try
		{
			Chartboost.cacheRewardedVideo(this.MapLocation(adSpace));
		}
		catch (Exception){}
		
	}
	
	/// <summary>
	/// Counts the fallback video provider as well, unlike HasVideoAdTest, which asks Chartboost
	/// only.
	/// </summary>
	public bool HasVideoAd (string adSpace)
	{
		if (Chartboost.hasRewardedVideo(this.MapLocation(adSpace)))
		{
			return true;
		}
		if(fallbackVideoAdProvider != null)
		{
			return fallbackVideoAdProvider.HasVideoAd(adSpace);
		}
		
		return false;
	}
	public bool HasVideoAdTest(string adSpace) 
	{
		if (Chartboost.hasRewardedVideo(this.MapLocation(adSpace)))
		{
			return true;
			
		}
		return false;
	}	
	
	// This is called when an impression fails to load.
	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) {
		Debug.Log(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
	}
	
	// This is called when an impression is dismissed;
	// Show a new impression here if you wish to immediately
	// show another interstitial for your user
	void didDismissInterstitial(CBLocation location) {
		Debug.Log("didDismissInterstitial: " + location);
		CacheAd(MapLocation(location));
	}
	
	// This is called when an impression is closed
	void didCloseInterstitial(CBLocation location) {
		Debug.Log("didCloseInterstitial: " + location);
		// Broadcasts the raw location text, while AdOpened below sends the game space name.
		Messenger.Broadcast(pririTo.EventName.AdManager.AdClosed, location.ToString());
	}
	
	// This is called when an impression is clicked
	void didClickInterstitial(CBLocation location) {
		Debug.Log("didClickInterstitial: " + location);
	}
	
	// This is called when an impression has successfully loaded;
	// that is, when hasInterstitial would return true for this location
	void didCacheInterstitial(CBLocation location) {
		Debug.Log("didCacheInterstitial: " + location);
	}
	
	// This is called when an impression is about to be shown;
	// Return false if you would like to interrupt the display of this impression.
	bool shouldDisplayInterstitial(CBLocation location) {
		Debug.Log("shouldDisplayInterstitial: " + location);
		return true;
	}
	
	void didDisplayInterstitial(CBLocation location) {
		Debug.Log("didDisplayInterstitial: " + location);
		// Locations without a game name are sent as an empty string; Segmentation listens for this
		// event.
		Messenger.Broadcast(pririTo.EventName.AdManager.AdOpened, this.MapLocation(location));
	}
	
	// more apps:
	
	
	// This is called when a more apps page fails to load
	void didFailToLoadMoreApps(CBLocation location, CBImpressionError error) {
		Debug.Log(string.Format("didFailToLoadMoreApps: {0} at location: {1}", error, location));
	}
	
	// This is called when the more apps page is dismissed.
	void didDismissMoreApps(CBLocation location) {
		Debug.Log(string.Format("didDismissMoreApps at location: {0}", location));
	}
	
	// This is called when a more apps page is closed
	void didCloseMoreApps(CBLocation location) {
		Debug.Log(string.Format("didCloseMoreApps at location: {0}", location));
	}
	
	// This is called when a more apps page is clicked
	void didClickMoreApps(CBLocation location) {
		Debug.Log(string.Format("didClickMoreApps at location: {0}", location));
	}
	
	// This is called when a more apps page has successfully loaded;
	// that is, when hasMoreApps would return true
	void didCacheMoreApps(CBLocation location) {
		Debug.Log(string.Format("didCacheMoreApps at location: {0}", location));
	}
	
	// This is called when an impression is about to be shown;
	// Return false if you would like to interrupt the display of this page
	bool shouldDisplayMoreApps(CBLocation location) {
		Debug.Log(string.Format("shouldDisplayMoreApps at location: {0}", location));
		return true;
	}
	
	// This is called when a more apps page is displayed
	void didDisplayMoreApps(CBLocation location) {
		Debug.Log("didDisplayMoreApps: " + location);
	}
	
	// This is called when an click error has not been recorded successfully
	void didFailToRecordClick(CBLocation location, CBClickError error) {
		Debug.Log(string.Format("didFailToRecordClick: {0} at location: {1}", error, location));
	}
	
	// Rewarded Video:
	// This is called when a rewarded video impression fails to load.
	void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error) {
		Debug.Log(string.Format("didFailToLoadRewardedVideo: {0} at location {1}", error, location));
	}
	
	// This is called when a rewarded video is dismissed;
	// Show a new impression here if you wish to immediately
	// show another rewarded video for your user
	void didDismissRewardedVideo(CBLocation location) {
		pririTo.DebugManager.Log(this ,"didDismissRewardedVideo: " + location.ToString());
	}
	
	// This is called when a rewarded video is closed
	void didCloseRewardedVideo(CBLocation location) {
		Messenger.Broadcast(pririTo.EventName.AdManager.VideoAdClosed);
		Debug.Log("didCloseRewardedVideo: " + location);
	}
	
	// This is called when a rewarded video is clicked
	void didClickRewardedVideo(CBLocation location) {
		Debug.Log("didClickRewardedVideo: " + location);
	}
	
	// This is called when a rewarded video has successfully loaded;
	// that is, when hasRewardedVideo would return true for this location
	void didCacheRewardedVideo(CBLocation location) {
		Debug.Log("didCacheRewardedVideo: " + location);
	}
	
	// This is called when a rewarded video is about to be shown;
	// Return false if you would like to interrupt the display of this rewarded video.
	bool shouldDisplayRewardedVideo(CBLocation location) {
		Debug.Log("shouldDisplayRewardedVideo: " + location);
		// VideoAdOpened fires here, before display, because there is no broadcast in
		// didDisplayRewardedVideo.
		Messenger.Broadcast(pririTo.EventName.AdManager.VideoAdOpened);
		return true;
	}
	
	// This is called when a rewarded video has been viewed
	// and the user should be rewarded;
	void didCompleteRewardedVideo(CBLocation location, int reward) {
		pririTo.DebugManager.Log(this ,"didCompleteRewardedVideo: " + location.ToString());
		// Sends the key last set through SetRewardKey; the reward amount from Chartboost is not
		// used.
		Messenger.Broadcast<string>(pririTo.EventName.AdManager.GiveReward, this.rewardKey);
	}
	
	// This is called when a rewarded video is displayed
	void didDisplayRewardedVideo(CBLocation location) {
		pririTo.DebugManager.Log(this ,"didDisplayRewardedVideo: " + location.ToString());
	}
	
	// In Play:
	// This is called when an in-play impression has successfully loaded
	void didCacheInPlay (CBLocation location) {
		Debug.Log("didCacheInPlay called: " + location);
	}
	
	// This callback is similar to didFailToLoadInterstitial above.
	// It's triggered when loadInPlay() fails.
	void didFailToLoadInPlay(CBLocation location, CBImpressionError error) {
		Debug.Log(string.Format("didFailToLoadInPlay: {0} at location: {1}", error, location));
	}
	
	// This is called when an in-play impression is invoked by the user
	void didPauseClickForConfirmation() {
		Debug.Log("didPauseClickForConfirmation called");
	}
	
	// This is called before displaying any impression, allowing you
	// to pause app activity such as the game engine that would compete
	// for resources in the main thread.
	void willDisplayVideo(CBLocation location) {
		Debug.Log("willDisplayVideo: " + location);
	}

}
