// Stand-in for the Adjust SDK (event and revenue tracking): nothing is sent; each call is logged.
using System.Collections.Generic;
using UnityEngine;

public static class Adjust
{
	public static void trackEvent(string eventToken, Dictionary<string, string> parameters = null) { Debug.Log("Adjust event: " + eventToken); }
	public static void trackRevenue(double cents, string eventToken = null, Dictionary<string, string> parameters = null) { Debug.Log("Adjust revenue: " + cents + " " + eventToken); }
}
