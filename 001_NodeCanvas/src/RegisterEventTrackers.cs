using UnityEngine;

using pririTo;

/// <summary>
/// Flurry and Adjust are registered and initialised before the preference decides whether tracking is active.
/// </summary>
public class RegisterEventTrackers : MonoBehaviour {
	
	private void Awake () {

		DontDestroyOnLoad(this);

		// tracker registrieren
		EventTracker.AddEventTracker("FlurryTracker",FlurryTracker.instance);
		EventTracker.AddEventTracker("AdjustIoTracker",AdjustIoTracker.instance);

		// tracker initialisieren
		EventTracker.InitEventTrackers();

		if(pririTo.Preferences.instance.managers.eventTrackerActive) {
			EventTracker.Activate();
		}
		else {
			EventTracker.Deactivate();
		}

        if (Application.genuineCheckAvailable)
        {
            DebugManager.Log(this, "GenuineCheckAvailable");

            // A build that fails Unity's genuine check logs one event first and then switches
            // tracking off, whatever the preference says.
            if (!Application.genuine)
            {
                DebugManager.Log(this, "ApplicationNotGenuine");

                EventTracker.LogEvent("ApplicationNotGenuine");

                EventTracker.Deactivate();
            }
        }
	}
}
