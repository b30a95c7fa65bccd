/*
 * Chooses which promotional button the score screen shows, alternating through a saved
 * "rotatorLastButton" value. Execute hides all four buttons, shows one and saves which one comes
 * next. The video button follows ad availability unless LockVideoButton has locked it.
 * PostFacebookStory hands the loaded level to ChFeedManager so its success handler can record the
 * post.
 */
using UnityEngine;
using pririTo;

public class ChScorescreenButtonRotator : Execution {
	public GameObject buttonDoubler;
	public GameObject buttonFacebookLogin;
	public GameObject buttonFacebookFeed;
	public GameObject buttonPremium;
	public GameObject videoButton;

	bool videoButtonLocked = false;

	private void Start() {
		Execute();
	}
	
	public void SetLast(int value) {
		setLastButton(value);
	}
	
	public void LockVideoButton() {
		videoButton.SetActive(false);
		videoButtonLocked = true;
	}

	public override void Execute() {
		DebugManager.Log(this, "Execute");

		if(!videoButtonLocked) {
			if(Singleton<AdManager>.instance.HasVideoAd("scorescreen")) {
				videoButton.SetActive(true);
			} else {
				videoButton.SetActive(false);
			}
		}

		// deactivate everything
		buttonDoubler.SetActive(false);
		buttonFacebookLogin.SetActive(false);
		buttonFacebookFeed.SetActive(false);
		buttonPremium.SetActive(false);
		
		// Trace: 0 with the doubler flag not 1 shows the doubler and stores 1. 0 with the flag at
		// 1 falls through to case 1. 1 shows login or feed and stores 0. Any other value shows
		// nothing and stores nothing.
		int lastButton = Singleton<ValueManagerIO>.instance.GetValue("rotatorLastButton");

		if(lastButton == 0) {
			if(Singleton<ValueManagerIO>.instance.GetValue("gemDoublerFlag") == 1) {
				lastButton = 1;
			} else {
				buttonDoubler.SetActive(true);
				buttonDoubler.SendMessage("Activate");
				
				setLastButton(1);
				return;
			}
		}
		
		if(lastButton == 1) {
			EventTracker.LogEvent("ScoreScreenButtonRotator_show_loginOrFeed");
			
			if(!Singleton<SocialNetworkingInterface>.instance.isSessionValid()) {
				buttonFacebookLogin.SetActive(true);
				buttonFacebookFeed.SetActive(false);
				buttonFacebookLogin.SendMessage("Activate");
			} else {
				buttonFacebookFeed.SetActive(true);
				buttonFacebookLogin.SetActive(false);
				buttonFacebookFeed.SendMessage("Activate");
			}
		
			setLastButton(0);
			return;
		}
	}

	private void setLastButton(int lastButton) {
		Singleton<ValueManagerIO>.instance.SetValue("rotatorLastButton", lastButton);
		Singleton<ValueManagerIO>.instance.SaveValues();
	}

	public void PostFacebookStory() {
		
		string feedIdentifier = Singleton<ChFeedManager>.instance.GetFeedIdentifierForLevel(LevelIndexManager.loadedLevel);
		// This must come before FeedPost so the success event knows which level to record.
		Singleton<ChFeedManager>.instance.SetPostLevel(LevelIndexManager.loadedLevel);
		Singleton<FeedPostManager>.instance.FeedPost(true, feedIdentifier, null);
	}
}
