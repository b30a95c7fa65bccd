// Stand-in for Prime31's Flurry Analytics plug-in: nothing is sent; the session and events are logged.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		public static void startSession(string apiKey, bool initializeAds) { Debug.Log("Flurry session: " + apiKey); }
		public static void logEvent(string eventName, bool isTimed) { Debug.Log("Flurry event: " + eventName); }

		public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
		{
			Debug.Log("Flurry event: " + eventName + (parameters == null ? "" : " " + string.Join(", ", parameters)));
		}

		public static void endTimedEvent(string eventName) { Debug.Log("Flurry end event: " + eventName); }
	}
}
