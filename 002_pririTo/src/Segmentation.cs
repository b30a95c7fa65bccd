/*
 * Keeps two player metrics on a singleton that survives scene loads. One is the play time added up
 * through AddPlayTime. The other is the Time.time when an ad or video ad last opened, stamped by
 * messenger listeners that are active only while the component is enabled.
 */
using UnityEngine;

public class Segmentation : pririTo.Singleton<Segmentation> {
	
	private float timePlayed;
	/// <summary>
	/// Starts far in the past so the gap reads large before any ad: at Time.time 30,
	/// GetTimeSinceLastAdView returns 10029.
	/// </summary>
	private float timeSinceLastAdView = -9999;

	void Awake()
	{
		DontDestroyOnLoad(this);
	}
	
	void OnEnable()
	{
		Messenger.AddListener<string>(pririTo.EventName.AdManager.AdOpened, this.OnShowAd);
		Messenger.AddListener(pririTo.EventName.AdManager.VideoAdOpened, this.OnShowVideoAd);
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener<string>(pririTo.EventName.AdManager.AdOpened, this.OnShowAd);
		Messenger.RemoveListener(pririTo.EventName.AdManager.VideoAdOpened, this.OnShowVideoAd);
	}
	
	private void OnShowAd(string adSpace)
	{
		UpdateTimeSinceLastAdView();
	}
	
	private void OnShowVideoAd()
	{
		UpdateTimeSinceLastAdView();
	}
	
	public void AddPlayTime(float time)
	{
		timePlayed += time;
	}
	
	public float GetPlayTime()
	{
		return timePlayed;
	}
	
	public void UpdateTimeSinceLastAdView()
	{
		this.timeSinceLastAdView = Time.time;	
	}
	
	public float GetTimeSinceLastAdView()
	{
		return Time.time - timeSinceLastAdView;
	}

}
