// Stand-in for the AdColony SDK: no ad network is reached. Configure makes the given zones available (reported
// through OnAdAvailabilityChange); a V4VC show plays the video to nobody, so it reports started and finished
// and the reward as not earned (OnV4VCResult with success false), unless a test has set AdColony.testVideoWatched.
using System;
using System.Collections.Generic;

public static class AdColony
{
	static readonly HashSet<string> zones = new HashSet<string>();

	public static bool testVideoWatched;
	public static Action OnVideoStarted;
	public static Action<bool> OnVideoFinished;
	public static Action<bool, string, int> OnV4VCResult;
	public static Action<bool, string> OnAdAvailabilityChange;

	public static void Configure(string app_version, string app_id, params string[] zone_ids)
	{
		foreach (string zone in zone_ids) {
			zones.Add(zone);
			if (OnAdAvailabilityChange != null)
				OnAdAvailabilityChange(true, zone);
		}
	}

	public static bool IsV4VCAvailable(string zone_id) { return zones.Contains(zone_id); }

	public static bool ShowV4VC(bool popup_result, string zone_id)
	{
		if (!IsV4VCAvailable(zone_id))
			return false;
		if (OnVideoStarted != null) OnVideoStarted();
		if (OnVideoFinished != null) OnVideoFinished(true);
		if (OnV4VCResult != null) OnV4VCResult(testVideoWatched, string.Empty, testVideoWatched ? 1 : 0);
		return true;
	}
}
