using UnityEngine;
using System.Collections.Generic;

public class AdColonyManager : pririTo.Singleton<AdColonyManager>, IAdProvider
{
	private IAdProvider fallbackImageAdProvider;
	private IAdProvider fallbackVideoAdProvider;
	
	private string rewardKey;
	public string appId_ios;
	public string appId_android;
	public string[] zoneIds_ios;
	public string[] zoneIds_android;
	
	[SerializeField]
	public IdMapper.IdPair[] spaceIds;
	private Dictionary<string, string> mappedSpaceIds;
	
	private bool adsAvailable{ get; set; }
	
	void Awake()
	{
		Init();
	}
	
	public override void Init()
	{
		if(initialized){
			return;
		}
		initialized = true;
		
		DontDestroyOnLoad(this);
		
		mappedSpaceIds = IdMapper.MapIds(spaceIds);
	}
	
	#region IAdProvider implementation
	
	public void InitProvider()
	{
		pririTo.DebugManager.Log(this, "InitProvider");
		
#if UNITY_IPHONE
		AdColony.Configure("v:" + pririTo.Singleton<Preferences>.instance.appVersion + ",store:google" , appId_ios, zoneIds_ios);
#else
		AdColony.Configure("v:" + pririTo.Singleton<Preferences>.instance.appVersion + ",store:google" , appId_android, zoneIds_android);
#endif
	}
	
	public void SetFallbackProvider(IAdProvider imageAdProvider, IAdProvider videoAdProvider)
	{
		fallbackImageAdProvider = imageAdProvider;
		fallbackVideoAdProvider = videoAdProvider;
	}
	
	public void AddEvents()
	{
		pririTo.DebugManager.Log(this, "AddEvents");
		
		AdColony.OnVideoStarted += OnVideoStarted;
        AdColony.OnVideoFinished += OnVideoFinished;
        AdColony.OnV4VCResult += OnV4VCResult;
        AdColony.OnAdAvailabilityChange += OnAdAvailabilityChange;
	}
	
	public void RemoveEvents()
	{
		AdColony.OnVideoStarted -= OnVideoStarted;
        AdColony.OnVideoFinished -= OnVideoFinished;
        AdColony.OnV4VCResult -= OnV4VCResult;
        AdColony.OnAdAvailabilityChange -= OnAdAvailabilityChange;
	}
	
	public void SetRewardKey(string rewardKey)
	{
		this.rewardKey = rewardKey;
	}
	
	public void CacheAd(string adSpace)
    {
	}
	
	public void ShowAd(string adSpace)
	{
		
	}
	
	public bool HasAd(string adSpace)
	{
		return false;
	}
	
	public void ShowVideoAd(string adSpace)
	{
		pririTo.DebugManager.Log(this, "ShowVideoAd");
		pririTo.DebugManager.Log(this, mappedSpaceIds.Count);
		
		if(AdColony.IsV4VCAvailable(mappedSpaceIds[adSpace])){
			pririTo.DebugManager.Log( this, "IsV4VCAvailable" );
			
			// Do not pre-popup, notify users of video on "videoFinished" event
			Messenger.Broadcast(pririTo.EventName.AdManager.VideoAdOpened);
			AdColony.ShowV4VC( false, mappedSpaceIds[adSpace] );
		}else{
			pririTo.DebugManager.Log( this, "IsV4VCAvailable Not!" );
			
			//fallback plan
			if(fallbackVideoAdProvider != null){
				fallbackVideoAdProvider.ShowVideoAd(adSpace);
			}else{
				Messenger.Broadcast(pririTo.EventName.AdManager.VideoAdNotAvailable);
			}
		}
	}
	
	public bool HasVideoAd(string adSpace)
	{
		if(AdColony.IsV4VCAvailable(mappedSpaceIds[adSpace])){
			return true;
		}else{
			if(fallbackVideoAdProvider != null){
				return fallbackVideoAdProvider.HasVideoAd(adSpace);
			}
		}
		return false;
	}
	
	#endregion
	
	void OnVideoStarted()
    {
		pririTo.DebugManager.Log(this, "OnVideoStarted");
		Messenger.Broadcast(pririTo.EventName.AdManager.VideoAdStarted);
    }
	

    void OnVideoFinished(bool ad_shown)
    {
		pririTo.DebugManager.Log(this, "OnVideoFinished: " + ad_shown);
		Messenger.Broadcast(pririTo.EventName.AdManager.VideoAdClosed);
    }
	
    void OnV4VCResult(bool success, string rName, int amount)
    {
		if(rewardKey.notNullOrEmpty())
		{
			rName = rewardKey;
		}
        if( success )
		{
			pririTo.DebugManager.Log(this, "OnV4VCResult: " + amount + " " + rName);
			
			Messenger.Broadcast<string>(pririTo.EventName.AdManager.GiveReward, rName);
		}else{
			pririTo.DebugManager.Log(this, "OnV4VCResult Failed: " + amount + " " + rName);
			Messenger.Broadcast<string>(pririTo.EventName.AdManager.GiveRewardFailed, rName);
		}
    }
	
    void OnAdAvailabilityChange (bool available, string zone_id)
	{
		if(available)
		{
			pririTo.DebugManager.Log(this, "OnAdAvailabilityChange: " + available);
		}
	}
}
