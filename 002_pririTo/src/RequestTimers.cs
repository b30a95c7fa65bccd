/*
 * Keeps a persisted set of named timers. Keys are saved as one comma-joined string under
 * "requestTimers" in P31Prefs, and the timer state itself is saved by TimerManager. On load each
 * key gets a timer built from startTime and finished ones are dropped. A coroutine then re-checks
 * every five seconds, while hasTimerFinished answers callers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using pririTo;

public class RequestTimers : Singleton<RequestTimers> {

	List<string> timerKeys = new List<string>();

	public float startTime;

	void Awake()
	{
		Init();
	}
	
	void Init() {
		if (initialized) { return; }

		initialized = true;

		DebugManager.Log(this, "Init()");
		DontDestroyOnLoad(this);

		LoadData();

		StartCoroutine(TimersDelay());
	}

	private void LoadData()
	{
		DebugManager.Log(this, "loadData()");
		
		if (P31Prefs.hasKey("requestTimers"))
		{
			DebugManager.Log(this, "loadString: " + P31Prefs.getString("requestTimers"));
			string[] arrayRequestTimerIsTrue = P31Prefs.getString("requestTimers").Split(',');
			
			foreach (string key in arrayRequestTimerIsTrue)
			{
				// Split turns an empty stored string, or a trailing comma, into an empty entry, so
				// empty keys are skipped.
				if (key.isNullOrEmpty()) continue;
				
				if (!this.timerKeys.Contains(key))
				{
					this.timerKeys.Add(key);
				}
			}
		}
			
		List<string> timerKeysToRemove = new List<string>();
		
		foreach (string key in timerKeys) {
			TimerManager.createTimer(key, startTime, 0f, true).addOnUpdate = true;
			DebugManager.Log(this, "hasTimerFinished: " + key);
			
			if (TimerManager.hasTimerFinished(key))
			{
				if (!timerKeysToRemove.Contains(key))
				{
					timerKeysToRemove.Add(key);
				}
				TimerManager.clearTimer(key);
				DebugManager.Log(this, "ja");
			}
		}
				
		foreach (string key in timerKeysToRemove) {
			if (timerKeys.Contains(key)) {
				timerKeys.Remove(key);
			}
		}
		
		DebugManager.Log(this, timerKeys.Count + " timers loaded");

		
		SaveData();
	}

	
	void SaveData()
	{
		
		DebugManager.Log(this, "saveData");
		string tempString = string.Empty;
		
		int count = 0;

		
		// Keys are joined with commas and no trailing comma, so ["a", "b"] gives "a,b". A key
		// containing a comma would come back as two keys on the next load.
		foreach (string key in timerKeys) {
			if (count != 0) {
				tempString += ",";
			}
			
			tempString += key;
			count++;
			
		}
		
		DebugManager.Log(this, "saveString: " + tempString);
		P31Prefs.setString("requestTimers", tempString);
		
		TimerManager.saveTimers();
	}

	void checkTimers() {
		try 
		{
			bool needToSave = false;
			
			List<string> timerKeysToRemove = new List<string>();
			
			foreach (string key in this.timerKeys) {
				if (TimerManager.hasTimerFinished(key)) {
					if (!timerKeysToRemove.Contains(key))
					{
						timerKeysToRemove.Add(key);
					}

					TimerManager.clearTimer(key);
					needToSave = true;
				}
			}
			
			foreach (string key in timerKeysToRemove) {
				if (timerKeys.Contains(key)) {
					timerKeys.Remove(key);
				}
			}
			
			if (needToSave) {
				SaveData();
			}
		}
		catch (System.Exception) {
			Debug.Log("ERROR EXCEPTION CHECKTIMERS REQUESTIMER");
		}
	}
	
	IEnumerator TimersDelay () {
		yield return new WaitForSeconds(5f);
		// Timers are only checked while mainMenu or gameMap is loaded, but the loop itself keeps
		// restarting in every scene.
		if (Application.loadedLevelName == "mainMenu" || Application.loadedLevelName == "gameMap") {
			checkTimers();
		}
		StartDelay();
	}
	
	void StartDelay () {
		StartCoroutine(TimersDelay());
	}

	public void setTimer(string timerKey)
	{
		DebugManager.Log(this, "setTimer: " + timerKey);
		
		if (!timerKeys.Contains(timerKey))
		{
			timerKeys.Add(timerKey);
			TimerManager.createTimer(timerKey, startTime, 0f, true).addOnUpdate = true;
			TimerManager.resetTimer(timerKey);
			SaveData();
		}
	}

	/// <summary>
	/// A key that is not tracked counts as finished, so this returns true for any key never passed
	/// to setTimer or already cleared.
	/// </summary>
	public bool hasTimerFinished(string timerKey)
	{
		DebugManager.Log(this, "hasTimerFinished(string "+timerKey+")");
		
		if (timerKeys.Contains(timerKey))
		{
			if (TimerManager.hasTimerFinished(timerKey))
			{
				return true;
			}
			
			return false;
		}
		else
		{
			return true;
		}
	}
}
