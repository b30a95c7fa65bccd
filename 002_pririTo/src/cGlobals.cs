/*
 * Persistent singleton of shared helpers. It provides analytics calls that attach the current
 * level, scene loads routed through a scene named emptyLevel, and static checks for platform,
 * network and button input. Init marks the object to survive scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

using pririTo;
using Prime31;

public class cGlobals : Singleton<cGlobals> 
{
	
//
// MONOBEHAVIOUR
// ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////


	// Call this method after all singleton instances are created!
	public override void Init()
	{
DiagnosticManager.AwakeBegin(this);

		DontDestroyOnLoad(this);

DiagnosticManager.AwakeEnd(this);
	}





//
// LEVEL BASED TRACKING
// ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

	//
	// Send Events via Analytics Services
	public void LogEventWithLevelData(string eventName)
	{
		Dictionary<string, string> flurryParams = new Dictionary<string, string>();
		// The level name and index come from LevelIndexManager's static fields. The index is
		// turned into a string by concatenating an empty string, so level 7 is sent as "7".
		flurryParams.Add("LevelName", LevelIndexManager.loadedLevelName);
		flurryParams.Add("LevelIndex", LevelIndexManager.loadedLevel + "");

		EventTracker.LogEvent(eventName, flurryParams);
	}

	// Send an event without level data
	public void sendBaseEvent(string eventName)
	{
		EventTracker.LogEvent(eventName);
	}


	//
	// Send Timed Events via Analytics Services
	public void LogTimedEventWithLevelData(string eventName)
	{
		Dictionary<string, string> flurryParams = new Dictionary<string, string>();
		flurryParams.Add("LevelName", LevelIndexManager.loadedLevelName);
		flurryParams.Add("LevelIndex", LevelIndexManager.loadedLevel + "");

		// Sends the same parameters as LogEventWithLevelData, but as a timed event.
		EventTracker.LogTimedEvent(eventName, flurryParams);
	}





//
// UTIL
// ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

	public void loadLevel(string levelName)
	{
		// The requested scene is never loaded directly. Its name is stored under the loadLevel
		// preference, and the scene named emptyLevel is loaded instead.
		PlayerPrefs.SetString("loadLevel", levelName);
		StartCoroutine(loadDelayed());
	}

	public void reloadLevel()
	{
		Debug.Log("reloadLevel_1");
		Debug.Log("reloadLevel_2");
		// Stores the current scene's name, so the same scene is requested again.
		PlayerPrefs.SetString("loadLevel", Application.loadedLevelName);
		StartCoroutine(loadDelayed());
		Debug.Log("reloadLevel_3");
	}

	IEnumerator loadDelayed() 
	{
        // Waits 0.1 seconds before switching to emptyLevel.
        yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("emptyLevel");
	}





//
// STATIC METHODS
// ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

	public static void showActivityView()
	{
	}

	public static void hideActivityView()
	{
	}

	public static void showWebPage(string title, string url)
	{
		EtceteraAndroid.showWebView(url);
	}
	
	
	public static bool isPlatformIPhonePlayer()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public static bool isPlatformAndroidPlayer()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public static bool isPlatformEditor()
	{
		// Only the macOS and Windows editors count; any other platform returns false.
		if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public static bool isInternetReachable()
	{
		// Any reachability other than NotReachable, whether carrier data or local network, counts
		// as reachable.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	public static void disableAllButtonInteraction()
	{
		// Two separate input gates are switched together: the static cButton flag and ButtonBase's
		// activation state. enableAllButtonInteraction reverses both.
		cButton.ignoreButtonActions = true;
		ButtonBase.DeactivateButtonInteraction();
	}

	public static void enableAllButtonInteraction()
	{
		cButton.ignoreButtonActions = false;
		ButtonBase.ActivateButtonInteraction();
	}

	public static void OpenAppInStore(string appId)
	{
		// The app id is inserted into a fixed store URL, so it must be the bare store id.
		Application.OpenURL("itms-apps://itunes.apple.com/us/app/pages/id" + appId + "?mt=8&uo=4");
	}
}
