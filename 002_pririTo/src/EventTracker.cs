/*
 * Sends analytics calls to every registered IEventTracker through static shared state. Trackers
 * are registered once by name and initialized together by InitEventTrackers; after that, each Log
 * or End call walks the list in registration order. A single active flag, set to true by the
 * static constructor, silences all logging calls while it is off. It does not block registration,
 * lookup or initialization.
 */
using UnityEngine;
using System.Collections.Generic;

public static class EventTracker {
	static Dictionary<string, IEventTracker> eventTrackerDict;
	static List<IEventTracker> eventTrackers;
	static bool active;
	
	static EventTracker()
	{
		active = true;
		eventTrackers = new List<IEventTracker>();
		eventTrackerDict = new Dictionary<string, IEventTracker>();
	}
	
	public static void Activate()
	{
		active = true;	
	}
	
	public static void Deactivate()
	{
		active = false;
	}
	
	public static void AddEventTracker(string eventTrackerName, IEventTracker eventTrackerPlugin)
	{
		// The tracker goes into the list before the dictionary. Dictionary.Add throws on a
		// duplicate name, but the tracker is already listed by then, so it still receives every
		// event.
		eventTrackers.Add(eventTrackerPlugin);
		eventTrackerDict.Add(eventTrackerName, eventTrackerPlugin);
	}
	
	public static IEventTracker GetEventTracker(string eventTrackerName)
	{
		// Unknown names return null rather than throwing.
		if(eventTrackerDict.ContainsKey(eventTrackerName))
		{
			return eventTrackerDict[eventTrackerName];
		}
		
		return null;
	}

	public static void InitEventTrackers()
	{
		// This ignores the active flag, and each call runs InitTracker again on every tracker.
		foreach(IEventTracker tracker in eventTrackers)
		{
			tracker.InitTracker();
		}
	}
	
	public static void LogEvent(string eventName)
	{
		if(!active) return;
		
		foreach(IEventTracker tracker in eventTrackers)
		{

			tracker.LogEvent(eventName);
		}
	}
	
	public static void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		if(!active)  return;
			
		foreach(IEventTracker tracker in eventTrackers)
		{
			tracker.LogEvent(eventName, parameters);
		}
	}
	
	public static void LogRevenue(string eventName, double cents)
	{
		Debug.Log("LogRevenue");
		// This debug line is written even while inactive, because it comes before the check.
		if(!active)  return;
			
		foreach(IEventTracker tracker in eventTrackers)
		{
				
			// Only trackers that also implement IRevenueTracker receive revenue. If no tracker
			// does, the call does nothing.
			if(tracker is IRevenueTracker )
			{
				Debug.Log("LogRevenue: " + cents.ToString());
				((IRevenueTracker)tracker).LogRevenue(eventName, cents);
			}
		}
	}
	
	public static void LogRevenue(string eventName, double cents, Dictionary<string, string> parameters)
	{
		if(!active)  return;
		
		foreach(IEventTracker tracker in eventTrackers)
		{
			if(tracker is IRevenueTracker )
			{
				((IRevenueTracker)tracker).LogRevenue(eventName, cents, parameters);
			}
		}
	}
	
	public static void LogTimedEvent(string eventName)
	{
		if(!active) return;
			
		foreach(IEventTracker tracker in eventTrackers)
		{
			tracker.LogTimedEvent(eventName);
		}
	}
	
	public static void LogTimedEvent(string eventName, Dictionary<string, string> parameters)
	{
		if(!active)  return;
			
		foreach(IEventTracker tracker in eventTrackers)
		{
			tracker.LogTimedEvent(eventName, parameters);
		}
	}
	
	public static void EndTimedEvent(string eventName)
	{
		if(!active)  return;
			
		foreach(IEventTracker tracker in eventTrackers)
		{
			tracker.EndTimedEvent(eventName);
		}
	}
	
	public static void EndTimedEvent(string eventName, Dictionary<string, string> parameters)
	{
		if(!active)  return;
			
		foreach(IEventTracker tracker in eventTrackers)
		{
			tracker.EndTimedEvent(eventName, parameters);
		}
	}
}
