/*
 * Implements IEventTracker by forwarding each call to the Prime31 Flurry analytics plugin, on a
 * singleton kept across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
using pririTo;
	
namespace pririTo {

public class FlurryTracker : Singleton<FlurryTracker>, IEventTracker {
	
	public string appId_ios;
	public string appId_android;
	
	public bool enableAds;
	public bool useTestAds;

	public override void Init()
	{
		// Later calls return here, so DontDestroyOnLoad runs only once.
		if(initialized) return;
		
		initialized = true;
		
		DontDestroyOnLoad(this);
	}
	
	public void InitTracker () {
		// The session is started with the Android app id; appId_ios is not read here.
		Prime31.FlurryAnalytics.startSession(appId_android, false);
	}
	
	public void LogEvent(string eventName)
	{
		Prime31.FlurryAnalytics.logEvent(eventName, false);
	}

	public void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		Prime31.FlurryAnalytics.logEvent(eventName, parameters, false);
	}

	public void LogTimedEvent(string eventName)
	{
		// The true flag marks the event as timed, to be closed later by EndTimedEvent with the
		// same name.
		Prime31.FlurryAnalytics.logEvent(eventName, true);
	}
	
	public  void LogTimedEvent(string eventName, Dictionary<string, string> parameters)
	{
		Prime31.FlurryAnalytics.logEvent(eventName, parameters, true);
	}

	public void EndTimedEvent(string eventName)
	{
		Prime31.FlurryAnalytics.endTimedEvent(eventName);
	}
	
	public  void EndTimedEvent(string eventName, Dictionary<string, string> parameters)
	{
		Prime31.FlurryAnalytics.endTimedEvent(eventName);
	}
}

}
