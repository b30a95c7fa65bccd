/*
 * Resets all game progress after confirmation. askForReset opens a dialog that calls back
 * resetGameNow on this object and hides the options screen. A first int parameter of 1 runs
 * executeReset; any other value shows the options again. executeReset broadcasts OnGameReset,
 * deletes the progress keys, clears timers and reinitializes several managers. It then zeroes the
 * stored login values and reloads the current scene.
 */
using pririTo;
using UnityEngine;

public class resetGame : MonoBehaviour {
	
	public GameObject options;
	
	public void askForReset(forwardFuncDef param) {
		
       dBoxCreate.instance.askForResetBox("resetGameNow", gameObject);
       options.SendMessage("hide");
	}
	
	public void resetGameNow(forwardFuncDef param) {		
	    // paramInt must hold at least one element, or the index throws.
	    Debug.Log("param.paramInt[0]: " + param.paramInt[0]);
		if(param.paramInt[0] == 1) {
			executeReset(); 
		} else {
			options.SendMessage("show");
		}
	}
	
	public void executeReset() {
		Messenger.Broadcast( EventName.ResetGame.OnGameReset );
		Singleton<AppRequestManager>.instance.clearPlayerPrefs();
		
		if(PlayerPrefs.HasKey("sval")) {
				PlayerPrefs.DeleteKey("sval");
		}
		if(PlayerPrefs.HasKey("storyScore")) {
				PlayerPrefs.DeleteKey("storyScore");
		}
		if(PlayerPrefs.HasKey("achval")) {
				PlayerPrefs.DeleteKey("achval");
		}
		if(PlayerPrefs.HasKey("aval")) {
				PlayerPrefs.DeleteKey("aval");
		}
		if(PlayerPrefs.HasKey("ghArena")) {
				PlayerPrefs.DeleteKey("ghArena");
		}
		// The timer dictionary is static and survives scene loads, so it has to be emptied
		// explicitly.
		TimerManager.clearAllTimers();
		Singleton<ResourceManager>.instance.loadResources();
        Singleton<AwardManager>.instance.initValues();
        Singleton<AchievementManager>.instance.initValues();
        Singleton<DailyGiftManager>.instance.Reset();
        EventTracker.LogEvent("Options_GameReseted");
        Singleton<ValueManagerIO>.instance.SetValue("useGoldenGloves", 0);
		Singleton<ValueManagerIO>.instance.SetValue("fbLoginCounter", 0);
		Singleton<ValueManagerIO>.instance.SetValue("fbLoginDeclined", 0);
		Singleton<ValueManagerIO>.instance.SetValue("fbLoginAwardGiven", 0);
		Singleton<ValueManagerIO>.instance.SaveValues();
		// Reloading the scene runs the components' Start methods again against the cleared state.
		Application.LoadLevel(Application.loadedLevelName);
	}
}
