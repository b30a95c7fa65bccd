/*
 * Survives scene loads and, in Awake, sets up AdManager. It enables image and video ads, then
 * turns image ads off when premiumFlag is 1. If AdManager is activated, it registers Chartboost,
 * AdColony and Unity ads, picks Chartboost for image ads and AdColony for video, and chains video
 * fallbacks from AdColony to Unity to Chartboost. It then initialises the providers and caches
 * three Chartboost video locations eight seconds later. While enabled, it logs ad-unavailable
 * events to EventTracker, and mutes sound and blocks image ads while a video is open.
 */
using System.Collections;

using UnityEngine;

using pririTo;

public class RegisterAdProviders : MonoBehaviour {

	private void Awake () {
		DontDestroyOnLoad(this);
		
		Debug.Log("RegisterAdProviders Awake");

		// aktiviert Ads
		AdManager.instance.ImageAdsActivated = true;
		AdManager.instance.VideoAdsActivated = true;

		// Applied after both flags are set, so premium status switches off image ads only; video
		// ads stay active.
		if(ValueManagerIO.instance.GetValue("premiumFlag") == 1) {
			AdManager.instance.ImageAdsActivated = false;
		}

		if(AdManager.instance.Activated) {

            DebugManager.Log(this, "AdManager.instance.Activated");

			// adprovider registrieren
			AdManager.instance.AddProvider("ChartboostManager", ChartboostManager.instance);
			AdManager.instance.AddProvider("AdColonyManager", AdColonyManager.instance);
			AdManager.instance.AddProvider("UnityAdManager", UnityAdManager.instance);
			
			// MainAdProvider festlegen
			AdManager.instance.SetMainAdProvider( ChartboostManager.instance );	// hier kann man einfach einen anderen Adprovider für die 3 große Bildanzeigen wählen
			AdManager.instance.SetMainVideoAdProvider( AdColonyManager.instance ); // das gleiche für Videoads, jedoch nur einen Adprovider, der Videoads anbietet benutzen!
						
			// Fallback: AdColony->unity;	unity->chartboost"
			AdColonyManager.instance.SetFallbackProvider( null, UnityAdManager.instance );
			UnityAdManager.instance.SetFallbackProvider( null, ChartboostManager.instance );
			
			// initialisiert alle Adprovider
            Debug.Log("AdManager.instance.InitProviders();");
			AdManager.instance.InitProviders();

			StartCoroutine(CacheChartBoostVideos());
		}
		
		
	}

    IEnumerator CacheChartBoostVideos()
    {
        yield return new WaitForSeconds(8f);

        ChartboostManager.instance.CacheVideoAd("gamemap");
        ChartboostManager.instance.CacheVideoAd("booster");
        ChartboostManager.instance.CacheVideoAd("scorescreen");
    }
	
	private void OnEnable () {
		// Each listener is removed again in OnDisable, so no handler stays registered once this
		// component is disabled or destroyed.
		Messenger.AddListener(EventName.AdManager.VideoAdNotAvailable, VideoAdNotAvailable);
		Messenger.AddListener(EventName.AdManager.AdNotAvailable, AdNotAvailable);
		Messenger.AddListener(EventName.AdManager.VideoAdOpened, VideoAdOpened);
		Messenger.AddListener(EventName.AdManager.VideoAdClosed, VideoAdClosed);
		
		
	}
	
	private void OnDisable () {
		Messenger.RemoveListener(EventName.AdManager.VideoAdNotAvailable, VideoAdNotAvailable);
		Messenger.RemoveListener(EventName.AdManager.AdNotAvailable, AdNotAvailable);
		Messenger.RemoveListener(EventName.AdManager.VideoAdOpened, VideoAdOpened);
		Messenger.RemoveListener(EventName.AdManager.VideoAdClosed, VideoAdClosed);
	}
	
	private void VideoAdNotAvailable () {
		EventTracker.LogEvent("VideoAdNotAvailable");
	}
	
	private void AdNotAvailable () {
		EventTracker.LogEvent("AdNotAvailable");
	}
	
	private void VideoAdOpened () {
		SoundVolumeManager.instance.muteOn();
		AdManager.instance.ImageAdsAllowed = false;

        DebugManager.Log(this, "VideoAdOpened: muteOn");
	}
	
	private void VideoAdClosed () {
        DebugManager.Log(this, "VideoAdClosed: muteOff");

		// Sound and image ads come back one second after the video closes rather than at once.
		StartCoroutine(MuteOff());
	}

	private IEnumerator MuteOff() {
		yield return new WaitForSeconds(1f);
		
		SoundVolumeManager.instance.muteOff();
		// Mirrors the block set in VideoAdOpened.
		AdManager.instance.ImageAdsAllowed = true;
	}
}
