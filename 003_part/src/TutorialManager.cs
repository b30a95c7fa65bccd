/*
 * Runs a two-stage tutorial level. It unlocks player abilities step by step by switching
 * permission flags on the shared globals component, shows instruction boxes through dBoxCreate,
 * and moves forward as waypoint markers are cleared. Init must run first, because it resolves
 * global and dBox and hides every marker and the "great" banner. Stage 0 teaches forward and
 * backward rolling, then a tilt exercise that Update polls, then a waypoint box whose goGoGo
 * callback frees all controls. Several methods are handed to dBoxCreate by name as strings, so
 * renaming them must keep those strings in step.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class TutorialManager : MonoBehaviour
{
	/// <summary>
	/// Shared state found by tag in Init; almost every method reads or writes its flags, so nothing
	/// here works before Init has set it.
	/// </summary>
	private globals global;
	public dBoxCreate dBoxGUI;
	private dBoxCreate dBox;
	public GameObject dummyHint;
	/// <summary>
	/// Index into wayMarkers of the one marker that is active while the tutorial waits for the
	/// player to reach it.
	/// </summary>
	public int currentMarker;
	public GameObject[] wayMarkers;
	public Texture2D[] welcomeImages;
	public Texture2D[] iPhoneImages;
	public Texture2D[] boxImages;
	public GUITexture jumpTouchTex;
	public GUITexture boxTouchTex;
	public Texture2D jumpTouchTex2D_en;
	public Texture2D jumpTouchTex2D_de;
	public Texture2D boxTouchTex2D_en;
	public Texture2D boxTouchTex2D_de;

	public GameObject[] dummies;
	/// <summary>
	/// Latch so the dummy hint is hidden only once, when both dummies are gone.
	/// </summary>
	private bool dummiesKilled;

	public GameObject doubleJumpWayPoint;
	public GameObject jumpWayPoint;
	public Transform[] stagePos;
	public int currentStageIndex;
	private int currentStageStep;
	public GameObject[] doorColliders;
	private Hashtable eDialogText;

	private int langInt;
	private String lang;
	public GameObject jumpBoxButtons;
	public AudioSource introMusic;
	public AudioSource doneSound;
	public GUITexture screenFader;
	public GameObject greatGUI;

	public bool musicPlayed;

	public float leftTurn;
	public float rightTurn;
	/// <summary>
	/// 1 means waiting for a left tilt, 2 means waiting for a right tilt, 3 means done; any other
	/// value makes Update skip both tilt checks.
	/// </summary>
	public float tiltStatus;
	public GameObject stickBox;
	public GameObject stickBoxBack;
	private GameObject newBoxRot1;
	private GameObject newBoxRot2;
	/// <summary>
	/// Set by contTutorAfterRotation and never cleared, so every later showRotation pass exits at
	/// its next check.
	/// </summary>
	private bool abortRotationLoop;
	public GameObject newTiltBox;
	/// <summary>
	/// Makes the waypoint box appear only on the first call to showWayPointBox.
	/// </summary>
	private bool wpShowed;
	public GameObject realButtons;
	
	// Use this for initialization
	public virtual void  Init()
	{
		// If no object carries the "globals" tag, gObj is null and the next line throws.
		GameObject gObj = GameObject.FindWithTag("globals");
		global = (globals)gObj.GetComponent("globals");
		jumpBoxButtons.SetActive(false);

		//get language
		langInt = PlayerPrefs.GetInt("cl");
		lang = langInt.ToString();
		dBox = (dBoxCreate)GetComponent(typeof(dBoxCreate));

		cGlobals.hideActivityView();

		transform.position = Vector3.zero;

		currentMarker = 0;
		currentStageIndex = 0;
		currentStageStep = 0;
		doubleJumpWayPoint.SetActive(false);

		int l = 0;
		GameObject[] k = wayMarkers;
		int n = k.Length;
		// Hides every marker; goTutorialForward later activates only the one at currentMarker.
		while (l < n)
		{
			GameObject hashTableObj = k[l];
			hashTableObj.SetActive(false);			
			l++;
		}

		EventTracker.LogEvent("Tutorial_Start");

		int textureIndex;
		textureIndex = langManager.getLangID();
		// Any id above 1 falls back to variant 1, so an id of 3 selects index 1.
		textureIndex = Mathf.Clamp(textureIndex, 0, 1);
		greatGUI.SendMessage("activateByIndex", textureIndex);
		// SendMessage runs activateByIndex right away, so the variant is chosen before the banner
		// is switched off.
		HideGreat();
	}

	public virtual void  Update()
	{
		if(!musicPlayed)
		{
			// Music starts once the fader is more than half transparent, and the musicPlayed latch
			// makes it play once.
			if(screenFader.color.a < 0.5f)
			{
				musicPlayed = true;
				introMusic.Play();	
			}
		}
		
		if (currentStageIndex == 0)
		{
			////running
			if(stickBox != null)
			{
				//hide stickbox as soon as a Key/touch is pressed
				if(Application.platform == RuntimePlatform.OSXEditor)
				{
			    	// In the OS X editor the W key hides the box and on devices any touch does;
			    	// the Hide or Show message is sent every frame, so the box comes back as soon
			    	// as input stops.
			    	if(Input.GetKey(KeyCode.W)){
						stickBox.SendMessage("Hide");
					}
			   		else{
						stickBox.SendMessage("Show");
					}
				}
				else{
			    	if(Input.touchCount>0){
						stickBox.SendMessage("Hide");
					}
			   		else{
						stickBox.SendMessage("Show");
					}
				}
			   
			}

			if(stickBoxBack != null)
			{
				//hide stickbox as soon as a Key/touch is pressed
				if(Application.platform == RuntimePlatform.OSXEditor)
				{
			    	if(Input.GetKey(KeyCode.S)){
						stickBoxBack.SendMessage("Hide");
					}
			   		else{
						stickBoxBack.SendMessage("Show");
					}
				}
				else{
			    	if(Input.touchCount>0){
						stickBoxBack.SendMessage("Hide");
					}
			   		else{
						stickBoxBack.SendMessage("Show");
					}
				}
			   
			}
			
			////tilt
			//left
			if (tiltStatus == 1)
			{
				if(Application.platform == RuntimePlatform.OSXEditor)
				{
					if(Input.GetKey(KeyCode.A)){
						leftTurn += Time.deltaTime;
					}
				}
				else{
					// Only a tilt to the left counts; multiplying by -2.5 turns it into positive
					// progress, so acceleration.x of -0.4 adds 1.0 per second and fills the arrow
					// in about one second. In the editor, holding A takes exactly one second.
					if(Input.acceleration.x < 0)
					{
						leftTurn += Input.acceleration.x*Time.deltaTime*-2.5f;
					}
				}
				newTiltBox.SendMessage("FillLeftArrow", leftTurn);
				// When the left arrow is full, the right phase begins: left rotation is locked and
				// right rotation is allowed.
				if (leftTurn >= 1)
				{			
					global.sController.playSound("gem");
					tiltStatus = 2;
					newTiltBox.SendMessage("HideLeftArrow");
					newTiltBox.SendMessage("ShowRightArrow");						
					global.leftRotationAllowed = false;
					global.rightRotationAllowed = true;
				} 
			}	

			//right
			if (tiltStatus == 2)
			{
				if(Application.platform == RuntimePlatform.OSXEditor)
				{
					if(Input.GetKey(KeyCode.D)){
						rightTurn += Time.deltaTime;
					}
				}
				else{
					if(Input.acceleration.x > 0)
					{
						rightTurn += Input.acceleration.x*Time.deltaTime*2.5f;
					}
				}
				newTiltBox.SendMessage("FillRightArrow", rightTurn);
				// Setting tiltStatus to 3 stops both tilt branches before the box is destroyed and
				// EndTilt starts.
				if (rightTurn >= 1)
				{		
					global.sController.playSound("gem");
					tiltStatus = 3;
					Destroy(newTiltBox);
					StartCoroutine(EndTilt());
				}
			}
		}	
		
		////dummies
		if(currentStageIndex == 1)
		{
		    if(dummiesKilled == false)
		    {
		         // Needs at least two entries; Unity compares destroyed objects equal to null, so
		         // this is true once both dummies are destroyed.
		         if((dummies[0] == null) && (dummies[1] == null))
		         {
		              dummiesKilled = true;
		              dummyHint.active= false;
		         }
		    }
		}
	}

	/// <summary>
	/// Locks rotation and rolling, shows the banner for 1.8 s, pauses 0.25 s, turns the player
	/// toward -forward in mode 7 for 1 s, then restores mode 1. In all it takes about 3.05 s before
	/// showWayPointBox frees movement again.
	/// </summary>
	public virtual IEnumerator EndTilt()
	{
		global.leftRotationAllowed = false;
		global.rightRotationAllowed = false;
		global.forwardRollAllowed = false;
		global.backwardRollAllowed = false;		
		ShowGreat();

		float yieldTime;
		WaitForSeconds yieldTimeObj;		
		yieldTime = 1.8f;
		yieldTimeObj = new WaitForSeconds(yieldTime);
		yield return yieldTimeObj;

		HideGreat();
		
		float yieldTime2;
		WaitForSeconds yieldTimeObj2;		
		yieldTime2 = 0.25f;
		yieldTimeObj2 = new WaitForSeconds(yieldTime2);
		yield return yieldTimeObj2;

		global.playerCtrl.setLookAtDirection(-Vector3.forward, 4);
		global.playerCtrl.setGameplayMode(7);

		float yieldTime3;
		WaitForSeconds yieldTimeObj3;		
		yieldTime3 = 1.0f;
		yieldTimeObj3 = new WaitForSeconds(yieldTime3);
		yield return yieldTimeObj3;

		global.playerCtrl.setGameplayMode(1);

		
		showWayPointBox();
	}

	/// <summary>
	/// Waits one second, then advances the step and reopens the stage 2 box, but only while
	/// currentStageIndex is 1; nextStepFast does the same with no delay.
	/// </summary>
	public virtual IEnumerator nextStep(int result)
	{
		yield return new WaitForSeconds(1.0f);
		
		currentStageStep++;
		
		if (currentStageIndex == 1)
		{
			tutorialStage2();
		}
	}
	
    /// <summary>
    /// Starts the player's respawn, then after 1.5 s reopens the double-jump box with null, so the
    /// respawn point stays as it is.
    /// </summary>
    public virtual IEnumerator respawn()
    {
		EventTracker.LogEvent("Tutorial_JumpedIntoHoleAndRespawned");
        StartCoroutine(global.playerCtrl.respawnPlayerTutorial());
		yield return new WaitForSeconds(1.5f);
        doubleJumpBox(null);
    }

	public virtual void  nextStepFast()
	{
		currentStageStep++;
		if (currentStageIndex == 1)
		{
			tutorialStage2();
		}
	}
	
	public virtual void  doubleJumpBox(GameObject gObj)
	{		
		global.pauseOn();
		doubleJumpWayPoint.SetActive(false);
		// gObj is optional; when it is given, its transform becomes the new respawn point.
		if (gObj)
        {
			global.playerCtrl.setRespawnTransform(gObj.transform);
        }
		dBox.doubleJump("doubleJumpBoxOk");
	}
	
	/// <summary>
	/// Swaps the jump waypoint for the double-jump one, pauses, and shows only the tutorial jump
	/// button; jumpTouched undoes this by unpausing and restoring realButtons.
	/// </summary>
	public virtual void  jumpBox()
	{
		jumpWayPoint.SetActive(false);
		doubleJumpWayPoint.SetActive(true);
		global.jumpAllowed = true;
		global.pauseOn();
		jumpBoxButtons.SetActive(true);
		jumpBoxButtons.SendMessage("ShowJumpButton");		
		jumpBoxButtons.SendMessage("HideBoxButtonCollider");		
		jumpBoxButtons.SendMessage("HideBoxButton");
		realButtons.SetActive(false);
	}
	
	public virtual void  jumpTouched()
	{
		global.pauseOff();
		realButtons.SetActive(true);
		realButtons.SendMessage("ShowJumpButton");		
		jumpBoxButtons.SetActive(false);
	}
	
	public virtual void  jumpAreaTouched()
	{
		global.pauseOff();
		doubleJumpWayPoint.SetActive(true);
		global.gHud.showHudHeader();
		global.jumpAllowed = true;
		StartCoroutine(global.playerCtrl.letsRoll());
	}
	
	public virtual void  doubleJumpBoxOk()
	{
		EventTracker.LogEvent("Tutorial_JumpedOverTrunk");
		global.pauseOff();
		global.doubleJumpAllowed = true;
		// doorColliders needs at least two entries; this opens the second door.
		doorColliders[1].SetActive(false);
	}
	
	public virtual void  trackBackRoll()
	{
		EventTracker.LogEvent("Tutorial_BackRollOnStart");
	}
	
	public virtual void  ShowGreat()
	{

		greatGUI.SetActive(true);
		greatGUI.BroadcastMessage("Execute");
		doneSound.Play();
	}
	
	public virtual void  HideGreat()
	{
		greatGUI.SetActive(false);
	}
	
	/// <summary>
	/// Hides the cleared marker. Marker 0 switches to the backward-roll lesson. Marker 1 waits 1 s,
	/// shows the banner for 1.8 s, waits 1 s more and starts the tilt exercise, so for marker 1
	/// currentMarker is advanced only after these 3.8 s.
	/// </summary>
	public virtual IEnumerator clearMarker()
	{
		global.sController.playSound("gem");
		GameObject finalMarker;
		finalMarker = wayMarkers[currentMarker];
		finalMarker.SetActive(false);
		
		if (currentMarker == 0)
		{
			global.pauseOn();
			destroyStickBox();

			StartCoroutine(showStickBack());
			
		}
		
		//vordere rollschlauch wayPoint
		if (currentMarker == 1)
		{
			global.pauseOn();
			destroyStickBox();
			global.forwardRollAllowed = false;
			global.backwardRollAllowed = false;

			float yieldTime;
			WaitForSeconds yieldTimeObj;		
			yieldTime = 1.0f;
			yieldTimeObj = new WaitForSeconds(yieldTime);
			yield return yieldTimeObj;
			
			ShowGreat();

			float yieldTime3;
			WaitForSeconds yieldTimeObj3;		
			yieldTime3 = 1.8f;
			yieldTimeObj3 = new WaitForSeconds(yieldTime3);
			yield return yieldTimeObj3;

			HideGreat();

			
			float yieldTime2;
			WaitForSeconds yieldTimeObj2;		
			yieldTime2 = 1.0f;
			yieldTimeObj2 = new WaitForSeconds(yieldTime2);
			yield return yieldTimeObj2;
						
			showTilt();
		}

		// Events are logged for markers 0 to 5 only.
		if (currentMarker < 6)
		{
			EventTracker.LogEvent("Tutorial_WayPointMarkerCleared_" + currentMarker);
		}
		
		currentMarker = currentMarker + 1;
		// After the last marker is cleared, no marker stays active.
		if (currentMarker < wayMarkers.Length)
		{
			GameObject newMarker;
			newMarker = wayMarkers[currentMarker];
			newMarker.SetActive(true);
		}

		
		//tor offen
		if (currentMarker >= 5)
		{
			doorColliders[0].SetActive(false);
		}
		

	}

	public virtual IEnumerator nextStage()
	{
		EventTracker.LogEvent("Tutorial_ProceededToSecondStage");
		// The index rises before any wait, so Update stops the stage-0 input checks at once and
		// starts the dummy check.
		currentStageIndex++;
		yield return new WaitForSeconds(0.5f);

		global.pauseOn();
		global.playerCtrl.resetMainChildRotation();
		global.playerCtrl.resetPlayerRotation();
		global.playerCtrl.playAnimation("levelFinished");
		global.playerCtrl.playSound("yeah");

		yield return new WaitForSeconds(1.5f);
		global.gHud.hideHudHeader();
		global.gHud.fadeOut();

		yield return new WaitForSeconds(2.0f);

		// Needs an entry at the new stage index; the player is set to respawn and is placed there
		// while the screen is faded out.
		global.playerCtrl.setRespawnTransform(stagePos[currentStageIndex]);
		
		global.playerCtrl.transform.position = stagePos[currentStageIndex].position;
		global.playerCtrl.transform.rotation = stagePos[currentStageIndex].rotation;
		global.playerCtrl.clearBuffers();
		global.playerCtrl.playAnimation("talk");
		global.gHud.fadeIn();
		yield return new WaitForSeconds(2.0f);
		
		if (currentStageIndex == 1)
		{
			tutorialStage2();
		}
		
	}
	
	/// <summary>
	/// Entry point of stage 0; jumps and combos stay locked until later steps allow them.
	/// </summary>
	public virtual void  tutorialStage1()
	{
		
		global.gHud.showHudHeader();
		global.gHud.HideTopMenu();
		
		global.comboActionAllowed = false;
		global.jumpAllowed = false;
		global.doubleJumpAllowed = false;
		
		StartCoroutine(showStick());
	}

	/// <summary>
	/// Locks rotation and waits 0.9 s before creating the forward stick box; goTutorialForward then
	/// unpauses, shows the current marker and allows only forward rolls. showStickBack mirrors this
	/// for backward rolls.
	/// </summary>
	IEnumerator showStick()
	{
		global.rotateAllowed = false;
		yield return new WaitForSeconds(0.9f);

		stickBox = dBox.gasLeftBox("", gameObject);
		goTutorialForward();
	}

	IEnumerator showStickBack()
	{
		global.rotateAllowed = false;
		yield return new WaitForSeconds(0.9f);
		
		stickBoxBack = dBox.gasLeftBoxBack("", gameObject);
		goTutorialBackward();
	}

	void goTutorialForward()
	{
		global.pauseOff();
		GameObject firstMarker;
		firstMarker = wayMarkers[currentMarker];
		firstMarker.SetActive(true);
		
		global.mCamera.resetCamValuesSoft();
		StartCoroutine(global.playerCtrl.letsRoll());

		////rollschläuche erlauben
		global.forwardRollAllowed = true;
		global.backwardRollAllowed = false;		
	}


	void goTutorialBackward()
	{
		global.pauseOff();
		GameObject firstMarker;
		firstMarker = wayMarkers[currentMarker];
		firstMarker.SetActive(true);
		
		global.mCamera.resetCamValuesSoft();
		StartCoroutine(global.playerCtrl.letsRoll());
		
		
		////rollschläuche erlauben
		global.forwardRollAllowed = false;
		global.backwardRollAllowed = true;		
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame; after that, Unity's null check in Update
	/// treats the fields as empty.
	/// </summary>
	void destroyStickBox()
	{
		if(stickBox)
		{
			Destroy(stickBox);
		}
		if(stickBoxBack)
		{
			Destroy(stickBoxBack);
		}
	}

	/// <summary>
	/// Alternates rotation boxes 4 and 5 about every 0.9 s, creating the new box before destroying
	/// the old one so one is always present. It loops by starting a new coroutine through
	/// repeatShowRotation until abortRotationLoop is set.
	/// </summary>
	IEnumerator showRotation()
	{
		yield return new WaitForSeconds(0.9f);
		if (abortRotationLoop)
		{
			yield break;
		}
		newBoxRot1 = dBox.rotation("contTutorAfterRotation", 4, 1);
		if (newBoxRot2)
		{
			yield return new WaitForSeconds(0.01f);
			Destroy(newBoxRot2);
		}

		yield return new WaitForSeconds(0.9f);
		if (abortRotationLoop)
		{
			yield break;
		}
		newBoxRot2 = dBox.rotation("contTutorAfterRotation", 5, 1);
		yield return new WaitForSeconds(0.01f);

		Destroy(newBoxRot1);
		if (abortRotationLoop)
		{
			yield break;
		}

		repeatShowRotation();
	}

	void deleteAllRotationBoxes()
	{
		if (newBoxRot1)
		{
			Destroy(newBoxRot1);
		}
		if (newBoxRot2)
		{
			Destroy(newBoxRot2);
		}
	}

	void showTilt()
	{
		global.playerCtrl.resetMainChildRotation();
		global.playerCtrl.resetPlayerRotation();
		// The tilt box calls showWayPointBox when it is done; tiltStatus 1 starts the polling in
		// Update, only left rotation is allowed, and movement is frozen.
		newTiltBox = dBox.customBox("deviceTiltBoxNew", gameObject, "showWayPointBox");
		tiltStatus = 1;
		
		global.rotateAllowed = true;
		global.leftRotationAllowed = true;
		global.rightRotationAllowed = false;
		
		global.moveAllowed = false;
		global.pauseOff();
	}
	
	void repeatShowTilt()
	{
		showTilt();
	}

	void repeatShowRotation()
	{
		StartCoroutine(showRotation());
	}
	
	public virtual IEnumerator contTutorAfterRotation()
	{
		// The flag is set first so any showRotation pass still pending stops before it can create
		// another box.
		abortRotationLoop = true;
		global.rotateAllowed = true;

		yield return new WaitForSeconds(0.01f);
		deleteAllRotationBoxes();
		showWayPointBox();
	}
	
	public virtual void  showWayPointBox()
	{
		global.rotateAllowed = true;
		global.moveAllowed = true;
		// The first call shows the waypoint box and leaves unpausing to goGoGo; later calls only
		// unpause.
		if(!wpShowed)
		{
			dBox.wayPoints("goGoGo");
			wpShowed = true;
		}
		else
		{
			global.pauseOff();
		}		
	}
		
	public virtual void  goGoGo()
	{
		global.leftRotationAllowed = true;
		global.rightRotationAllowed = true;
		global.forwardRollAllowed = true;
		global.backwardRollAllowed = true;
		global.pauseOff();
		global.gHud.showHudHeader();
		global.gHud.ShowTopMenu();
	}
	
	//-----------stage-2------------------------
	
	void tutorialStage2()
	{
		ShowSpankoBox();
	}
	
	public virtual void  ShowSpankoBox()
	{
		dBox.dummy("ShowButtons");
	}
	
	/// <summary>
	/// Creates the real punch and jump buttons with both hidden and keeps them inactive while the
	/// tutorial buttons show; startStage2 swaps them back and enables punching.
	/// </summary>
	public virtual void  ShowButtons()
	{
		global.gHud.ShowTopMenu();
		
		realButtons = global.gHud.CreatePunchJumpButton();
		
		realButtons.SendMessage("HideJumpButton");
		realButtons.SendMessage("HidePunchButton");
		
		realButtons.SetActive(false);
		jumpBoxButtons.SetActive(true);
		
	}
	
	public virtual void startStage2()
	{
		realButtons.SetActive(true);
		realButtons.SendMessage("ShowPunchButton");
		jumpBoxButtons.SetActive(false);
		
		global.pauseOff();
		global.comboActionAllowed = true;
		global.boxAllowed = true;
		global.slideAllowed = true;
		global.jumpAllowed = false;
		global.doubleJumpAllowed	 = false;
		global.gHud.showHudHeader();
		
		StartCoroutine(global.playerCtrl.letsRoll());
	}
	
	public virtual IEnumerator finish()
	{
		EventTracker.LogEvent("Tutorial_Finished");

		global.pauseOn();
		global.playerCtrl.resetMainChildRotation();
		global.playerCtrl.resetPlayerRotation();
		global.playerCtrl.playAnimation("levelFinished");
		yield return new WaitForSeconds(0.5f);
		
		ShowGreat();

		float yieldTime;
		WaitForSeconds yieldTimeObj;		
		yieldTime = 1.8f;
		yieldTimeObj = new WaitForSeconds(yieldTime);
		yield return yieldTimeObj;


		HideGreat();
		
		cGlobals.showActivityView();
		// The game is saved before the scene change, while global is still valid.
		global.levelG.saveGame();
		loadNextLevel();
		
	}
	
	private void  loadNextLevel()
	{
		
		// The destination is passed through the "loadLevel" preference, and the scene actually
		// loaded is "emptyLevel".
		PlayerPrefs.SetString("loadLevel", "gameMap");
		Application.LoadLevel("emptyLevel");		
	}

	public virtual void  showDummyTip()
	{
	}

	public virtual void  boxOk()
	{
		global.pauseOff();
	}

	public virtual void Main()
	{
	}
}
