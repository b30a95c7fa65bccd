/*
 * Serves video ads through Unity Ads and hands over to fallback providers when none is ready. Init
 * maps logical ad spaces to placement ids and InitProvider starts the SDK. ShowVideoAd shows a
 * placement whose result is turned into Messenger events carrying the reward key set earlier.
 * Image ads are not served here: CacheAd and ShowAd do nothing and HasAd returns false.
 */
using pririTo;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class UnityAdManager : Singleton<UnityAdManager>, IAdProvider
{
    private bool adsAvailable { get; set; }

    public string appId_ios;
    public string appId_android;

	public IdMapper.IdPair[] spaceIds;

    public bool testMode;

    private Dictionary<string, string> mappedSpaceIds;

    private IAdProvider fallbackImageAdProvider;
    private IAdProvider fallbackVideoAdProvider;

    private string rewardKey;

    void Awake()
    {
        Init();
    }

    public override void Init()
    {
        if (initialized) { return; }

        DontDestroyOnLoad(this);
        initialized = true;

        // Each ad space later passed to HasVideoAd or ShowVideoAd must appear in spaceIds, since
        // the dictionary indexer throws KeyNotFoundException for an unmapped one.
        mappedSpaceIds = IdMapper.MapIds(spaceIds);
    }

    /// <summary>
    /// The iOS app id is passed to Initialize on iOS; the Android app id on every other platform.
    /// </summary>
    public void InitProvider() {
        DebugManager.Log(this, "InitProvider");

        if (Advertisement.isSupported) {
            DebugManager.Log(this, "Advertisement.isSupported");

            Advertisement.allowPrecache = true; 
            Advertisement.debugLevel = Advertisement.DebugLevel.Debug;

            string appId = Application.platform == RuntimePlatform.IPhonePlayer ? appId_ios : appId_android;
            UnityEngine.Debug.Log("UnityAdManager Init !!!" + appId);
            Advertisement.Initialize(appId, testMode);
        }
    }

    public void SetFallbackProvider(IAdProvider imageAdProvider, IAdProvider videoAdProvider)
    {
        fallbackImageAdProvider = imageAdProvider;
        fallbackVideoAdProvider = videoAdProvider;
    }

    public void AddEvents() 
	{ 
        DebugManager.Log(this, "AddEvents");

	}

    public void RemoveEvents() { }

    /// <summary>
    /// The key is read when the ad result arrives, so it must be set before ShowVideoAd and left
    /// unchanged while the ad plays.
    /// </summary>
    public void SetRewardKey(string rewardKey)
    {
        this.rewardKey = rewardKey;
    }

    public void CacheAd(string adSpace) { }

    public void ShowAd(string adSpace) { }

    public bool HasAd(string adSpace)
    {
        return false;
    }

    public bool HasVideoAd(string adSpace)
    {
        if (Advertisement.isReady(mappedSpaceIds[adSpace])) { return true; }

        // Consulted only when the Unity placement is not ready.
        if (fallbackVideoAdProvider != null) { return fallbackVideoAdProvider.HasVideoAd(adSpace); }

        return false;
    }

    public void ShowVideoAd(string adSpace)
    {
        Debug.Log("ShowVideoAd !!!");

        DebugManager.Log(this, "ShowVideoAd");

        if (UnityEngine.Advertisements.Advertisement.isInitialized) {
            Debug.Log("isInitialized !!!");
        } else {
            Debug.Log("isInitialized NOT !!!");
        }

        if (UnityEngine.Advertisements.Advertisement.isSupported) {
            Debug.Log("isSupported !!!");
        } else {
            Debug.Log("isSupported NOT !!!");
        }

        if (Advertisement.isReady(mappedSpaceIds[adSpace])) {
            Debug.Log("Advertisement.isReady");
            DebugManager.Log(this, "Advertisement.isReady");

            ShowOptions options = new ShowOptions();
            // pause asks the SDK to pause the game during the ad, and ResultCallback runs when the
            // ad ends.
            options.pause = true;
            options.resultCallback = ResultCallback; 

            // VideoAdOpened is broadcast before Show, and only on this path; when the fallback
            // takes over, any open event is left to it.
            Messenger.Broadcast(EventName.AdManager.VideoAdOpened);

            Advertisement.Show(mappedSpaceIds[adSpace], options);
        } else {
            Debug.Log("Advertisement.isNotReady !!!");
            DebugManager.Log(this, "Advertisement.isNotReady");

            // Without a fallback, listeners get VideoAdNotAvailable and no opened or closed event.
            if (fallbackVideoAdProvider != null) { fallbackVideoAdProvider.ShowVideoAd(adSpace); }
            else { Messenger.Broadcast(EventName.AdManager.VideoAdNotAvailable); }
        }

        Debug.Log("ShowVideoAd END !!!");
        DebugManager.Log(this, "ShowVideoAd END");
    }

    void ResultCallback(ShowResult result) {
        DebugManager.Log(this, "ResultCallback");

        // Finished grants the reward, while Skipped and Failed both report failure with the same
        // key. VideoAdClosed follows in every case, after the reward event.
        switch(result) {
            case ShowResult.Finished: DebugManager.Log(this, "ResultCallback Finished");
                Messenger.Broadcast<string>(EventName.AdManager.GiveReward, rewardKey); break;
            case ShowResult.Skipped: DebugManager.Log(this, "ResultCallback Skipped");
                Messenger.Broadcast<string>(EventName.AdManager.GiveRewardFailed, rewardKey); break;
            case ShowResult.Failed: DebugManager.Log(this, "ResultCallback Failed");
                Messenger.Broadcast<string>(EventName.AdManager.GiveRewardFailed, rewardKey); break;
        }

        Messenger.Broadcast(EventName.AdManager.VideoAdClosed);
    }
}
