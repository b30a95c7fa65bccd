using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = System.Array;
[Serializable]
public class textCom : MonoBehaviour
{
	private globals @global;
	private animInfo currentAnimInfo;
	private textTriggerInfo currentTextInfo;
	public TextAsset commonText;
	public GUITexture bgRender;
	public GUIText bgText;
	private string[] tutorialWelcome;
	private string[] tutorialLetsRoll;
	private string[] tutorialSlowDown;
	private string[] commonTextArray;
	private string[] levelTextArray;
	private string[] textArray;
	private float[] timeArray;
	private bool zoomIn;
	private bool showTextNow;
	private bool startAnimNow;
	private bool fadeNow;
	private float textTimer;
	private int textCounter;
	private bool touchReleased;
	private float fadeDuration;
	private int animCounter;
	private float animTimer;
	private float fadeTimer;

	public virtual void Start()
	{
		GameObject go = GameObject.FindWithTag("globals");
		@global = (globals)go.GetComponent("globals");
		zoomIn = false;
		showTextNow = false;
		startAnimNow = false;
		fadeNow = false;
		textCounter = 0;
		textTimer = 0;
		animCounter = 0;
		animTimer = 0;
		fadeTimer = 0;
		touchReleased = false;
		fadeDuration = 1f;
		bgRender.enabled = false;
		bgText.enabled = false;
		char[] lines = { '\r', '\n' };
		commonTextArray = commonText ? commonText.text.Split(lines, StringSplitOptions.RemoveEmptyEntries) : new string[0];
		levelTextArray = @global.levelG.levelText ? @global.levelG.levelText.text.Split(lines, StringSplitOptions.RemoveEmptyEntries) : new string[0];
	}
	/// <summary>
	/// Skips only when no fade is running and a touch or Jump follows a frame with no touches, so
	/// one held touch cannot skip several scenes.
	/// </summary>
	private void abortUnimportantAnim()
	{
		bool tempBool = true;
		if (@global.gHud.fader == 0)
		{
			if (Input.touchCount > 0 && touchReleased == tempBool || Input.GetButton("Jump") && touchReleased == tempBool)
			{
				// Setting animTimer to the current duration and animCounter to the last scene
				// makes the next step finish on the final scene.
				animTimer = currentAnimInfo.cutScene[animCounter].animDuration;
				animCounter = Extensions.get_length(currentAnimInfo.cutScene) - 1;
				touchReleased = false;
				Time.timeScale = 1f;
				@global.levelG.introAborted = true;
			}
			else if (Input.touchCount == 0)
			{
				touchReleased = true;
			}
		}
	}
	private void abortImportantAnim()
	{
		animTimer = currentAnimInfo.cutScene[animCounter].animDuration;
		animCounter = Extensions.get_length(currentAnimInfo.cutScene) - 1;
		touchReleased = false;
		Time.timeScale = 1f;
		@global.levelG.introAborted = true;
	}
	/// <summary>
	/// Scenes not marked abortAble can only be skipped through the HUD's abort button, which is
	/// hidden once used.
	/// </summary>
	private void abortAnim()
	{
		textCom self = this;
		if (currentAnimInfo.cutScene[animCounter].abortAble)
		{
			self.abortUnimportantAnim();
		}
		else if (@global.gHud.getAbortSequenz(true))
		{
			self.abortImportantAnim();
			@global.gHud.hideAbortSequenz();
		}
	}
	/// <summary>
	/// Acts on the previous scene, so callers need animCounter of at least 1.
	/// </summary>
	private void deactivateLastCutScene()
	{
		if (currentAnimInfo.cutScene != null && Extensions.get_length(currentAnimInfo.cutScene) != 0)
		{
			if (currentAnimInfo.cutScene[animCounter - 1].deactivateIntroObjectAtTheEnd && (bool)currentAnimInfo.cutScene[animCounter - 1].introObject)
			{
				currentAnimInfo.cutScene[animCounter - 1].introObject.SetActiveRecursively(false);
			}
		}
	}
	private void destroyCutScenes()
	{
		if (currentAnimInfo.cutScene != null && Extensions.get_length(currentAnimInfo.cutScene) != 0)
		{
			for (int i = 0; i < Extensions.get_length(currentAnimInfo.cutScene); i++)
			{
				if (currentAnimInfo.cutScene[i].destroyIntroObjectAtTheEnd && currentAnimInfo.cutScene[i].introObject)
				{
					UnityEngine.Object.Destroy(currentAnimInfo.cutScene[i].introObject);
				}
			}
		}
	}
	/// <summary>
	/// Runs on a scene's first step: a scene with an activeCam parents the camera to it, otherwise
	/// the camera follows lookTarget at a distance and height parsed from strings as integers.
	/// </summary>
	private void initCutSceneValues()
	{
		bool tempBool = true;
		textCom self = this;
		if (currentAnimInfo.cutScene[animCounter].introObject)
		{
			currentAnimInfo.cutScene[animCounter].introObject.SetActiveRecursively(true);
			StartCoroutine(@global.gHud.moveLinesIn());
		}
		if (!currentAnimInfo.cutScene[animCounter].abortAble)
		{
			// The level named The_Last_Fight never shows the abort button for unskippable scenes.
			if (LevelIndexManager.loadedLevelName != "The_Last_Fight")
			{
				@global.gHud.showAbortSequenz();
			}
		}
		if (currentAnimInfo.cutScene[animCounter].activeCam != null)
		{
			@global.mCamera.setParentController(currentAnimInfo.cutScene[animCounter].activeCam.transform);
			@global.mCamera.gameObject.SendMessage("deactivateEnemyClipping");
			if (animCounter > 0)
			{
				self.deactivateLastCutScene();
			}
		}
		else
		{
			@global.mCamera.clearParentController();
			@global.mCamera.setTarget(currentAnimInfo.cutScene[animCounter].lookTarget);
			currentAnimInfo.cutScene[animCounter].lookTarget.active = true;
			@global.mCamera.distance = UnityBuiltins.parseInt(currentAnimInfo.cutScene[animCounter].targetDistance);
			@global.mCamera.camHeight = UnityBuiltins.parseInt(currentAnimInfo.cutScene[animCounter].targetHeight);
		}
		GameObject[] deactivateObjects = currentAnimInfo.cutScene[animCounter].deactivateGameObjects;
		int i = 0;
		int length = ((Array)deactivateObjects).Length;
		while (i < length)
		{
			if (deactivateObjects[i])
			{
				deactivateObjects[i].SetActiveRecursively(false);
			}
			i++;
		}
		GUITexture texture;
		texture = currentAnimInfo.cutScene[animCounter].headline;
		if (texture)
		{
			texture.enabled = true;
		}
		if (currentAnimInfo.cutScene[animCounter].hideAbortButton == tempBool)
		{
			@global.gHud.hideAbortSequenz();
		}
		@global.mCamera.setZoomFactor(currentAnimInfo.cutScene[animCounter].foView);
	}
	/// <summary>
	/// Scenes are joined by a fade; the counter moves on only after the current headline is hidden.
	/// </summary>
	private void startNextAnim()
	{
		animTimer = 0;
		fadeNow = true;
		startAnimNow = false;
		GUITexture texture;
		texture = currentAnimInfo.cutScene[animCounter].headline;
		if (texture)
		{
			texture.enabled = false;
		}
		animCounter++;
	}
	/// <summary>
	/// Fades out on the first step, and fades back in after fadeDuration, 1 second. If no scenes
	/// remain, the game starts instead of the next scene.
	/// </summary>
	private void fadeScreen()
	{
		textCom self = this;
		if (animTimer == 0)
		{
			@global.gHud.fadeOut();
		}
		fadeTimer += Time.deltaTime;
		animTimer += Time.deltaTime;
		if (fadeTimer <= fadeDuration)
		{
			return;
		}
		@global.gHud.fadeIn();
		animTimer = 0;
		fadeTimer = 0;
		fadeNow = false;
		startAnimNow = true;
		if (animCounter < Extensions.get_length(currentAnimInfo.cutScene))
		{
			return;
		}
		startAnimNow = false;
		StartCoroutine(self.startGame());
	}
	/// <summary>
	/// Scene steps run before the fade check, so a scene that ends this step begins fading in the
	/// same step.
	/// </summary>
	public virtual void FixedUpdate()
	{
		bool tempBool = true;
		textCom self = this;
		if (startAnimNow == tempBool)
		{
			self.abortAnim();
			if (animTimer == 0)
			{
				self.initCutSceneValues();
			}
			animTimer += Time.deltaTime;
			if (!(animTimer <= currentAnimInfo.cutScene[animCounter].animDuration))
			{
				self.startNextAnim();
			}
		}
		if (fadeNow == tempBool)
		{
			self.fadeScreen();
		}
		// Each text shows for its seconds, then the next; after the last one textCom is free again.
		if (showTextNow == tempBool)
		{
			if (textTimer == 0)
			{
				setText(textArray[textCounter]);
				showText();
			}
			textTimer += Time.deltaTime;
			if (textTimer > timeArray[textCounter])
			{
				textTimer = 0;
				if (++textCounter >= textArray.Length)
				{
					hideText();
					showTextNow = false;
				}
			}
		}
	}
	/// <summary>
	/// Gives control back to gameplay. The camera is reset first, then the last scene's flags
	/// decide music, reactivation and calibration; after 1.25 seconds the HUD returns.
	/// </summary>
	private IEnumerator startGame()
	{
		@global.mCamera.setTarget(@global.playerCtrl.mainRotation.transform);
		@global.mCamera.resetCamValues();
		@global.mCamera.setZoomFactor(currentAnimInfo.endFoView);
		@global.mCamera.gameObject.SendMessage("activateEnemyClipping");
		@global.mCamera.clearParentController();
		@global.mCamera.setCinematic(false);
		@global.gHud.hideAbortSequenz();
		bool calibrate = false;
		if (currentAnimInfo.cutScene != null && Extensions.get_length(currentAnimInfo.cutScene) != 0)
		{
			if (currentAnimInfo.cutScene[animCounter - 1].activateGameObjectsAtTheEnd)
			{
				GameObject[] reactivateObjects = currentAnimInfo.cutScene[animCounter - 1].deactivateGameObjects;
				int i = 0;
				int length = ((Array)reactivateObjects).Length;
				while (i < length)
				{
					if (reactivateObjects[i])
					{
						reactivateObjects[i].SetActiveRecursively(true);
					}
					i++;
				}
			}
			deactivateLastCutScene();
			@global.gHud.moveLinesOut();
			if (currentAnimInfo.cutScene[animCounter - 1].playMainMusicAfterIntro)
			{
				@global.mManager.play();
			}
			if (currentAnimInfo.cutScene[animCounter - 1].calibrateIfFinished)
			{
				calibrate = true;
			}
		}
		yield return new WaitForSeconds(1.25f);
		if (!@global.pauseOnStart)
		{
			@global.gHud.showHudHeader();
		}
		@global.gHud.HidePunchJumpButtons();
		// Calibration with no headline opens the booster menu for a start scene or rolls the
		// player for others; with a headline it only unpauses.
		if (calibrate)
		{
			GUITexture headline = currentAnimInfo.cutScene[animCounter - 1].headline;
			if (headline == null)
			{
				MonoBehaviour.print("textCom: calibrateDevice!");
				if (currentAnimInfo.cutScene[animCounter - 1].isStartCutScene)
				{
					@global.gameObject.BroadcastMessage("ShowBoosterMenu");
				}
				else
				{
					@global.pauseOff();
					StartCoroutine(@global.playerCtrl.letsRoll());
				}
			}
			else
			{
				MonoBehaviour.print("textCom: pauseOff!");
				@global.pauseOff();
			}
		}
		destroyCutScenes();
	}
	/// <summary>
	/// Does nothing while a scene or text runs. A non-empty textId shows text; otherwise the
	/// trigger's animInfo drives the cut scenes.
	/// </summary>
	public virtual void startAnim(string textId, GameObject animTrigger)
	{
		bool tempBool = true;
		MonoBehaviour.print("startAnim");
		@global.gHud.HidePunchJumpButtons();
		if (!startAnimNow)
		{
			if (!showTextNow)
			{
				MonoBehaviour.print("1");
				animCounter = 0;
				animTimer = 0;
				textCounter = 0;
				textTimer = 0;
				if (textId != string.Empty)
				{
					MonoBehaviour.print("2");
					createText(textId);
					MonoBehaviour.print("3");
				}
				else
				{
					MonoBehaviour.print("4");
					currentAnimInfo = (animInfo)animTrigger.GetComponent("animInfo");
					if (currentAnimInfo.nextTrigger != null)
					{
						currentAnimInfo.nextTrigger.SetActiveRecursively(true);
					}
					if (!RuntimeServices.EqualityOperator(currentAnimInfo.cutScene, null))
					{
						// A trigger with no scenes fades and shows its textAfterAnim.
						if (Extensions.get_length(currentAnimInfo.cutScene) == 0)
						{
							createText(currentAnimInfo.textAfterAnim);
							fadeNow = true;
						}
						else
						{
							fadeNow = true;
							@global.gHud.hideHudHeader();
						}
					}
					if (currentAnimInfo.pauseGame == tempBool)
					{
						MonoBehaviour.print("currentAnimInfo.pauseGame = true");
						@global.gamePause = true;
						@global.inputPause = true;
					}
				}
				if (animTrigger != null && currentAnimInfo.destroyTrigger == tempBool)
				{
					animTrigger.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
	public virtual void startText(string textId, Collider textTrigger)
	{
		bool tempBool = true;
		if (!startAnimNow)
		{
			if (!showTextNow)
			{
				animCounter = 0;
				animTimer = 0;
				textCounter = 0;
				textTimer = 0;
				if (textId != string.Empty)
				{
					createText(textId);
				}
				else
				{
					currentTextInfo = (textTriggerInfo)textTrigger.gameObject.GetComponent("textTriggerInfo");
					if (currentTextInfo.nextTrigger != null)
					{
						currentTextInfo.nextTrigger.SetActiveRecursively(true);
					}
					if (currentTextInfo.actionAfter != string.Empty)
					{
						@global.playerCtrl.triggeredAction(currentTextInfo.actionAfter, 0);
					}
					createText(currentTextInfo.textId);
					if (currentTextInfo.pauseGame == tempBool)
					{
						@global.gamePause = true;
						@global.inputPause = true;
					}
					// lookAt unpauses the game but keeps input paused while the player turns along
					// the trigger's forward direction.
					if (currentTextInfo.lookAt == tempBool)
					{
						@global.gamePause = false;
						@global.inputPause = true;
						Vector3 direct = textTrigger.transform.forward;
						@global.playerCtrl.setLookAtDirection(direct, 8);
						@global.playerCtrl.setGameplayMode(7);
					}
				}
				if (textTrigger != null && currentTextInfo != null && currentTextInfo.destroyTrigger == tempBool)
				{
					textTrigger.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
	/// <summary>
	/// Ids longer than one character take the form type,index, where "c" means the common texts, so
	/// "c,3" picks common entry 3. Shorter ids index the level texts, and an empty id means 0.
	/// </summary>
	public virtual void createText(string textId)
	{
		string[] textArrayUnsorted = null;
		string textType = null;
		int index = default(int);
		if (Extensions.get_length(textId) > 1)
		{
			string[] splitString = textId.Split(',');
			if (splitString[0] != string.Empty)
			{
				textType = splitString[0];
				index = UnityBuiltins.parseInt(splitString[1]);
			}
		}
		else
		{
			textType = string.Empty;
			if (textId == string.Empty)
			{
				textId = "0";
			}
			index = UnityBuiltins.parseInt(textId);
		}
		
		switch (textType)
		{
			case "c":
				textArrayUnsorted = commonTextArray[index].Split('|');
				break;
			case "":
				textArrayUnsorted = levelTextArray[index].Split('|');
				break;
			default:
				break;
		}
		
		int loopEnd = default(int);
		// Entries are text|seconds pairs; an odd count means the final field is dropped and zoomIn
		// is set, so "a|2|b|3|z" gives two texts.
		if (Extensions.get_length(textArrayUnsorted) % 2 != 0)
		{
			zoomIn = true;
			loopEnd = Extensions.get_length(textArrayUnsorted) - 1;
			textArray = new string[(Extensions.get_length(textArrayUnsorted) - 1) / 2];
			timeArray = new float[(Extensions.get_length(textArrayUnsorted) - 1) / 2];
		}
		else
		{
			zoomIn = false;
			loopEnd = Extensions.get_length(textArrayUnsorted);
			textArray = new string[Extensions.get_length(textArrayUnsorted) / 2];
			timeArray = new float[Extensions.get_length(textArrayUnsorted) / 2];
		}
		int index2 = 0;
		for (int i = 0; i < loopEnd; i += 2)
		{
			textArray[index2] = textArrayUnsorted[i];
			timeArray[index2] = UnityBuiltins.parseInt(textArrayUnsorted[i + 1]);
			index2++;
		}
		showTextNow = true;
	}
	public virtual void showText()
	{
		bgRender.enabled = true;
		bgText.enabled = true;
	}
	public virtual void hideText()
	{
		bgRender.enabled = false;
		bgText.enabled = false;
	}
	public virtual void setText(string str)
	{
		bgText.text = str;
	}
	public virtual void Main()
	{
	}
}
