/*
 * Tests that tracked events and ad revenue reach each registered tracker, read back from log
 * lines, and that the tracking preference and the genuine check switch tracking off. Start clears
 * EventTracker through Dispose, starts collecting log lines, sets the preference, and builds the
 * trackers and RegisterEventTrackers on an inactive object before activating it.
 */
using System.Collections.Generic;
using pririTo;
using UnityEngine;
using Xunit;

// Analytics.
public class AnalyticsTests : EngineTest, System.IDisposable
{
	// EventTracker is static: each test starts and ends with no tracker registered, tracking on.
	public void Dispose()
	{
		// Each non-bool private static field gets a new value from Activator.CreateInstance: the
		// parameterless constructor for classes, zero for value types; bool fields are left as
		// they are and Activate then turns tracking on.
		foreach (var f in typeof(EventTracker).GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static))
			if (f.FieldType != typeof(bool)) f.SetValue(null, System.Activator.CreateInstance(f.FieldType));
		EventTracker.Activate();
	}

	List<string> Start(bool active)
	{
		// Clearing first lets a second Start in the same test begin from no registered tracker.
		Dispose();
		var log = new List<string>();
		Application.RegisterLogCallback((c, s, t) => log.Add(c));
		pririTo.Preferences.instance.managers.eventTrackerActive = active;
		var go = new GameObject("trackers"); go.SetActive(false);
		go.AddComponent<AdjustIoTracker>().ids = new[] { new IdMapper.IdPair { id = "videoRevenue", id_android = "tokV" } };
		go.AddComponent<RevenueTracker>();
		go.AddComponent<RegisterEventTrackers>();
		go.SetActive(true);
		return log;
	}

	[Fact]
	public void EventsAndRevenueReachEveryTracker()
	{
		var log = Start(true);
		Messenger.Broadcast<string>(EventName.AdManager.GiveReward, "BoosterReward");
		EventTracker.LogEvent("levelStarted");
		// The "videoRevenue" id maps to the Android token "tokV", which the revenue line carries.
		Assert.Contains("Adjust revenue: 1 tokV", log);
		Assert.Contains("Flurry event: levelStarted", log);
	}

	[Fact]
	public void PreferenceAndGenuineCheckSwitchTrackingOff()
	{
		var log = Start(false);
		EventTracker.LogEvent("off");
		Assert.DoesNotContain("Flurry event: off", log);
		// With the genuine check available, the next Start logs ApplicationNotGenuine and later
		// events are not logged.
		EngineHost.GenuineCheckAvailable = true;
		log = Start(true);
		EventTracker.LogEvent("off");
		Assert.Contains("Flurry event: ApplicationNotGenuine", log);
		Assert.DoesNotContain("Flurry event: off", log);
	}
}
