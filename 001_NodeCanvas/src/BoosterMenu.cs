/*
 * Runs the booster screen shown before a level. Saved upgrade tiers set the gem price of three
 * boosters, and the menu appears only from reached level 3. A three-step countdown starts the game
 * when it reaches zero. Buying a booster, or getting one from a rewarded video, marks it received,
 * tells the globals object, animates its group and restarts or resumes the countdown. The buy
 * handlers remove their booster from the RandomSelector that GiveReward draws from. Init must run
 * first because it creates that selector and the globals reference the other methods use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Hashtable = System.Collections.Hashtable;

public class BoosterMenu : pririTo.Singleton<BoosterMenu> {
    /// <summary>
    /// Index 0 is chew gum, 1 crazy potion and 2 power slam; boosterNames, boosterCheckMarks and
    /// boosterGroups are read with the same indices.
    /// </summary>
    public GameObject[] boosterButtons;
	public GameObject[] boosterNames;
	public GameObject[] boosterCheckMarks;
    public GameObject[] boosterGroups;
	public GameObject guiObject;
	public GameObject videoButton;
	
	public UILabel chewGumCostLabel;
	public UILabel crazyPotionCostLabel;
	public UILabel powerSlamCostLabel;
	
	public ActivationAction countDownActivationAction;
	
	public GameObject videoText;
	public GameObject noVideosText;
	public GameObject videoContainer;
	public GameObject panel;
	
	private GameObject globalsObject;
	
	/// <summary>
	/// Prices are held in SaveInt and always read back through eValue, both for the labels and for
	/// the gem checks.
	/// </summary>
	private SaveInt chewGumCost;
	private SaveInt crazyPotionCost;
	private SaveInt powerSlamCost;
	
	private int baseTutorStatus;
	/// <summary>
	/// Counts 3 down to 0; CountDown activates entry countDown-1, so the countdown visual steps
	/// through indices 2, 1 and 0.
	/// </summary>
	private int countDown = 3;
	
	private List<int> rewardList;
	private RandomSelector randomBooster;
	
	public GameObject boosterHint;
	
	public static bool isOpen = false;
	
	private int reachedLevel;
	
	private bool chewGumReceived = false;
	private bool crazyPotionReceived = false;
	private bool powerSlamReceived = false;
	/// <summary>
	/// Only the first CountDown pass waits its start delay and calls ActivateButtons; later passes
	/// skip straight to the countdown steps.
	/// </summary>
	private bool firstCount = true;
	/// <summary>
	/// Cleared by any purchase or by WatchVideo; if it is still true when the game starts, a
	/// no-interaction event is logged.
	/// </summary>
	private bool noInteractionWithBoosterMenu = true;
	
	private void Start () {
		Init();
	}
	
    /// <summary>
    /// The initialized guard makes repeat calls, from Start or from other callers, return at once.
    /// </summary>
    public override void Init() {
        if (initialized) {
            return;
        }
        initialized = true;
		
		HideBoosterHint();
		
		rewardList = new List<int>();
		
		// Starting at zero scale lets GuiAction.ScaleUp in ShowBoosterMenu grow the menu from
		// nothing.
		guiObject.transform.localScale = Vector3.zero;
		
		countDownActivationAction = GetComponent<ActivationAction>();
		
		globalsObject = GameObject.FindWithTag("globals");
		
		// If the table or a key is missing, the tiers stay 0 and reachedLevel stays 0, which gives
		// base prices and a hidden menu.
		Hashtable valuesHashtable = gCodec.load("sval");
		
		chewGumCost = new SaveInt(140);
		crazyPotionCost = new SaveInt(190);
		powerSlamCost = new SaveInt(240);
		
		int boosterBalloonSteigerung = 0;
		int boosterCrazyPotionSteigerung = 0;
		int boosterPowerSlamSteigerung = 0;
		
		if(valuesHashtable != null) {
			if(valuesHashtable.Contains("btS")) {
				baseTutorStatus = (int) valuesHashtable[ "btS"];
			}
			if(valuesHashtable.Contains("balloonSt")) {
				boosterBalloonSteigerung = (int) valuesHashtable[ "balloonSt"];
			}
			if (valuesHashtable.Contains("crazyPotionSt")) {
				boosterCrazyPotionSteigerung = (int) valuesHashtable[ "crazyPotionSt"];
			}
			if (valuesHashtable.Contains("powerSlamSt")) {
				boosterPowerSlamSteigerung = (int) valuesHashtable[ "powerSlamSt"];
			}
			if (valuesHashtable.Contains("reachedLevel")) {
				reachedLevel = (int) valuesHashtable[ "reachedLevel"];
			}
		}
		
		// Tier to price, for example chew gum tier 2 gives 290; any tier outside 1 to 3 keeps the
		// base price of 140.
		if (boosterBalloonSteigerung==1) {
			chewGumCost = new SaveInt(190);
		}
		if (boosterBalloonSteigerung==2) {
			chewGumCost = new SaveInt(290);
		}
		if (boosterBalloonSteigerung==3) {
			chewGumCost = new SaveInt(390);
		}
		
		if (boosterCrazyPotionSteigerung==1) {
			crazyPotionCost = new SaveInt(240);
		}
		if (boosterCrazyPotionSteigerung==2) {
			crazyPotionCost = new SaveInt(340);
		}
		if (boosterCrazyPotionSteigerung==3) {
			crazyPotionCost = new SaveInt(440);
		}
		
		if (boosterPowerSlamSteigerung==1) {
			powerSlamCost = new SaveInt(290);
		}
		if (boosterPowerSlamSteigerung==2) {
			powerSlamCost = new SaveInt(390);
		}
		if (boosterPowerSlamSteigerung==3) {
			powerSlamCost = new SaveInt(490);
		}
		
		chewGumCostLabel.text = (chewGumCost.eValue).ToString();
		crazyPotionCostLabel.text = (crazyPotionCost.eValue).ToString();
		powerSlamCostLabel.text = (powerSlamCost.eValue).ToString();
		
		foreach(GameObject temp in boosterCheckMarks) {
			temp.SetActive(false);
		}
		
		// Covers indices 0 to 2; each buy handler removes its own booster from this selector.
		randomBooster = new RandomSelector(0,3);
		randomBooster.isShrinkList = true;
		
		if(pririTo.Singleton<AdManager>.instance.HasVideoAd("booster")) {
			videoContainer.SetActive(true);
		} else {
			videoContainer.SetActive(false);
			// With no video ad the video container is hidden and the panel is moved to x 158;
			// VideoAdClosed applies the same offset if ads run out later.
			panel.transform.localPosition = new Vector3(158, 0, 0);
		}
		
		StartCoroutine(HideDelayed());
	}
	
	/// <summary>
	/// After 0.1 s the buttons are deactivated; after 0.2 s more they are hidden along with names
	/// and the video button up to level 3, then the menu is hidden. StartCountDown makes them
	/// visible again.
	/// </summary>
	IEnumerator HideDelayed() {
		yield return new WaitForSeconds(0.1f);
		if(videoButton.activeInHierarchy)
		{
			videoButton.SendMessage("Deactivate");
		}
		foreach(GameObject temp in boosterButtons) {
			temp.SendMessage("Deactivate");
		}
		
		yield return new WaitForSeconds(0.2f);
		if(reachedLevel <= 3) {
			foreach(GameObject temp in boosterButtons) {
				temp.SetActive(false);
			}
			
			foreach(GameObject temp in boosterNames) {
				temp.SetActive(false);
			}
			
			videoButton.SetActive(false);
		}
		
		HideBoosterMenu();
	}
	
	private void OnEnable() {
		Messenger.AddListener<string>(pririTo.EventName.AdManager.GiveReward, GiveReward);
		Messenger.AddListener<string>(pririTo.EventName.AdManager.GiveRewardFailed, GiveRewardFailed);
	}
	
	private void OnDisable() {
		Messenger.RemoveListener<string>(pririTo.EventName.AdManager.GiveReward, GiveReward);
		Messenger.RemoveListener<string>(pririTo.EventName.AdManager.GiveRewardFailed, GiveRewardFailed);
	}
	
	private void ShowBoosterHint() {
		boosterHint.SetActive(true);
	}
	
	private void HideBoosterHint() {
		boosterHint.SetActive(false);
	}
	
	#region countdown
	private void ResetCountDown() {
		countDown = 3;
	}
	
	/// <summary>
	/// Stopping by name before starting again stops the previous chain, so only one chain keeps
	/// decrementing countDown.
	/// </summary>
	private void RestartCountDown() {
		StopCoroutine("CountDown");
		ResetCountDown();
		StartCoroutine("CountDown");
	}
	
	/// <summary>
	/// Started by string name so StopCoroutine("CountDown") can stop it. Trace at reached level 5:
	/// wait 1 s, enable buttons, show step 2, wait 1.15 s, countDown becomes 2 and a new pass
	/// starts; steps 1 and 0 follow, and at 0 the game starts, about 4.45 s in all.
	/// </summary>
	IEnumerator CountDown() {
		if(firstCount) {
			if(reachedLevel <= 3)
				yield return new WaitForSeconds(3.0f);
			else
				yield return new WaitForSeconds(1.0f);
			
			ActivateButtons();
		}
		
		firstCount = false;
		
		countDownActivationAction.activateByIndex(countDown-1);
		yield return new WaitForSeconds(1.15f);
		countDown -= 1;
		if(countDown == 0) {
			TimeOverStartGame();
		} else {
			StartCoroutine("CountDown");
		}
	}
	#endregion
	/// <summary>
	/// Destroy takes effect at the end of the frame, so the log call after it still runs.
	/// </summary>
	private void TimeOverStartGame() {
		HideBoosterMenu();
		globalsObject.SendMessage("LetsRoll");
		Destroy(gameObject);
		
		if(noInteractionWithBoosterMenu) {
			EventTracker.LogEvent("Booster_NoInteraction");
		}
	}
	
	/// <summary>
	/// The R key gives the same reward as a finished video ad.
	/// </summary>
	private void Update() {
		if(Input.GetKeyDown(KeyCode.R)) {
			GiveReward("BoosterReward");
		}
	}
	
	/// <summary>
	/// Only the "BoosterReward" key is handled; the index drawn from the selector picks which
	/// booster is granted. This method does not call RemoveObject itself.
	/// </summary>
	private void GiveReward(string rewardKey) {
		if(rewardKey == "BoosterReward") {
			object getResult = randomBooster.GetObject();

			if (getResult == null) {
				// eigentlich gar nicht möglich
				TimeOverStartGame();
				return;
			}

			int rewardIndex = (int) getResult;

			if(rewardIndex == 0) {
				chewGumReceived = true;
				boosterButtons[rewardIndex].GetComponent<pririTo.nGuiButton>().Deactivate();
				globalsObject.SendMessage("activateBalloonBooster");
				StartCoroutine(ActivateBoosterAnimated(rewardIndex));
			}
			if(rewardIndex == 1) {
				crazyPotionReceived = true;
				boosterButtons[rewardIndex].GetComponent<pririTo.nGuiButton>().Deactivate();
				globalsObject.SendMessage("activateCrazyPotionBooster");
				StartCoroutine(ActivateBoosterAnimated(rewardIndex));
			}
			if(rewardIndex == 2) {
				powerSlamReceived = true;
				boosterButtons[rewardIndex].GetComponent<pririTo.nGuiButton>().Deactivate();
				globalsObject.SendMessage("activatePowerSlampBooster");
				StartCoroutine(ActivateBoosterAnimated(rewardIndex));
			}
			
			// After the grant, button states are refreshed and the countdown is restarted from 3
			// through VideoAdClosed.
			gameObject.SendMessage("playSound", "gift");
			ActivateButtons();
			VideoAdClosed();
		}
	}
	
	/// <summary>
	/// WatchVideo stopped the countdown; this resets it to 3 and starts it again.
	/// </summary>
	private void VideoAdClosed() {
		ResetCountDown();
		StartCoroutine("CountDown");
		
		if(!pririTo.Singleton<AdManager>.instance.HasVideoAd("booster")) {
			videoContainer.SetActive(false);
			panel.transform.localPosition = new Vector3(158, 0, 0);
		}
	}
	
	/// <summary>
	/// Waits 0.25 s, lifts the group 35 units over 0.25 s, drops it back with a bounce, snaps it to
	/// zero, and then shows its check mark, about 0.75 s in all.
	/// </summary>
	IEnumerator ActivateBoosterAnimated(int rewardIndex) {
		yield return new WaitForSeconds(0.25f);
		
		GameObject group = boosterGroups[rewardIndex];
		TweenPosition tween = TweenPosition.Begin(group, 0.25f, new Vector3(0,35,0));
		tween.method = UITweener.Method.EaseOut;
		
		yield return new WaitForSeconds(0.25f);
		
		tween = TweenPosition.Begin(group, 0.25f, new Vector3(0,0,0));
		tween.method = UITweener.Method.BounceIn;
		
		yield return new WaitForSeconds(0.25f);
		group.transform.localPosition = Vector3.zero;
		
		boosterCheckMarks[rewardIndex].SetActive(true);
	}
	
	private void GiveRewardFailed(string rewardKey) {
		
	}
	
	/// <summary>
	/// Compares the current gem total with each price, and leaves received boosters alone so they
	/// stay deactivated. Example: with 200 gems and base prices, chew gum (140) and crazy potion
	/// (190) are enabled and power slam (240) is not.
	/// </summary>
	private void ActivateButtons() {
		int gemCountPlayer = pririTo.Singleton<ResourceManager>.instance.getResourceValue("totalGemCount");
		
		if(!chewGumReceived) {
			if(gemCountPlayer >= chewGumCost.eValue) {
				boosterButtons[0].SendMessage("Activate");
			} else {
				boosterButtons[0].SendMessage("Deactivate");
			}
		}
		
		if(!crazyPotionReceived) {
			if(gemCountPlayer >= crazyPotionCost.eValue) {
				boosterButtons[1].SendMessage("Activate");
			} else {
				boosterButtons[1].SendMessage("Deactivate");
			}
		}
		
		if(!powerSlamReceived) {
			if(gemCountPlayer >= powerSlamCost.eValue) {
				boosterButtons[2].SendMessage("Activate");
			} else {
				boosterButtons[2].SendMessage("Deactivate");
			}
		}

		// The video button is enabled only while at least one booster is still missing and the
		// button is active in the hierarchy.
		if (!chewGumReceived || !crazyPotionReceived || !powerSlamReceived) {
			if(videoButton.activeInHierarchy) {
				videoButton.SendMessage("Activate");
			}
		}
		
		// This re-enables the global button interaction that StartCountDown disabled.
		cGlobals.enableAllButtonInteraction();
	}
	
	/// <summary>
	/// Shows the buttons that HideDelayed may have hidden, and blocks all button input until the
	/// first CountDown pass calls ActivateButtons.
	/// </summary>
	public void StartCountDown() {
		HideBoosterHint();
		
		foreach(GameObject temp in boosterButtons) {
			temp.SetActive(true);
		}
		
		foreach(GameObject temp in boosterNames) {
			temp.SetActive(true);
		}
		
		videoButton.SetActive(true);
		
		cGlobals.disableAllButtonInteraction();
		
		StartCoroutine("CountDown");
	}
	
	public void ShowBoosterMenu() {
		// Below level 3, or in the PerformanceTest scene, the game starts at once. Level 3 shows
		// only the hint, with buttons hidden by HideDelayed, and level 4 and up runs the
		// countdown.
		if(reachedLevel >= 3 && Application.loadedLevelName != "PerformanceTest") {
			isOpen = true;
			
			guiObject.SetActive(true);
			
			countDown = 3;
			GuiAction.ScaleUp(guiObject, 0.35f);
			
			if(reachedLevel >= 4) {
				StartCountDown();
			} else {
				ShowBoosterHint();
			}
		} else {
			TimeOverStartGame();
		}
	}
	
	public void HideBoosterMenu() {
		isOpen = false;
		guiObject.SetActive(false);
	}
	
	
	/// <summary>
	/// Does nothing when gems are short of the price. Otherwise it marks the booster received and
	/// removes index 0 from the selector, so a later draw in GiveReward cannot return it. It then
	/// charges, saves, refreshes the gem display and restarts the countdown at 3.
	/// </summary>
	public void BoosterChewGumBought(GameObject buttonObject) {
		
		int gemCountPlayer = pririTo.Singleton<ResourceManager>.instance.getResourceValue("totalGemCount");
		
		if(gemCountPlayer >= chewGumCost.eValue) {
			chewGumReceived = true;
			
			randomBooster.RemoveObject(0);
			
			pririTo.Singleton<ResourceManager>.instance.subResourceValue("totalGemCount", chewGumCost.eValue);
			
			buttonObject.GetComponent<pririTo.nGuiButton>().Deactivate();
			StartCoroutine(ActivateBoosterAnimated(0));
			globalsObject.SendMessage("activateBalloonBooster");
			
			pririTo.Singleton<ResourceManager>.instance.saveResources();	
			gameObject.SendMessageUpwards("updateGemCount");
			
			EventTracker.LogEvent("Booster_ChewGumBought");
			noInteractionWithBoosterMenu = false;
			
			RestartCountDown();
			gameObject.SendMessage("playSound", "cash");
			
			ActivateButtons();
		}
	}
	
	/// <summary>
	/// Same steps as BoosterChewGumBought, for index 1 and its own price.
	/// </summary>
	public void BoosterCrazyPotionBought(GameObject buttonObject) {
		int gemCountPlayer = pririTo.Singleton<ResourceManager>.instance.getResourceValue("totalGemCount");
		
		if(gemCountPlayer >= crazyPotionCost.eValue) {
			crazyPotionReceived = true;
			
			randomBooster.RemoveObject(1);

			pririTo.Singleton<ResourceManager>.instance.subResourceValue("totalGemCount", crazyPotionCost.eValue);
			
			buttonObject.GetComponent<pririTo.nGuiButton>().Deactivate();
			StartCoroutine(ActivateBoosterAnimated(1));
			globalsObject.SendMessage("activateCrazyPotionBooster");
			
			pririTo.Singleton<ResourceManager>.instance.saveResources();	
			gameObject.SendMessageUpwards("updateGemCount");
			
			EventTracker.LogEvent("Booster_CrazyPotionBought");
			noInteractionWithBoosterMenu = false;
			
			RestartCountDown();
			gameObject.SendMessage("playSound", "cash");
			
			ActivateButtons();
		}
	}
	
	/// <summary>
	/// Same steps as BoosterChewGumBought, for index 2 and its own price.
	/// </summary>
	public void BoosterPowerSlamBought(GameObject buttonObject) {
		int gemCountPlayer = pririTo.Singleton<ResourceManager>.instance.getResourceValue("totalGemCount");
		
		if(gemCountPlayer >= powerSlamCost.eValue) {
			powerSlamReceived = true;
			
			randomBooster.RemoveObject(2);

			pririTo.Singleton<ResourceManager>.instance.subResourceValue("totalGemCount", powerSlamCost.eValue);
			
			buttonObject.GetComponent<pririTo.nGuiButton>().Deactivate();
			StartCoroutine(ActivateBoosterAnimated(2));
			globalsObject.SendMessage("activatePowerSlampBooster");
			
			pririTo.Singleton<ResourceManager>.instance.saveResources();	
			gameObject.SendMessageUpwards("updateGemCount");
			
			EventTracker.LogEvent("Booster_PowerSlamBought");
			noInteractionWithBoosterMenu = false;
			
			RestartCountDown();
			gameObject.SendMessage("playSound", "cash");
			
			ActivateButtons();
		}
	}
	
	/// <summary>
	/// Stops the countdown while the ad plays; the GiveReward message later resumes it through
	/// VideoAdClosed.
	/// </summary>
	public void WatchVideo(GameObject button) {
		videoButton.SendMessage("Deactivate");
		StopCoroutine("CountDown");
		
		pririTo.Singleton<AdManager>.instance.SetRewardKey("BoosterReward");
		pririTo.Singleton<AdManager>.instance.ShowVideoAd("booster");
		
		EventTracker.LogEvent("Booster_WatchVideo");
		noInteractionWithBoosterMenu = false;
	}
}
