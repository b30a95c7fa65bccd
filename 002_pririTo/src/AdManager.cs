/*
 * Routes the game's ad requests to a registry of named IAdProvider objects, gated by activation
 * flags. Providers are registered with AddProvider, then InitProviders initializes each one and
 * subscribes its events, and OnEnable/OnDisable keep those subscriptions in step with eventsAdded.
 * Configuration is XML, either the bundled defaultData (LoadOfflineData) or a download
 * (LoadOnlineData, then OnResponseReceived); ParseData uses it to wire fallbacks and choose the
 * main image and video providers by id. Calls without a provider name go to those main providers,
 * while the named overloads target one registered provider, so providers must be added before data
 * is parsed or their ids are rejected.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class AdManager : pririTo.Singleton<AdManager>
{
	public TextAsset defaultData;
	public OsString onlineDataPathFromOsString;
	/// <summary>
	/// URL handed to http.Get; Awake replaces it when onlineDataPathFromOsString is assigned.
	/// </summary>
	public string onlineDataPath;
	
	/// <summary>
	/// True once AddEvents has run since the last OnDisable, so OnEnable does not subscribe twice
	/// and OnDisable only unsubscribes what was subscribed.
	/// </summary>
	private bool eventsAdded = false;
	
	//AdProviders
	private Dictionary<string, IAdProvider> adProviders = new Dictionary<string, IAdProvider>();
	
	/// <summary>
	/// Target of the unnamed image-ad calls; stays null until SetMainAdProvider or ParseData
	/// assigns it, which is why each of those calls checks for null.
	/// </summary>
	private IAdProvider mainAdProvider;
	public IAdProvider MainAdProvider{ 
		get{
			return mainAdProvider; 
		} 
	}
	
	private IAdProvider mainVideoAdProvider;
	public IAdProvider MainVideoAdProvider{ 
		get{
			return mainVideoAdProvider; 
		} 
	}
	
	private Http http = new Http();
	private AdInfo adInfo;
	
	//Active State
	[SerializeField]
	private bool activated = false;
	/// <summary>
	/// Master switch checked by every cache, has and show method; reward keys and fallbacks can
	/// still be set while it is false.
	/// </summary>
	public bool Activated{
		get{ 
			return activated; 
		}
		set{
			activated = value;
		}
	}
	
	public bool ImageAdsActivated{ get; set; }
	public bool VideoAdsActivated{ get; set; }
	
	/// <summary>
	/// Both start true in Awake. HasAd and ShowVideoAd do not consult these flags, so they gate
	/// only the other unnamed calls.
	/// </summary>
	public bool ImageAdsAllowed{ get; set; }
	public bool VideoAdsAllowed{ get; set; }
	
	void Awake()
	{
		DontDestroyOnLoad(this);
		ImageAdsAllowed = true;
		VideoAdsAllowed = true;
		
		// Subscribed in Awake so any later LoadOnlineData result reaches ParseData.
		http.OnResponseReceived += OnResponseReceived;
		http.OnErrorReceived += OnErrorReceived;
		
		if(onlineDataPathFromOsString != null){
			onlineDataPath = onlineDataPathFromOsString.GetString();
		}
	}
	
	void OnResponseReceived(string result)
	{
		Debug.Log("OnResponseReceived");
		pririTo.DebugManager.Log(this, result);
		
		// Only text containing an XML declaration is parsed; anything else is logged and the
		// current configuration stays as it was.
		if(result.Contains("<?xml")){
			ParseData(result);
		}else{
			Debug.Log( "Problema!" );
		}
	}
	
	void OnErrorReceived(string error)
	{
		Debug.Log("OnErrorReceived");
		pririTo.DebugManager.Log(this, error);
	}
	
	public void SetMainAdProvider(IAdProvider adProvider)
	{
		mainAdProvider = adProvider;
	}
	
	public void SetMainVideoAdProvider(IAdProvider adProvider)
	{
		mainVideoAdProvider = adProvider;
	}
	
	public void InitProviders()
	{
		// Returns before AddEvents, so eventsAdded is left unchanged when nothing is registered.
		if(adProviders.Count == 0){
			pririTo.DebugManager.LogWarning(this, "AdProviders List is empty. No AdProviders were initialized!");
			return;
		}

		foreach(IAdProvider adProvider in adProviders.Values){
			adProvider.InitProvider();
		}
		
		AddEvents();
	}
	
	void OnEnable()
	{
		if(!eventsAdded){
			AddEvents();
		}
	}
	
	void OnDisable()
	{
		if(eventsAdded){
			foreach(IAdProvider adProvider in adProviders.Values){
				adProvider.RemoveEvents();
			}
		}
		eventsAdded = false;
	}
	
	void AddEvents()
	{
		// Set before the loop, so it becomes true even when no providers are registered yet.
		eventsAdded = true;
		
		foreach(IAdProvider adProvider in adProviders.Values){
			adProvider.AddEvents();
		}
	}
	
	#region AdProviders
	
	public void AddProvider(string adProviderName, IAdProvider adProvider)
	{
		// Dictionary.Add throws on a duplicate name; this name is the id the XML entries and named
		// overloads look up.
		adProviders.Add(adProviderName, adProvider);
	}
	
	public void SetFallbackAdProvider(string adProviderName, IAdProvider imageAdProvider, IAdProvider videoAdProvider)
	{
		if(adProviders.ContainsKey(adProviderName)){
			adProviders[adProviderName].SetFallbackProvider(imageAdProvider, videoAdProvider);
		}
	}
	
	public void SetRewardKey(string rewardKey)
	{
		pririTo.DebugManager.Log(this, "SetRewardKey: " + rewardKey);
		// Goes to every registered provider regardless of the activation flags.
		foreach(IAdProvider adProvider in adProviders.Values){
			adProvider.SetRewardKey(rewardKey);
		}
	}
	
	public void CacheAd(string adSpace)
	{
		if(activated && ImageAdsActivated && ImageAdsAllowed){
			// Caches on every provider, not only the main one, so fallback providers get the
			// request too.
			foreach(IAdProvider adProvider in adProviders.Values){
				adProvider.CacheAd(adSpace);
			}
		}
	}
	
	public bool HasAd(string adSpace)
	{
		if(activated && ImageAdsActivated && mainAdProvider != null && mainAdProvider.HasAd(adSpace)){
			return true;
		}
		return false;
	}

	public void ShowAd(string adSpace)
	{
		pririTo.DebugManager.Log(this, "ShowAd " + adSpace);
		pririTo.DebugManager.Log(this, "activated " + activated);
		pririTo.DebugManager.Log(this, "ImageAdsActivated " + ImageAdsActivated);
		pririTo.DebugManager.Log(this, "mainAdProvider: " + mainAdProvider);
		if(activated && ImageAdsActivated && ImageAdsAllowed && mainAdProvider != null){
			pririTo.DebugManager.Log(this, "mainAdProvider.ShowAd" + adSpace);
			mainAdProvider.ShowAd(adSpace);
			// Broadcast after dispatching; whether an ad actually appears is up to the provider.
			Messenger.Broadcast<string>(pririTo.EventName.AdManager.ShowAdCalled, adSpace);
		}
	}
	
	public void ShowVideoAd(string adSpace)
	{
		if(activated && VideoAdsActivated){
			pririTo.DebugManager.Log(this, "ShowVideoAd");
			if(mainVideoAdProvider != null){
				mainVideoAdProvider.ShowVideoAd(adSpace);
			}
		}
	}
	
	public bool	HasVideoAd(string adSpace)
	{
		if(activated && VideoAdsActivated && VideoAdsAllowed && mainVideoAdProvider != null){
			return mainVideoAdProvider.HasVideoAd(adSpace);
		}else{
			return false;
		}
	}
	
	public void ShowOfferWall()
	{
		// Needs the main image provider to also implement IAdOfferWallProvider; otherwise nothing
		// happens.
		if(activated && mainAdProvider != null && mainAdProvider is IAdOfferWallProvider){
			IAdOfferWallProvider offerWall = mainAdProvider as IAdOfferWallProvider;
			offerWall.ShowOfferWall();
		}
	}
	
	public void SetRewardKey(string providerName, string rewardKey)
	{
		if(adProviders.ContainsKey(providerName)){
			adProviders[providerName].SetRewardKey(rewardKey);
		}
	}
	
	public void CacheAd(string providerName, string adSpace)
	{
		// Named overloads skip the image and video flags and require only activated and a
		// registered name.
		if(activated && adProviders.ContainsKey(providerName)){
			adProviders[providerName].CacheAd(adSpace);
		}
	}

	public void ShowAd(string providerName, string adSpace)
	{
		if(activated && adProviders.ContainsKey(providerName)){
			adProviders[providerName].ShowAd(adSpace);
		}
	}
	
	public void ShowVideoAd(string providerName, string adSpace)
	{
		if(activated && adProviders.ContainsKey(providerName)){
			adProviders[providerName].ShowVideoAd(adSpace);
		}
	}
	
	public void ShowOfferWall(string providerName)
	{
		if(activated && adProviders.ContainsKey(providerName) && adProviders[providerName] is IAdOfferWallProvider){
			IAdOfferWallProvider offerWall = adProviders[providerName] as IAdOfferWallProvider;
			offerWall.ShowOfferWall();
		}
	}
	
	#endregion
	
	#region Data
	public void LoadOfflineData()
	{
		pririTo.DebugManager.Log(this, "LoadOfflineData");
		ParseData(defaultData.text);
	}
	
	/// <summary>
	/// Asynchronous; the result arrives through OnResponseReceived, and an error is only logged.
	/// </summary>
	public void LoadOnlineData()
	{
		pririTo.DebugManager.Log(this, "LoadOnlineData");
		
		http.Get(onlineDataPath);
	}
	
	void ParseData(string xmlText)
	{
		Debug.Log("ParseData!");
		
		pririTo.DebugManager.Log(this, "ParseData: " + xmlText);
		
        try
        {
			pririTo.DebugManager.Log(this, "TRY");
            ParseAdInfoXml parser = new ParseAdInfoXml();
            adInfo = parser.parseAdInfo(xmlText);
			
			pririTo.DebugManager.Log(this, "parser end");
			
			foreach(AdInfoEntry entry in adInfo.entrys)
			{
				//Fallback values
				pririTo.DebugManager.Log( this, "id: " + entry.id );
				pririTo.DebugManager.Log( this, "active: " + entry.active );
				pririTo.DebugManager.Log( this, "imageAdFallback: " + entry.imageAdFallback );
				pririTo.DebugManager.Log( this, "videoAdFallback: " + entry.videoAdFallback );
				
				// An entry is applied only if its id and both fallbacks are registered names or
				// the literal "null"; otherwise an error is logged and the entry skipped. Example:
				// id "a", imageAdFallback "null", videoAdFallback "b", with a and b registered,
				// gives a.SetFallbackProvider(null, b).
				if(adProviders.ContainsKey(entry.id) || entry.id == "null"){
					if(adProviders.ContainsKey(entry.imageAdFallback) || entry.imageAdFallback == "null"){
						if(adProviders.ContainsKey(entry.videoAdFallback) || entry.videoAdFallback == "null"){

							IAdProvider imageAdProviderFallback = null;
							IAdProvider videoAdProviderFallback = null;
							if(entry.imageAdFallback != "null"  && adProviders.ContainsKey(entry.imageAdFallback)){
								imageAdProviderFallback = adProviders[entry.imageAdFallback];
							}
							if(entry.videoAdFallback != "null" && adProviders.ContainsKey(entry.videoAdFallback)){
								videoAdProviderFallback = adProviders[entry.videoAdFallback];
							}	
							
							// An entry with id "null" passes validation but changes nothing.
							if(entry.id != "null"){
								adProviders[entry.id].SetFallbackProvider(imageAdProviderFallback, videoAdProviderFallback);
							}
						}else{
							pririTo.DebugManager.LogError(this, entry.videoAdFallback + " is not a valid AdProvider Id");
						}
					}else{
						pririTo.DebugManager.LogError(this, entry.imageAdFallback + " is not a valid AdProvider Id");
					}
				}else{
					pririTo.DebugManager.LogError(this, entry.id + " is not a valid AdProvider Id");
				}
			}
			
			// An unknown main id keeps the previously set main provider.
			if(adProviders.ContainsKey(adInfo.mainImageAdProvider)){
				mainAdProvider = adProviders[adInfo.mainImageAdProvider];
			}else{
				pririTo.DebugManager.LogError(this, adInfo.mainImageAdProvider + " is not a valid AdProvider Id");
			}
			
			if(adProviders.ContainsKey(adInfo.mainVideoAdProvider)){
				mainVideoAdProvider = adProviders[adInfo.mainVideoAdProvider];
			}else{
				pririTo.DebugManager.LogError(this, adInfo.mainVideoAdProvider + " is not a valid AdProvider Id");
			}
			
			pririTo.DebugManager.Log(this, adInfo.mainImageAdProvider);
			pririTo.DebugManager.Log(this, adInfo.mainVideoAdProvider);
        }
        catch (Exception err)
        {
			// Changes applied before the exception are kept.
			pririTo.DebugManager.Log(this, "ParseData: " + err.Message);
			pririTo.DebugManager.LogError(this, "ParseData: " + err.Message);
        }

		pririTo.DebugManager.Log(this, "ParseData End");
	}
	
	#endregion
}
