/*
 * Forwards named analytics and revenue events to Adjust, translating each game-side event name
 * into the id configured in the inspector pairs. Init builds that mapping; until then mappedIds is
 * null and every log call does nothing. Names missing from the mapping log an error instead of
 * being sent.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdjustIoTracker : pririTo.Singleton<AdjustIoTracker>, IEventTracker, IRevenueTracker {
	public IdMapper.IdPair[] ids;
	private Dictionary<string, string> mappedIds;
	
	/// <summary>
	/// DiagnosticManager.AwakeBegin runs even when already initialized, but AwakeEnd runs only on
	/// the first call.
	/// </summary>
	public override void Init()
	{
		DiagnosticManager.AwakeBegin(this);
		if(initialized){
			return;
		}
		initialized = true;
		
		DontDestroyOnLoad(this);
		
		mappedIds = IdMapper.MapIds(ids);
		
		DiagnosticManager.AwakeEnd(this);
	}
	
	public void InitTracker()
	{
		
	}
	
	public void LogEvent(string eventName)
	{
		if(mappedIds != null){
			if(mappedIds.ContainsKey(eventName)){
				Adjust.trackEvent(mappedIds[eventName], null);
			}else{
				pririTo.DebugManager.LogError(this, "Event id not found: " + eventName);
			}
		}
	}
	
	public void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		if(mappedIds != null){
			if(mappedIds.ContainsKey(eventName)){
				Adjust.trackEvent(mappedIds[eventName], parameters);
			}else{
				pririTo.DebugManager.LogError(this, "Event id not found: " + eventName);
			}
		}
	}

	public void LogRevenue(string eventName, double cents)
	{
		if(mappedIds != null){
			if(mappedIds.ContainsKey(eventName)){
				// The cents value is passed to Adjust unchanged, with no conversion.
				Adjust.trackRevenue(cents, mappedIds[eventName], null);
			}else{
				pririTo.DebugManager.LogError(this, "Event id not found: " + eventName);
			}
		}
	}
	
	public void LogRevenue(string eventName, double cents, Dictionary<string, string> parameters)
	{
		if(mappedIds != null){
			if(mappedIds.ContainsKey(eventName)){
				Adjust.trackRevenue(cents, mappedIds[eventName], parameters);
			}else{
				pririTo.DebugManager.LogError(this, "Event id not found: " + eventName);
			}
		}
	}
	
	/// <summary>
	/// Timed events are sent as ordinary events, and the EndTimedEvent overloads do nothing.
	/// </summary>
	public void LogTimedEvent(string eventName)
	{
		LogEvent(eventName);
	}
	
	public void LogTimedEvent(string eventName, Dictionary<string, string> parameters)
	{
		LogEvent(eventName, parameters);
	}
	
	public void EndTimedEvent(string eventName)
	{
		
	}
	
	public void EndTimedEvent(string eventName, Dictionary<string, string> parameters)
	{
		
	}
}
