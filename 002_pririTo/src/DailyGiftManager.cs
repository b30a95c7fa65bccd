/*
 * Tracks which configured daily gifts were already given on the current day and persists this in a
 * HardDisk store. Init maps each gift key to its award id. LoadData then reads the stored date for
 * each key and runs CheckGifts, either at once with local time or after TimeManager reports server
 * time. CheckGifts drops each entry whose date is not today, so an entry in GivenDailyGifts means
 * "given today". GiveDailyGift adds one and broadcasts its award id through Messenger.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using pririTo;

public class DailyGiftManager : Singleton<DailyGiftManager> {

	public static Action giftsCheckedAfterTimeReceivedEvent;
	
	[System.Serializable]
	public class DailyGiftAwards
	{
		public string key;
		public string awardId;
	}
	public DailyGiftAwards[] InsertDailyGiftAwards;

	public bool useServerTime;

	// Difference between the last received server time and the local clock, in ticks.
	long serverTimeOffsetTicks;

	public Dictionary<string, string> awardKeys = new Dictionary<string, string>();
	
	public Dictionary<string, givenDailyGift> GivenDailyGifts = new Dictionary<string, givenDailyGift>();

	HardDisk hardDisk = new HardDisk("DailyGifts", Enums.Encryption.InHouse);
	
	public struct givenDailyGift
	{
		public string identifier;	
		public int lastTimeGiven;
	}

	public void Reset()
	{
		hardDisk.DeleteAllData();
		LoadData();
	}
	
	void Awake() {
		Init();
	}

	void OnLevelWasLoaded()
	{
		LoadData();
	}
	
	public override void Init() 
	{
		if (initialized)
		{
			return;
		}

		DebugManager.Log(this, "Init!!");

		DontDestroyOnLoad(this);
		initialized = true;

		foreach (DailyGiftAwards d in InsertDailyGiftAwards)
		{
			// Dictionary.Add throws on a repeated key, so each key in InsertDailyGiftAwards must
			// be unique.
			awardKeys.Add(d.key, d.awardId);
		}

		LoadData();
	}

	void LoadData()
	{
		hardDisk.Load();
		
		LoadPlayerPrefsData();

		// With server time, the check waits for OnServerTimeReceived, and until then
		// GivenDailyGifts holds whatever was stored, including entries from earlier days.
		if (useServerTime) {
			TimeManager.instance.GetServerTime();
		}
		else
		{
			CheckGifts(new DateTime(TimeManager.instance.GetLocalTime()));
		}
	}

    void OnEnable() {
		TimeManager.OnServerTimeReceived += OnServerTimeReceived;
	}
	void OnDisable() {
		TimeManager.OnServerTimeReceived -= OnServerTimeReceived;
	}
	
	void LoadPlayerPrefsData()
	{
		DebugManager.Log(this,"LoadPlayerPrefsData");

		GivenDailyGifts.Clear();
		
		foreach (string identifier in awardKeys.Keys)
		{
			DebugManager.Log(this,"loading saved Gift: "+identifier);
			
			if (!hardDisk.HasKey(identifier))
			{
				continue;
			}
			
			givenDailyGift item = new givenDailyGift();
			item.identifier = identifier;
			
			item.lastTimeGiven = hardDisk.GetData<int>(identifier);
			
			GivenDailyGifts.AddOrUpdate(identifier, item);
		}
	}
	

	void SavePlayerPrefsData()
	{	
		DebugManager.Log(this,"savePlayerPrefsData");
		
		foreach(givenDailyGift gdg in GivenDailyGifts.Values)
		{
			hardDisk.SetData(gdg.identifier, gdg.lastTimeGiven);
		}
		
		hardDisk.Save();
	}
	
	public void GiveDailyGift(string _identifier)
	{
		DebugManager.Log(this, "give Gift! "+_identifier);

		if (awardKeys.ContainsKey(_identifier))
		{
			DebugManager.Log(this,"give Gift! awardKey exist!");
			
			// A gift already given today is neither re-dated nor broadcast again, but the data is
			// saved either way.
			if(!GivenDailyGifts.ContainsKey(_identifier))
			{
				DebugManager.Log(this,"give Gift! done...");
				
				givenDailyGift currentGDG = new givenDailyGift();
				currentGDG.identifier = _identifier;
				// With useServerTime, the local clock is shifted by the last known server offset so
				// the stored date and the checked date come from the same clock.
				currentGDG.lastTimeGiven = MakeTime(useServerTime ? DateTime.Now.AddTicks(serverTimeOffsetTicks) : DateTime.Now);
				GivenDailyGifts.Add(currentGDG.identifier, currentGDG);
				
				GiveGift(_identifier);
			}
		}
		
		SavePlayerPrefsData();
	}
	
	public bool IsGiftAlreadyGivenToday(string _identifier)
	{
		DebugManager.Log(this, "isGiftAlreadyGivenToday(string "+_identifier+")");

		if (GivenDailyGifts.ContainsKey(_identifier))
		{
			return true;
		}		
		return false;
	}	

	/// <summary>
	/// Day, month and year as ddMMyyyy: 5 Dec 2023 gives 5122023. The number is only compared for
	/// equality.
	/// </summary>
	int MakeTime(DateTime time)
	{
		return time.Day * 1000000 + time.Month * 10000 + time.Year;
	}	


	void OnServerTimeReceived(long timeTicks)
	{
		if (useServerTime)
		{
			DebugManager.Log(this, "OnServerTimeReceived: "+MakeTime(new DateTime(timeTicks)));

			// The offset lets GiveDailyGift shift the local clock to server time later: a server
			// ten minutes ahead gives a positive offset of ten minutes' worth of ticks.
			serverTimeOffsetTicks = timeTicks - DateTime.Now.Ticks;
		
			CheckGifts(new DateTime(timeTicks));
		}
	}
	
	void CheckGifts(DateTime time)
	{
		int currentDate = MakeTime(time);
		
		List<string> givenGiftsToDelete = new List<string>();
		
		foreach (givenDailyGift gdg in GivenDailyGifts.Values)
		{
			if (gdg.lastTimeGiven != currentDate)
			{
				if (!givenGiftsToDelete.Contains(gdg.identifier))
				{
					givenGiftsToDelete.Add(gdg.identifier);
				}
			}
		}
		
		// A second loop does the removal because removing from a Dictionary while enumerating its
		// Values throws.
		foreach (string g in givenGiftsToDelete) {
			if (GivenDailyGifts.ContainsKey(g)) {
				GivenDailyGifts.Remove(g);
			}
		}

		// Removed entries are not deleted from hardDisk, so their old dates stay stored and are
		// dropped again by the next check.
		SavePlayerPrefsData();

		if (giftsCheckedAfterTimeReceivedEvent != null) {
			giftsCheckedAfterTimeReceivedEvent();
		}
	}
	
	/// <summary>
	/// Keys without an award id are ignored; otherwise the award id, not the gift key, is
	/// broadcast.
	/// </summary>
	void GiveGift(string key)
	{
		string searchKey = string.Empty;
		
		if (awardKeys.ContainsKey(key)) {
			searchKey = awardKeys[key];				

			DebugManager.Log(this,"GiveGift: Broadcast GiveGift");
			Messenger.Broadcast<string>(EventName.DailyGiftManager.GiveGift, searchKey);
		}
	}
}
