/*
 * Grants rewards and drives timed offer popups. Inspector awards are indexed by name in Init;
 * awardById runs on purchase-complete and daily-gift messages, and saveAward applies an award,
 * expanding bundles recursively. Offer state (currentOffer, currentMegaOffer, megaOfferReceived)
 * is stored with gCodec under "aval" and reloaded by initValues at init, on resume and on one
 * level load. The checkOffers coroutine chooses between the mega offer, the rotating daily offer
 * or "noOffers", and FixedUpdate removes an expired mega offer button.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using pririTo;

public class AwardManager: pririTo.Singleton<AwardManager> {
	[Serializable]
	public class Award{
		/// <summary>
		/// Key in the awards dictionary, so it must be unique, because Dictionary.Add in Init
		/// throws on a duplicate.
		/// </summary>
		public string awardName;
		/// <summary>
		/// A non-empty list makes this a bundle: saveAward grants each listed award by name instead
		/// of its own key and value.
		/// </summary>
		public string[] awardIds;
		
		public string awardKey;
		public int awardValue;
		public CustomDataType.AwardType awardType;
		
		/// <summary>
		/// When false, saveAward still applies the award but skips the AwardReceived broadcast.
		/// </summary>
		public bool showMessage = true;
	}
	
	[Serializable]
	public class Offer
	{
		public string offerName;
		public string awardId;
	}
	
	public Award[] awardEntry;
	private Dictionary<string, Award> awards = new Dictionary<string, Award>();
	
	public static event Action<Award> awardReceivedEvent;
		
	public Offer[] offerEntry;
	
	public GameObject megaOfferButtonType;
	private GameObject megaOfferButton;
	
	//dailyOffer
	private int currentOffer;
	
	//megaOffer
	private int currentMegaOffer = -1;
	/// <summary>
	/// Set to 1 when a mega pack award is granted and back to 0 when the button expires;
	/// checkOffers and checkMegaOfferButton require 0.
	/// </summary>
	private int megaOfferReceived = 0;
	
	private int hideAds = 0;
	
	private GameObject resourceObject;
	
	/// <summary>
	/// Matched by exact string; richCountry is only ever set true here and nothing in this class
	/// resets it.
	/// </summary>
	public List<string> richCountrysList;
	public bool richCountry=false;
	
	void CountryLoaded(string country)
	{
		
		if(richCountrysList.Contains(country))
		{
			richCountry=true;
		}
			
	}
	
	void Awake ()
	{
		Init();
	}
	
	public override void Init()
	{
		if(initialized){
			return;
		}
		
		DiagnosticManager.AwakeBegin(this);
		DontDestroyOnLoad(this);
		
		awards.Clear();
		foreach(Award aw in awardEntry)
		{
			awards.Add(aw.awardName, aw);
		}
		
		this.initValues();

		// Set only after the dictionary and saved values are loaded, so the pause and level
		// handlers ignore calls made earlier.
		initialized = true;
		
		DiagnosticManager.AwakeEnd(this);
	}
	
	void OnApplicationPause(bool pause)
	{
		if(!initialized){ return; }
		if(!pause)
		{
			this.initValues();
		}	
	}
	
	void OnLevelWasLoaded ( int level ){
		if(!initialized){ return; }
		if(level == 5) {
			this.initValues();
		}
	}
	
	/// <summary>
	/// Resets the counters to defaults, creates the enabled timers, then overwrites the counters
	/// with any values saved under "aval", so defaults remain only for missing keys.
	/// </summary>
	public void initValues()
	{
		currentOffer = 0;
		currentMegaOffer = -1;
		megaOfferReceived = 0;
		hideAds = 0;
	
		if(Singleton<Preferences>.instance.isOfferActivated)
		{
			TimerManager.createTimer("offerTimer", 0f, 1020f, true);
		}
		
		if(Singleton<Preferences>.instance.isMegaOfferActivated)
		{
			TimerManager.createTimer("megaOfferTimer", 0f, 3600f, true);
		}
		
		Hashtable hTable = gCodec.load("aval");
		if(hTable != null)
		{
			setData(hTable);
		}
	}
	
	public void OnEnable () {
		// Both messages carry an award name, which awardById looks up.
		Messenger.AddListener<string>(pririTo.EventName.InAppPurchase.PurchaseComplete, awardById);
		Messenger.AddListener<string>(pririTo.EventName.DailyGiftManager.GiveGift, awardById);
		
		CountryDetection.countryLoadedEvent += CountryLoaded;
	}
	
	public void OnDisable () {
		Messenger.RemoveListener<string>(pririTo.EventName.InAppPurchase.PurchaseComplete, awardById);
		Messenger.RemoveListener<string>(pririTo.EventName.DailyGiftManager.GiveGift, awardById);
		
		CountryDetection.countryLoadedEvent -= CountryLoaded;
	}
	
	//----------
	public void SetAwardValue(string awardId, int value)
	{
		if(awards.ContainsKey(awardId))
		{
			awards[awardId].awardValue = value;
		}	
	}
	
	public int GetAwardValue(string awardId)
	{
		if(awards.ContainsKey(awardId))
		{
			return awards[awardId].awardValue;
		}
		return 0;
	}
	
	//---------------
	
	public void checkMegaOfferButton()
	{
		// Called when checkOffers shows no popup, so a pending, unclaimed mega offer still gets
		// its button.
		if(Singleton<Preferences>.instance.isMegaOfferActivated && currentMegaOffer != -1 && megaOfferReceived == 0 && megaOfferButton == null)
		{
			createMegaOfferButton();
		}
	}
	
	private void createMegaOfferButton()
	{
		// If the anchor object is missing, nothing is created and currentMegaOffer is not
		// published.
		GameObject go = ObjectManager.getGameObject("megaOfferButtonTransform");
		
		if(go != null)
		{
			Singleton<GlobalValueManager>.instance.SetData("currentMegaOffer", currentMegaOffer);
			go.SetActive(true);
			
			TimerManager.createTimer("megaOfferButtonTimer", 1500f, 0f, true);
			TimerManager.setActiveState("megaOfferButtonTimer", true);
			
			megaOfferButton = Instantiate(megaOfferButtonType) as GameObject;
			megaOfferButton.transform.parent = go.transform;
			megaOfferButton.transform.localPosition = Vector3.zero;
			megaOfferButton.transform.localScale = Vector3.one;
			
			StartCoroutine(RepositionTopMenu());
		}
	}
	
	/// <summary>
	/// Repositions the top menu grid only after six end-of-frame waits, so it runs several frames
	/// after the button change that started it.
	/// </summary>
	private IEnumerator RepositionTopMenu()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
			
		GameObject topMenuGrid = ObjectManager.getGameObject("topMenuGrid");	
		topMenuGrid.GetComponent<UIGrid>().Reposition();
	}
	
	public void destroyMegaOfferButton()
	{
		if(megaOfferButton){
			Destroy(megaOfferButton);
		}
		
		// Requires the anchor object to exist, because SetActive is called on it without a null
		// check.
		GameObject go = ObjectManager.getGameObject("megaOfferButtonTransform");
		go.SetActive(false);
		megaOfferButton = null;
		
		StartCoroutine(RepositionTopMenu());
	}
	
	#region Offers
	
	public IEnumerator checkOffers()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		// Mega offer has priority. Example: activated, currentMegaOffer -1, megaOfferReceived 0,
		// timer finished, no purchase made and richCountry true gives currentMegaOffer 1, which is
		// saved and shows "offer2".
		if(Singleton<Preferences>.instance.isMegaOfferActivated && currentMegaOffer == -1 && megaOfferReceived == 0 && TimerManager.hasTimerFinished("megaOfferTimer") && !shopManager.instance.isIapDone())
		{
			if(richCountry)
			{
			   currentMegaOffer = 1;
			}
			else
			{
			   currentMegaOffer = 0;	
			}
			
			
			this.saveData();
			this.showMegaOffer();
		}
		else if(Singleton<Preferences>.instance.isOfferActivated)
		{
			// Outside the editor, daily offers need a "gamemap" video ad; without one it reports
			// "noOffers" and stops, without checking the mega offer button.
			if(!cGlobals.isPlatformEditor() && !pririTo.Singleton<AdManager>.instance.HasVideoAd("gamemap")){
				ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("noOffers");
				yield break;
			}
		
			if(TimerManager.hasTimerFinished("offerTimer"))
			{
				// The timer is reset and saved before the popup, so the next daily offer waits a
				// full timer period.
				TimerManager.resetTimer("offerTimer");
				TimerManager.saveTimers();
				this.showOffers();
			}else{
				ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("noOffers");		
				checkMegaOfferButton();
			}
		}else{
			ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("noOffers");		
			checkMegaOfferButton();
		}
	}
	
	public void showMegaOfferTouch()
	{
		this.showMegaOffer();
	}
	
	public void showMegaOffer()
	{
		// Values other than 0 or 1 show no popup.
		switch(currentMegaOffer)
		{
			case 0:
				ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("offer1");
			break;
			case 1:
				ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("offer2");
			break;	
		}
	}
	
	public void showOffers()
	{
		// Rotates popups and wraps at offerEntry.Length. Example: with length 2 and currentOffer
		// 1, it shows "gemOffer", increments to 2 and wraps to 0; indices of 2 or more show
		// nothing but still advance.
		switch(currentOffer)
		{
			case 0:
				ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("coinOffer");
			break;
			case 1:
				ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("gemOffer");
			break;
		}
		
		currentOffer++;
		
		if(currentOffer >= Singleton<AwardManager>.instance.offerEntry.Length)
		{
			currentOffer = 0;
		}
		
		this.saveData();
	}
	
	#endregion
	
	
	//resourceObject
	public void setResourceObject(GameObject gObject)
	{
		resourceObject = gObject;
	}
	
	#region award
	public Award getAward(string key)
	{
		return awards.ContainsKey(key) ? awards[key] : null;
	}
	#endregion
	
	#region awardById
	

	public void saveData()
	{
		// A new table is written each time, so only these three keys are stored under "aval".
		gCodec.createNewTable();
		
		gCodec.addValue("currentMegaOffer", currentMegaOffer);
		gCodec.addValue("megaOfferReceived", megaOfferReceived);
		gCodec.addValue("currentOffer", currentOffer);
		
		gCodec.save("aval");	
	}
	
	private void setData(Hashtable hTable)
	{	
		if(hTable.ContainsKey("currentMegaOffer"))
		{
			// Cast straight to int, so saved values must be ints.
			currentMegaOffer = (int)hTable["currentMegaOffer"];
		}
		if(hTable.ContainsKey("megaOfferReceived"))
		{
			megaOfferReceived = (int)hTable["megaOfferReceived"];
		}
		if(hTable.ContainsKey("currentOffer"))
		{
			currentOffer = (int)hTable["currentOffer"];
		}
		
		// Published after loading so that other readers of GlobalValueManager see the restored
		// offer.
		Singleton<GlobalValueManager>.instance.SetData("currentMegaOffer", currentMegaOffer);
	}
	#endregion
	
	#region event
	/// <summary>
	/// Same behaviour as awardById: unknown ids are ignored and known ones are saved, then
	/// announced through awardReceivedEvent.
	/// </summary>
	public void sm_AwardById(string id){
		if(awards.ContainsKey(id)){
			saveAward(awards[id]);
			
			if(awardReceivedEvent != null)
				awardReceivedEvent(awards[id]);
			}
		}
		
	public void awardById(string id){
		if(awards.ContainsKey(id)){
			saveAward(awards[id]);
			
			if(awardReceivedEvent != null)awardReceivedEvent(awards[id]);
		}
	}
	#endregion
	
	#region awardByObject
	public void awardByObject(Award aw){
		saveAward(aw);
		
		
		if(awardReceivedEvent != null)awardReceivedEvent(aw);
	}
	#endregion
	
	private void saveAward(Award aw)
	{
		// Either mega pack name plus the IAP suffix removes the offer button and marks the mega
		// offer received before the award itself is applied.
		if(aw.awardName == "megapack_free1" + pririTo.Singleton<pririTo.Preferences>.instance.strings.iapSuffix || aw.awardName == "megapack_free2" + pririTo.Singleton<pririTo.Preferences>.instance.strings.iapSuffix)
		{
			destroyMegaOfferButton();
			megaOfferReceived = 1;
			saveData();
		}
		
		if(aw.awardIds != null && aw.awardIds.Length > 0)
		{
			// Each child is looked up by name in awards and may itself be a bundle.
			foreach(string id in aw.awardIds){
				saveAward(awards[id]);
			}
		}else{
			//resource
			if(aw.awardType == CustomDataType.AwardType.IsResource)
			{
				Singleton<ResourceManager>.instance.addResourceValue(aw.awardKey, aw.awardValue);
				Singleton<ResourceManager>.instance.saveResources();
			}
			
			//custom value
			if(aw.awardType == CustomDataType.AwardType.IsValue)
			{
				Singleton<ValueManagerIO>.instance.SetValue(aw.awardKey, aw.awardValue);
				Singleton<ValueManagerIO>.instance.SaveValues();
			}
			
			if(resourceObject){
				// Calls a receiver method named "add_" plus the award key; a missing receiver
				// raises no error.
				resourceObject.SendMessage("add_"+aw.awardKey, aw.awardValue, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// For a bundle, the children write these values first and the bundle's own key and value
		// are written last.
		Singleton<GlobalValueManager>.instance.SetData("Award_AwardKey", aw.awardKey);
		Singleton<GlobalValueManager>.instance.SetData("Award_AwardValue", aw.awardValue.ToString());
		
		if(aw.showMessage){
			Messenger.Broadcast<string>(pririTo.EventName.AwardManager.AwardReceived, aw.awardKey);
		}
	}
	
	#region FixedUpdate
	public void FixedUpdate()
	{	
		// Advances the button timer each physics step only while the button exists; on expiry it
		// logs, removes the button, clears the offer and restarts megaOfferTimer so checkOffers
		// can pick a new mega offer later.
		if(megaOfferButton)
		{
			TimerManager.addFixedDeltaTime("megaOfferButtonTimer");
			
			if(TimerManager.hasTimerFinished("megaOfferButtonTimer"))
			{
				//event
				EventTracker.LogEvent("IAP_MegaOffer_elapsed_" + currentMegaOffer.ToString());
				
				destroyMegaOfferButton();
				megaOfferReceived = 0;
				currentMegaOffer = -1;
				
				TimerManager.resetTimer("megaOfferTimer");
				TimerManager.resetTimer("megaOfferButtonTimer");
				TimerManager.setActiveState("megaOfferButtonTimer", false);
				TimerManager.saveTimers();
				
				this.saveData();
			}
		}
	}
	#endregion
}
