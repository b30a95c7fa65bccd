/*
 * Holds one level's game state: gem, coin and health counters, the player's saved upgrade levels,
 * the groups of scene objects to reset, the enemy follow slots and the tilt calibration. OnEnable
 * loads the "sval" table through gCodec, fills the status fields, fixes maxHealth and health,
 * removes bonus gems that were already collected and sets achievement end values. During play the
 * gem and health methods update the counters, recompute the score and refresh the HUD. When a
 * level or arena ends, the score is computed before saveGame or saveArena writes it, and those
 * methods fill the scoreScreen fields that the score screen shows. Calibration is started by
 * calibrateDevice and then driven frame by frame from Update.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class levelGlobals : gLevelGlobals
{
	private globals global;

	private Transform playerTransform;

	public TutorialManager tManager;

	public ENV_CTRL envCtrl;

	private survivalFight sfScript;

	/// <summary>
	/// Set in OnEnable from the loaded level index, clamped to the range 0.45 to 0.825.
	/// </summary>
	public float diffLevel;

	/// <summary>
	/// Whole percent of levelScore against levelScoreMax, written only by calcLevelProgress.
	/// </summary>
	public int levelProgress;

	public int appleCount;

	public int appleCrateCount;

	public int appleCountMax;

	public int appleHealCount;

	public int totalGemCount;

	public int totalAchGemCount;

	/// <summary>
	/// Holds the value returned by gCodec.nE with codecVal, so it is read back through gCodec.nD
	/// before it is shown, compared or saved.
	/// </summary>
	public int gemCount;

	public int achGemCount;

	/// <summary>
	/// Kept in the same gCodec.nE form as gemCount, but counts only the arena gem counters.
	/// </summary>
	public int arenaGemCount;

	public int coinCount;

	/// <summary>
	/// Raised once in OnEnable for each of the three bonus gems the save marks as collected for
	/// this level.
	/// </summary>
	public int coinCountRender;

	public int crazyPotionCount;

	/// <summary>
	/// 1 means the first bonus gem of this level is collected; saveGame writes it under the key
	/// "&lt;level&gt;c1", and the other two flags use "c2" and "c3".
	/// </summary>
	public int bonusGem_1;

	public int bonusGem_2;

	public int bonusGem_3;

	public int gemACount;

	public int gemBCount;

	public int gemCCount;

	public int arenaGemACount;

	public int arenaGemBCount;

	public int arenaGemCCount;

	public int gemAValue;

	public int gemBValue;

	public int gemCValue;

	public int gemACountMax;

	public int gemBCountMax;

	public int gemCCountMax;

	/// <summary>
	/// Running total of gem value earned from enemies in this level; calcLevelScore adds it in
	/// unchanged.
	/// </summary>
	public int enemyGemValue;

	public int arenaEnemyGemValue;

	public int levelScore;

	public int levelScoreMax;

	public int totalScore;

	public int health;

	/// <summary>
	/// Filled from heartStatus in OnEnable: 0, 1, 2 and 3 give 6, 8, 10 and 12, and any other
	/// status leaves the value set on the component.
	/// </summary>
	public int maxHealth;

	public bool autoRotate;

	public Vector3 autoRotateDir;

	public TextAsset levelText;

	public int itemsUnlocked;

	/// <summary>
	/// Resting tilt value. It comes from PlayerPrefs "calibration", or from setCalibration after a
	/// calibration run.
	/// </summary>
	public float calibrationZ;

	/// <summary>
	/// 1 when the calibration uses the x average and 0 when it uses the z average, as decided in
	/// setCalibration.
	/// </summary>
	public int xAxisUsed;

	public GameObject[] activateObject;

	public GameObject[] resetObject;

	/// <summary>
	/// Objects told to reset by resetObjectsBefore; only the ones active at that moment get the
	/// message.
	/// </summary>
	public GameObject[] resetObjectBefore;

	public GameObject[] resetObjectInstant;

	/// <summary>
	/// Destroyed in OnEnable once the "storyScore" table holds an entry for this level, which
	/// happens once the level has been finished before.
	/// </summary>
	public GameObject[] destroyOnReplay;

	public float addClippingPlane;

	/// <summary>
	/// Filled at runtime through addObjectToActivate and never cleared here, so every object pushed
	/// stays on the list for later resets.
	/// </summary>
	private UnityScript.Lang.Array specialObjectsToActivate = new UnityScript.Lang.Array();

	private UnityScript.Lang.Array specialObjectsToReset = new UnityScript.Lang.Array();

	private GameObject objectsToReset;

	private GameObject crateJumpers;

	private GameObject sbJumpers;

	private GameObject cloudJumpers;

	private GameObject swings;

	private GameObject honeyItems;

	private GameObject fightArena;

	public int movesStatus;

	public int helmetStatus;

	public int fistStatus;

	public int magnetStatus;

	public int heartStatus;

	public int grabStatus;

	public int beltStatus;

	public int luckStatus;

	public int powerSlamStatus;

	public int balloonStatus;

	public int crazyPotionStatus;

	public int reachedLevel;

	public int currentLang;

	/// <summary>
	/// Passed to every gCodec.nE and gCodec.nD call. OnEnable sets it to 1 only when a save table
	/// was loaded.
	/// </summary>
	public int codecVal;

	/// <summary>
	/// Slots for enemies allowed to follow the player. OnEnable creates 3, and newFollowSlot
	/// replaces the array with a new, empty one.
	/// </summary>
	private GameObject[] followSlot;

	/// <summary>
	/// Maps a sound id to the index of the last sound accepted for it; used by isSoundAllowed and
	/// setNewSound.
	/// </summary>
	private Hashtable soundBuffer;

	private int[] soundIdBuffer;

	public bool introAborted;

	public bool resetTilt;

	/// <summary>
	/// The four scoreScreen fields are filled by saveGame or saveArena and then passed to the score
	/// screen coroutines.
	/// </summary>
	private int scoreScreenScore;

	private int scoreScreenLevelHighScore;

	private int scoreScreenFbAmount;

	private int scoreScreenCoinCount;

	public int ach_totalCoinCount;

	public bool showAchIconInHud;

	/// <summary>
	/// Multiplier loaded from an integer saved in tenths, so a saved 15 becomes 1.5.
	/// </summary>
	public float achMult = 1f;

	private SaveMeButton saveMeButton;

	private GameObject saveMeShop;

	private bool doCalibration;

	/// <summary>
	/// Sample buffers of 16 entries for calibration, created anew by calibrateDevice; bufferIndex
	/// is the next slot to fill.
	/// </summary>
	private float[] xAcceleration;

	private float[] zAcceleration;

	private int bufferIndex;

	/// <summary>
	/// Seconds since the last calibration sample; a sample is taken once it passes 0.05.
	/// </summary>
	private float bufferTimer;

	private int cSoundId;

	/// <summary>
	/// Registers this component's game object as the resource object with the AwardManager
	/// singleton.
	/// </summary>
	public override void Start()
	{
		pririTo.Singleton<AwardManager>.instance.setResourceObject(gameObject);
	}

	public override void OnEnable()
	{
		// The save block further down runs only if this lookup finds a globals component.
		GameObject globalsObject = GameObject.FindWithTag("globals");
		if (globalsObject)
		{
			global = globalsObject.GetComponent(typeof(globals)) as globals;
		}
		pririTo.Singleton<AchievementManager>.instance.messageTarget = base.gameObject;
		soundBuffer = new Hashtable();
		// Throws if no object is tagged "Player", because transform is read from the result of the
		// lookup.
		playerTransform = GameObject.FindWithTag("Player").transform;
		// Pushes the main light's direction, its colour scaled by intensity, and the ambient
		// colour into global shader values. It then turns off the light's shadows and limits the
		// light to layers 15 to 18 and 20 to 22, leaving out layer 19.
		GameObject mainLight = GameObject.FindWithTag("mainLight");
		if (mainLight != null)
		{
			Shader.SetGlobalVector("_LightVec", mainLight.transform.forward);
			Shader.SetGlobalColor("_LightColor", mainLight.light.color * mainLight.light.intensity);
			Shader.SetGlobalColor("_AmbientColor", RenderSettings.ambientLight);
			mainLight.light.shadows = LightShadows.None;
			int layer15Mask = 1 << 15;
			int layer16Mask = 1 << 16;
			int layer17Mask = 1 << 17;
			int layer18Mask = 1 << 18;
			int layer20Mask = 1 << 20;
			int layer21Mask = 1 << 21;
			int layer22Mask = 1 << 22;
			int lightCullingMask = layer15Mask | layer16Mask | layer17Mask | layer20Mask | layer21Mask | layer22Mask | layer18Mask;
			mainLight.light.cullingMask = lightCullingMask;
		}
		Shader.SetGlobalFloat("_Fade", 1f);
		// -1 is Unity's never-sleep setting, so the screen stays on while the level runs.
		Screen.sleepTimeout = -1;
		// The bonus flags and the enemy total are cleared first, so a level with no save data
		// starts with nothing collected.
		bonusGem_1 = 0;
		bonusGem_2 = 0;
		bonusGem_3 = 0;
		enemyGemValue = 0;
		Hashtable savedValues = gCodec.load("sval");
		if (savedValues != null && global)
		{
			// The per-level counters start at zero, and gemCount is passed through gCodec.nE at
			// the end of this block.
			gemCount = 0;
			coinCount = 0;
			achGemCount = 0;
			if (savedValues.Contains("totalGemCount"))
			{
				totalGemCount = UnityBuiltins.parseInt(savedValues["totalGemCount"].ToString());
			}
			if (savedValues.Contains("reachedLevel"))
			{
				reachedLevel = UnityBuiltins.parseInt(savedValues["reachedLevel"].ToString());
			}
			if (savedValues.Contains("coinCountAch"))
			{
				ach_totalCoinCount = UnityBuiltins.parseInt(savedValues["coinCountAch"].ToString());
			}
			if (savedValues.Contains("movesSt"))
			{
				movesStatus = UnityBuiltins.parseInt(savedValues["movesSt"].ToString());
			}
			if (savedValues.Contains("helmetSt"))
			{
				helmetStatus = UnityBuiltins.parseInt(savedValues["helmetSt"].ToString());
			}
			if (savedValues.Contains("fistSt"))
			{
				fistStatus = UnityBuiltins.parseInt(savedValues["fistSt"].ToString());
			}
			// When the golden gloves value is 1, the fist status is forced to 4 through
			// global.levelG. A tutorial level later sets the fist status back to 0.
			if (pririTo.Singleton<ValueManagerIO>.instance.GetValue("useGoldenGloves") == 1)
			{
				global.levelG.fistStatus = 4;
			}
			if (savedValues.Contains("magnetSt"))
			{
				magnetStatus = UnityBuiltins.parseInt(savedValues["magnetSt"].ToString());
			}
			if (savedValues.Contains("heartSt"))
			{
				heartStatus = UnityBuiltins.parseInt(savedValues["heartSt"].ToString());
			}
			if (savedValues.Contains("grabSt"))
			{
				grabStatus = UnityBuiltins.parseInt(savedValues["grabSt"].ToString());
			}
			if (savedValues.Contains("beltSt"))
			{
				beltStatus = UnityBuiltins.parseInt(savedValues["beltSt"].ToString());
			}
			if (savedValues.Contains("luckSt"))
			{
				luckStatus = UnityBuiltins.parseInt(savedValues["luckSt"].ToString());
			}
			if (savedValues.Contains("powerSlamSt"))
			{
				powerSlamStatus = UnityBuiltins.parseInt(savedValues["powerSlamSt"].ToString());
			}
			if (savedValues.Contains("balloonSt"))
			{
				balloonStatus = UnityBuiltins.parseInt(savedValues["balloonSt"].ToString());
			}
			if (savedValues.Contains("crazyPotionSt"))
			{
				crazyPotionStatus = UnityBuiltins.parseInt(savedValues["crazyPotionSt"].ToString());
			}
			if (savedValues.Contains("crazyPotionCount"))
			{
				crazyPotionCount = UnityBuiltins.parseInt(savedValues["crazyPotionCount"].ToString());
			}
			if (savedValues.Contains("achMult"))
			{
				// The stored integer is in tenths: 15 gives 1.5.
				achMult = (float)UnityBuiltins.parseInt(savedValues["achMult"].ToString()) / 10f;
			}
			int achHint = 0;
			if (savedValues.Contains("achHint"))
			{
				achHint = UnityBuiltins.parseInt(savedValues["achHint"].ToString());
			}
			if (achHint == 1)
			{
				pririTo.Singleton<AchievementManager>.instance.activateAchievementManager();
			}
			else
			{
				pririTo.Singleton<AchievementManager>.instance.deactivateAchievementManager();
			}
			// Once the hint has been given, every level from 1 to 35 shows the icon. Before that,
			// only levels 3 to 35 do, and the first of them saves achHint as 1. For example, level
			// 3 with achHint 0 turns the manager on, saves the hint and sets showAchIconInHud.
			// Level 1 with achHint 0 leaves the manager off.
			int achIconLevelThreshold = 2;
			if (achHint == 1)
			{
				achIconLevelThreshold = 0;
			}
			Debug.Log(RuntimeServices.op_Addition("achHint ", achHint));
			int loadedLevel = LevelIndexManager.loadedLevel;
			if (loadedLevel > achIconLevelThreshold && loadedLevel <= 35)
			{
				pririTo.Singleton<AchievementManager>.instance.activateAchievementManager();
				if (achHint == 0)
				{
					Debug.Log("achHint set!");
					gCodec.createNewTable();
					gCodec.addValue("achHint", 1);
					gCodec.save("sval");
				}
				showAchIconInHud = true;
			}
			currentLang = langManager.getLangID();
			codecVal = 1;
			// These checks must come before health is filled, since health is set from maxHealth.
			if (heartStatus == 0)
			{
				maxHealth = 6;
			}
			if (heartStatus == 1)
			{
				maxHealth = 8;
			}
			if (heartStatus == 2)
			{
				maxHealth = 10;
			}
			if (heartStatus == 3)
			{
				maxHealth = 12;
			}
			health = maxHealth;
			// This named level starts one point below full health, for example 5 of 6.
			if (LevelIndexManager.loadedLevelName == "First_Spankos")
			{
				health = (int)Mathf.Round(maxHealth - 1);
			}
			// Bonus gems already collected on an earlier run are marked again here, so they stay
			// set when saveGame writes the flags back.
			if (savedValues.Contains(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "c1")) && RuntimeServices.EqualityOperator(savedValues[RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "c1")], 1))
			{
				coinCountRender++;
				bonusGem_1 = 1;
			}
			if (savedValues.Contains(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "c2")) && RuntimeServices.EqualityOperator(savedValues[RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "c2")], 1))
			{
				coinCountRender++;
				bonusGem_2 = 1;
			}
			if (savedValues.Contains(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "c3")) && RuntimeServices.EqualityOperator(savedValues[RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "c3")], 1))
			{
				coinCountRender++;
				bonusGem_3 = 1;
			}
			// Both counters end this block in gCodec.nE form, which is what getGemCount and
			// saveGame read through gCodec.nD.
			totalGemCount = gCodec.nE(totalGemCount, codecVal);
			gemCount = gCodec.nE(gemCount, codecVal);
		}
		// Bonus gems already collected are removed from the scene and counted toward the score
		// screen's coin total right away.
		if (bonusGem_1 == 1)
		{
			GameObject bonusGem1Object = GameObject.FindWithTag("bG_1");
			if (bonusGem1Object != null)
			{
				UnityEngine.Object.Destroy(bonusGem1Object);
			}
			scoreScreenCoinCount++;
		}
		if (bonusGem_2 == 1)
		{
			GameObject bonusGem2Object = GameObject.FindWithTag("bG_2");
			if (bonusGem2Object != null)
			{
				UnityEngine.Object.Destroy(bonusGem2Object);
			}
			scoreScreenCoinCount++;
		}
		if (bonusGem_3 == 1)
		{
			GameObject bonusGem3Object = GameObject.FindWithTag("bG_3");
			if (bonusGem3Object != null)
			{
				UnityEngine.Object.Destroy(bonusGem3Object);
			}
			scoreScreenCoinCount++;
		}
		SetGemValues();
		if (global.tutorial)
		{
			fistStatus = 0;
		}
		itemsUnlocked = 100;
		objectsToReset = GameObject.Find("objectsToReset");
		crateJumpers = GameObject.Find("crateJumpers");
		sbJumpers = GameObject.Find("sbJumpers");
		cloudJumpers = GameObject.Find("cloudJumpers");
		swings = GameObject.Find("Swings");
		honeyItems = GameObject.Find("honeyItems");
		fightArena = GameObject.Find("fightArena");
		if (destroyOnReplay.Length != 0)
		{
			Hashtable storyScores = gCodec.load("storyScore");
			if (storyScores != null && storyScores.Contains(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "s")))
			{
				GameObject[] replayObjects = destroyOnReplay;
				foreach (GameObject go in replayObjects)
				{
					if (RuntimeServices.ToBool(go))
					{
						UnityEngine.Object.Destroy(go);
					}
				}
			}
		}
		// The division is in floating point. Level 1 gives 0.325, clamped up to 0.45; level 4
		// gives 0.7; level 5 and above give 0.825.
		float levelIndex = LevelIndexManager.loadedLevel;
		diffLevel = Mathf.Clamp(0.2f + levelIndex / 8f, 0.45f, 0.825f);
		calibrationZ = PlayerPrefs.GetFloat("calibration", -1f);
		xAxisUsed = PlayerPrefs.GetInt("xAxisUsed", -1);
		// A missing or zero stored calibration falls back to -0.65 on the x axis.
		if (calibrationZ == -1f || calibrationZ == 0f)
		{
			calibrationZ = -0.65f;
			xAxisUsed = 1;
		}
		followSlot = new GameObject[3];
		soundIdBuffer = new int[2];
		soundIdBuffer[0] = -1;
		soundIdBuffer[1] = -1;
		global.gHud.enabled = true;
		// In an arena, a saved "arenaHealth" replaces the full health set above, so health carries
		// over between arena rounds.
		if (global.arenaFight)
		{
			GameObject survivalFightObject = GameObject.Find("SURVIVAL FIGHT");
			sfScript = survivalFightObject.GetComponent(typeof(survivalFight)) as survivalFight;
			if (savedValues != null && savedValues.Contains("arenaHealth"))
			{
				health = UnityBuiltins.parseInt(savedValues["arenaHealth"].ToString());
			}
		}
		// The end value for the gem achievements is the number of gem objects tagged gemA, gemB
		// and gemC when the level starts.
		if (pririTo.Singleton<AchievementManager>.instance.isLevelIndexAchievementIndex("gemCollectorAll") || pririTo.Singleton<AchievementManager>.instance.isLevelIndexAchievementIndex("gemCollectorAll2"))
		{
			GameObject[] gemsA = GameObject.FindGameObjectsWithTag("gemA");
			GameObject[] gemsB = GameObject.FindGameObjectsWithTag("gemB");
			GameObject[] gemsC = GameObject.FindGameObjectsWithTag("gemC");
			int endValue = gemsA.Length + gemsB.Length + gemsC.Length;
			pririTo.Singleton<AchievementManager>.instance.setEndValue("gemCollectorAll", endValue);
			pririTo.Singleton<AchievementManager>.instance.setEndValue("gemCollectorAll2", endValue);
		}
		pririTo.Singleton<AchievementManager>.instance.setEndValue("enemyDestroyer", global.getEnemyCount());
		pririTo.Singleton<AchievementManager>.instance.setEndValue("enemyDestroyer2", global.getEnemyCount());
		pririTo.Singleton<AchievementManager>.instance.setEndValue("dontHurtEnemy", global.getEnemyCount());
	}

	/// <summary>
	/// Each gem value doubles when the value manager's gemDoublerFlag is 1: normally A, B and C
	/// give 1, 5 and 10, and with the flag they give 2, 10 and 20.
	/// </summary>
	public override void SetGemValues()
	{
		int gemMultiplier = 1;
		if (pririTo.Singleton<ValueManagerIO>.instance.GetValue("gemDoublerFlag") == 1)
		{
			gemMultiplier = 2;
		}
		gemAValue = 1 * gemMultiplier;
		gemBValue = 5 * gemMultiplier;
		gemCValue = 10 * gemMultiplier;
	}

	/// <summary>
	/// The multiplier is stored before global.adaptEnemyGemValue runs, so that method can read the
	/// new value.
	/// </summary>
	public override void setAchMult(float mult)
	{
		achMult = mult;
		global.adaptEnemyGemValue();
	}

	public override int getGemCount()
	{
		return gCodec.nD(gemCount, codecVal);
	}

	public override int getArenaGemCount()
	{
		return gCodec.nD(arenaGemCount, codecVal);
	}

	/// <summary>
	/// Only achGemCount is raised here; the HUD refresh that follows reads whatever it displays
	/// itself.
	/// </summary>
	public override void add_totalGemCount(int addValue)
	{
		achGemCount += addValue;
		global.gHud.updateGemCount();
	}

	public override void add_coinCount(int addValue)
	{
		global.gHud.updateCoinCount();
	}

	public override void add_crazyPotionCount(int addValue)
	{
		crazyPotionCount += addValue;
		global.gHud.updateCrazyPotionCount();
	}

	public override void newFollowSlot(int count)
	{
		followSlot = new GameObject[count];
	}

	/// <summary>
	/// Goes through the slots in order. A free slot is given to the enemy and the method returns
	/// true; a slot already holding the enemy also returns true. An occupant whose squared distance
	/// to the player is 32 or more also returns true, without storing the enemy. It returns false
	/// only when every slot holds a different enemy within that distance.
	/// </summary>
	public override bool checklFollowSlot(GameObject enemy)
	{
		for (int i = 0; i < followSlot.Length; i++)
		{
			if (followSlot[i] == null)
			{
				followSlot[i] = enemy;
				return true;
			}
			GameObject slotOccupant = followSlot[i];
			if (slotOccupant.GetInstanceID() == enemy.GetInstanceID())
			{
				return true;
			}
			float sqrMagnitude = (playerTransform.position - slotOccupant.transform.position).sqrMagnitude;
			if (!(sqrMagnitude < 32f))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Compares by instance ID and clears every slot that holds the enemy. It returns at once if
	/// the array was never created.
	/// </summary>
	public override void clearFollowSlot(GameObject enemy)
	{
		if (RuntimeServices.op_Equality(followSlot, null))
		{
			return;
		}
		for (int i = 0; i < followSlot.Length; i++)
		{
			if (followSlot[i] != null)
			{
				GameObject slotOccupant = followSlot[i];
				if (slotOccupant.GetInstanceID() == enemy.GetInstanceID())
				{
					followSlot[i] = null;
				}
			}
		}
	}

	/// <summary>
	/// The order matters. The score and gems are computed before saveGame reads gemCount, and
	/// saveGame fills the scoreScreen fields before openGameScore receives them.
	/// </summary>
	public override IEnumerator levelFinished()
	{
		Resources.UnloadUnusedAssets();
		yield return new WaitForSeconds(0.25f);
		global.gHud.hideStickIndicator();
		global.pauseOn();
		calcLevelScore();
		calcLevelGems();
		pririTo.Singleton<pririTo.RateManager>.instance.AddRateEvent(1);
		saveGame();
		StartCoroutine(global.openGameScore(scoreScreenScore, scoreScreenLevelHighScore, scoreScreenFbAmount, scoreScreenCoinCount));
		pririTo.Singleton<AchievementManager>.instance.checkOnLevelEnd();
		pririTo.Singleton<cGlobals>.instance.LogEventWithLevelData("Game_LevelFinished");
	}

	/// <summary>
	/// The saved round is rounded down to a multiple of 10: round 27 gives 7 as the remainder, so
	/// round 20 is saved. saveArena is passed true, so health is refilled.
	/// </summary>
	private void arenaFinished()
	{
		global.pauseOn();
		calcLevelScore();
		int round = sfScript.getRound();
		int roundRemainder = round % 10;
		round -= roundRemainder;
		saveArena(round, true);
		StartCoroutine(global.openArenaGameScore(scoreScreenScore, scoreScreenLevelHighScore, 5000, scoreScreenCoinCount));
	}

	public override void resetObjectsBefore()
	{
		if (resetObjectBefore.Length != 0)
		{
			int i = 0;
			GameObject[] targets = resetObjectBefore;
			while (i < targets.Length)
			{
				GameObject target = targets[i];
				if (target && target.active)
				{
					target.BroadcastMessage("resetObject", SendMessageOptions.DontRequireReceiver);
				}
				i++;
			}
		}
	}

	/// <summary>
	/// Turns the reset lists, the pushed special objects and the jumper groups on again, so a later
	/// active check in resetObjects finds them active.
	/// </summary>
	public override void activateObjectsBeforeReset()
	{
		if (resetObject.Length != 0)
		{
			int i = 0;
			GameObject[] targets = resetObject;
			while (i < targets.Length)
			{
				GameObject target = targets[i];
				if (target)
				{
					target.SetActiveRecursively(true);
				}
				i++;
			}
		}
		if (specialObjectsToActivate.length != 0)
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(specialObjectsToActivate);
			while (enumerator.MoveNext())
			{
				object specialObject = enumerator.Current;
				if (RuntimeServices.ToBool(specialObject))
				{
					GameObject specialTarget = specialObject as GameObject;
					UnityRuntimeServices.Update(enumerator, specialObject);
					specialTarget.SetActiveRecursively(true);
				}
			}
		}
		if (crateJumpers)
		{
			crateJumpers.SetActiveRecursively(true);
		}
		if (crateJumpers)
		{
			crateJumpers.SetActiveRecursively(true);
		}
		if (sbJumpers)
		{
			sbJumpers.SetActiveRecursively(true);
		}
		if (cloudJumpers)
		{
			cloudJumpers.SetActiveRecursively(true);
		}
		if (objectsToReset)
		{
			objectsToReset.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// Activates the activateObject list and the pushed objects first, then sends "resetObject" to
	/// the reset lists and groups. Groups get the message only when they have children, but
	/// fightArena always gets it. DontRequireReceiver means children without a handler are skipped
	/// without an error.
	/// </summary>
	public override void resetObjects()
	{
		if (activateObject.Length != 0)
		{
			int i = 0;
			GameObject[] activateTargets = activateObject;
			while (i < activateTargets.Length)
			{
				GameObject activateTarget = activateTargets[i];
				if (activateTarget)
				{
					activateTarget.SetActiveRecursively(true);
				}
				i++;
			}
		}
		if (specialObjectsToActivate.length != 0)
		{
			IEnumerator activateEnumerator = UnityRuntimeServices.GetEnumerator(specialObjectsToActivate);
			while (activateEnumerator.MoveNext())
			{
				object specialActivateObject = activateEnumerator.Current;
				if (RuntimeServices.ToBool(specialActivateObject))
				{
					GameObject specialActivateTarget = specialActivateObject as GameObject;
					UnityRuntimeServices.Update(activateEnumerator, specialActivateObject);
					specialActivateTarget.SetActiveRecursively(true);
				}
			}
		}
		if (resetObject.Length != 0)
		{
			int j = 0;
			GameObject[] resetTargets = resetObject;
			while (j < resetTargets.Length)
			{
				GameObject resetTarget = resetTargets[j];
				if (resetTarget && resetTarget.active)
				{
					resetTarget.BroadcastMessage("resetObject", SendMessageOptions.DontRequireReceiver);
				}
				j++;
			}
		}
		if (specialObjectsToReset.length != 0)
		{
			IEnumerator resetEnumerator = UnityRuntimeServices.GetEnumerator(specialObjectsToReset);
			while (resetEnumerator.MoveNext())
			{
				object specialResetObject = resetEnumerator.Current;
				if (!RuntimeServices.ToBool(specialResetObject))
				{
					continue;
				}
				GameObject specialResetTarget = specialResetObject as GameObject;
				UnityRuntimeServices.Update(resetEnumerator, specialResetObject);
				if (specialResetTarget.active)
				{
					specialResetTarget.BroadcastMessage("resetObject", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		if (crateJumpers && crateJumpers.transform.childCount != 0)
		{
			crateJumpers.BroadcastMessage("resetObject", SendMessageOptions.DontRequireReceiver);
		}
		if (sbJumpers && sbJumpers.transform.childCount != 0)
		{
			sbJumpers.BroadcastMessage("resetObject", SendMessageOptions.DontRequireReceiver);
		}
		if (cloudJumpers && cloudJumpers.transform.childCount != 0)
		{
			cloudJumpers.BroadcastMessage("resetObject", SendMessageOptions.DontRequireReceiver);
		}
		if (swings && swings.transform.childCount != 0)
		{
			swings.BroadcastMessage("resetObject", SendMessageOptions.DontRequireReceiver);
		}
		if (fightArena)
		{
			fightArena.BroadcastMessage("resetObject", SendMessageOptions.DontRequireReceiver);
		}
		if (objectsToReset && objectsToReset.transform.childCount != 0)
		{
			objectsToReset.BroadcastMessage("resetObject", SendMessageOptions.DontRequireReceiver);
		}
	}

	public override void addObjectToActivate(GameObject obj)
	{
		specialObjectsToActivate.Push(obj);
	}

	public override void addObjectToReset(GameObject obj)
	{
		specialObjectsToReset.Push(obj);
	}

	/// <summary>
	/// Unlike resetObjectsBefore, this sends the message to every target that exists, active or
	/// not.
	/// </summary>
	public override void resetObjectsInstant()
	{
		if (resetObjectInstant.Length != 0)
		{
			int i = 0;
			GameObject[] targets = resetObjectInstant;
			while (i < targets.Length)
			{
				GameObject target = targets[i];
				if (target)
				{
					target.BroadcastMessage("resetObject", SendMessageOptions.DontRequireReceiver);
				}
				i++;
			}
		}
	}

	public override void addApple()
	{
		addHealth(1);
	}

	public override void addAppleCrate()
	{
		addHealth(3);
	}

	/// <summary>
	/// Adding maxHealth always brings health back to full, because addHealth caps the result.
	/// </summary>
	public override void addMaxHealth()
	{
		addHealth(maxHealth);
	}

	public override void addCrazyPotion()
	{
		crazyPotionCount++;
		global.gHud.updateCrazyPotionCount();
	}

	public override void subCrazyPotion()
	{
		crazyPotionCount--;
		global.gHud.updateCrazyPotionCount();
	}

	/// <summary>
	/// Does nothing at full health, and then the HUD is not updated either. Otherwise it adds the
	/// value and caps it: with health 7 of 8, a crate's 3 gives 10, which is capped to 8.
	/// </summary>
	private void addHealth(int healValue)
	{
		if (health < maxHealth)
		{
			health += healValue;
			if (health > maxHealth)
			{
				health = maxHealth;
			}
			global.gHud.setHudHeader(health);
		}
	}

	public override void QuickShopClosed()
	{
		Debug.Log("QuickShopClosed");
		global.openGameOverMenu();
	}

	/// <summary>
	/// Removes the shop object and shows a new five-second save-me button on this game object.
	/// </summary>
	public override void PurchaseSucceeded()
	{
		UnityEngine.Object.Destroy(saveMeShop);
		saveMeButton = SaveMeButton.Create(5f, base.gameObject);
	}

	public override void PurchaseCancelled()
	{
	}

	public override void PurchaseFailed()
	{
	}

	/// <summary>
	/// Refills health, sets the player to go crazy after respawning and starts the respawn. The
	/// button is disabled right away and destroyed after 0.75 seconds, and then the HUD header
	/// comes back.
	/// </summary>
	public override IEnumerator RespawnAfterSaveMePurchase()
	{
		addMaxHealth();
		global.playerCtrl.getCrazyAfterRespawn = true;
		StartCoroutine(global.playerCtrl.respawnPlayer(0.25f, 1.5f, false));
		saveMeButton.enabled = false;
		yield return new WaitForSeconds(0.75f);
		saveMeButton.Destroy();
		global.gHud.showHudHeader();
	}

	/// <summary>
	/// Runs when the save-me offer runs out, and clears the golden gloves value. With no lives
	/// left, it flags the medi-kit view for the map and leaves the level; otherwise it opens the
	/// game-over menu.
	/// </summary>
	public override void SaveMeButtonElapsed()
	{
		Debug.Log("SaveMeButtonElapsed");
		pririTo.Singleton<ValueManagerIO>.instance.SetValue("useGoldenGloves", 0);
		pririTo.Singleton<ValueManagerIO>.instance.SaveValues();
		if (pririTo.Singleton<LifeManager>.instance.GetLifeCount() == 0)
		{
			pririTo.Singleton<pririTo.GlobalValueManager>.instance.SetData("showMediKitViewInGameMap", "1");
			StartCoroutine(global.exitLevelNow());
		}
		else
		{
			global.openGameOverMenu();
		}
	}

	/// <summary>
	/// The level named "Tutorial" never costs health. Elsewhere health stops at 0. At 0 the game
	/// pauses, the HUD header hides, and after one second the five-second save-me button appears.
	/// </summary>
	public override IEnumerator subtractHealth()
	{
		if (LevelIndexManager.loadedLevelName == "Tutorial")
		{
			yield break;
		}
		pririTo.Singleton<AchievementManager>.instance.setConditionValue("dontHurtYourself", false);
		if (health > 0)
		{
			health--;
		}
		global.gHud.setHudHeader(health);
		if (health <= 0)
		{
			pririTo.Singleton<cGlobals>.instance.LogEventWithLevelData("Game_FinalDeath");
			global.gamePause = true;
			global.gHud.hideHudHeader();
			yield return new WaitForSeconds(1f);
			saveMeButton = SaveMeButton.Create(5f, base.gameObject);
		}
	}

	/// <summary>
	/// For example, with values 1, 5 and 10, counts of 10, 2 and 1, and 5 from enemies, the score
	/// is 10 + 10 + 10 + 5 = 35.
	/// </summary>
	public override void calcLevelScore()
	{
		levelScore = gemAValue * gemACount + gemBValue * gemBCount + gemCValue * gemCCount + enemyGemValue;
		totalScore = levelScore;
	}

	/// <summary>
	/// Called at the end of saveArena, so counts that were saved are not added again by the next
	/// arena save; it also clears coinCount.
	/// </summary>
	public override void clearArenaValues()
	{
		arenaGemACount = 0;
		arenaGemBCount = 0;
		arenaGemCCount = 0;
		arenaEnemyGemValue = 0;
		coinCount = 0;
	}

	/// <summary>
	/// Gives the same sum as calcLevelScore, stored through gCodec.nE so getGemCount and the save
	/// methods can read it.
	/// </summary>
	public override void calcLevelGems()
	{
		gemCount = gCodec.nE(gemAValue * gemACount + gemBValue * gemBCount + gemCValue * gemCCount + enemyGemValue, codecVal);
	}

	public override void calcArenaGems()
	{
		arenaGemCount = gCodec.nE(gemAValue * arenaGemACount + gemBValue * arenaGemBCount + gemCValue * arenaGemCCount + arenaEnemyGemValue, codecVal);
	}

	/// <summary>
	/// With a levelScore of 45 and a maximum of 60 the result is 75. When the maximum is 0, the old
	/// value is kept.
	/// </summary>
	public override void calcLevelProgress()
	{
		float score = 0f;
		float maxScore = 0f;
		score = levelScore;
		maxScore = levelScoreMax;
		if (maxScore != 0f)
		{
			levelProgress = (int)Mathf.Floor(score / maxScore * 100f);
		}
	}

	/// <summary>
	/// The value counts toward both the story and the arena totals. One kill shows the value; a
	/// multi-kill shows "x" and the count with the combo flag set.
	/// </summary>
	public override void addGemByEnemyValue(int gemValue, int killCount, Vector3 enemyPos)
	{
		enemyGemValue += gemValue;
		arenaEnemyGemValue += gemValue;
		if (killCount == 1)
		{
			global.gHud.showEnemyScoreHint(gemValue.ToString(), enemyPos, false);
		}
		else
		{
			global.gHud.showEnemyScoreHint(RuntimeServices.op_Addition("x", killCount.ToString()), enemyPos, true);
		}
		calcLevelScore();
		calcLevelGems();
		global.gHud.updateGemCount();
	}

	/// <summary>
	/// Same counting as addGemByType, but without the sound and without the achievement counts. An
	/// unknown type changes no count, but the score is still recomputed and the HUD refreshed.
	/// </summary>
	public override void addGemByTypeNoSound(string gemType)
	{
		switch (gemType)
		{
		case "gemA":
			gemACount++;
			arenaGemACount++;
			global.gHud.showScoreHint(gemAValue.ToString());
			break;
		case "gemB":
			gemBCount++;
			arenaGemBCount++;
			global.gHud.showScoreHint(gemBValue.ToString());
			break;
		case "gemC":
			gemCCount++;
			arenaGemCCount++;
			global.gHud.showScoreHint(gemCValue.ToString());
			break;
		}
		calcLevelScore();
		calcLevelGems();
		global.gHud.updateGemCount();
	}

	public override void addGemByType(string gemType)
	{
		switch (gemType)
		{
		case "gemA":
			gemACount++;
			arenaGemACount++;
			global.gHud.showScoreHint(gemAValue.ToString());
			global.sController.playSound("gem");
			break;
		case "gemB":
			gemBCount++;
			arenaGemBCount++;
			global.gHud.showScoreHint(gemBValue.ToString());
			global.sController.playSound("gem");
			break;
		case "gemC":
			gemCCount++;
			arenaGemCCount++;
			global.gHud.showScoreHint(gemCValue.ToString());
			global.sController.playSound("gem");
			break;
		}
		// These counts go up for any gemType passed in, known or not.
		pririTo.Singleton<AchievementManager>.instance.addCount("gemCollectorAll");
		pririTo.Singleton<AchievementManager>.instance.addCount("gemCollectorAll2");
		calcLevelScore();
		calcLevelGems();
		global.gHud.updateGemCount();
	}

	/// <summary>
	/// Counts only the story gemA counter, not the arena one.
	/// </summary>
	public override void addGemByApple()
	{
		gemACount++;
		global.gHud.showScoreHint(gemAValue.ToString());
		calcLevelScore();
		calcLevelGems();
		global.gHud.updateGemCount();
	}

	/// <summary>
	/// Skips a zero score. On iPhone the posted value is multiplied by 100, so 35 is posted as
	/// 3500; elsewhere 35 is posted. The leaderboard id depends on freeSuffix.
	/// </summary>
	private void postStoryScore()
	{
		if (totalScore == 0)
		{
			return;
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (pririTo.Singleton<Preferences>.instance.freeSuffix)
			{
				pririTo.Singleton<GameServiceManager>.instance.PostScore(totalScore * 100, "crazyhedgyfree_story");
			}
			else
			{
				pririTo.Singleton<GameServiceManager>.instance.PostScore(totalScore * 100, "crazyhedgy_story");
			}
		}
		else if (pririTo.Singleton<Preferences>.instance.freeSuffix)
		{
			pririTo.Singleton<GameServiceManager>.instance.PostScore(totalScore, "crazyhedgyfree_story");
		}
		else
		{
			pririTo.Singleton<GameServiceManager>.instance.PostScore(totalScore, "crazyhedgy_story");
		}
	}

	/// <summary>
	/// Adds up every entry in the "storyScore" table, one best score per level, and returns 0 when
	/// the table cannot be loaded.
	/// </summary>
	public override int getTotalScore()
	{
		Hashtable storyScores = gCodec.load("storyScore");
		if (storyScores != null)
		{
			int scoreSum = 0;
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(storyScores.Keys);
			while (enumerator.MoveNext())
			{
				object keyObject = enumerator.Current;
				string key = keyObject.ToString();
				UnityRuntimeServices.Update(enumerator, keyObject);
				int entryScore = UnityBuiltins.parseInt(storyScores[key].ToString());
				scoreSum += entryScore;
				print(RuntimeServices.op_Addition("scoreEntry: ", entryScore));
			}
			return scoreSum;
		}
		return 0;
	}

	private void postArenaScore(int arenaScore)
	{
	}

	/// <summary>
	/// Adds this level's gems, read through gCodec.nD, to the saved totalGemCount and writes it
	/// back to "sval".
	/// </summary>
	public override void saveGems()
	{
		Hashtable savedValues = gCodec.load("sval");
		int savedTotalGemCount = 0;
		if (savedValues != null && savedValues.Contains("totalGemCount"))
		{
			savedTotalGemCount = UnityBuiltins.parseInt(savedValues["totalGemCount"].ToString());
		}
		savedTotalGemCount += gCodec.nD(gemCount, codecVal);
		gCodec.createNewTable();
		gCodec.addValue("totalGemCount", savedTotalGemCount);
		gCodec.save("sval");
	}

	/// <summary>
	/// Does nothing while an object named "crazyPotion" is in the scene; otherwise it loads the
	/// level with the next index.
	/// </summary>
	public override void loadNextLevel()
	{
		GameObject crazyPotionObject = GameObject.Find("crazyPotion");
		if (crazyPotionObject)
		{
			return;
		}
		int nextLevelIndex = LevelIndexManager.loadedLevel + 1;
		string levelNameByIndex = pririTo.Singleton<LevelIndexManager>.instance.getLevelNameByIndex(nextLevelIndex);
		Application.LoadLevel(levelNameByIndex);
	}

	/// <summary>
	/// Loads "sval" with defaults for missing keys. It adds this run's gems and coins, raises csv,
	/// and raises fbMult and levelsPlayed except in the tutorial and hub levels. Then it writes a
	/// new table and updates this level's best score in "storyScore".
	/// </summary>
	public override void saveGame()
	{
		cAchievementDefinition.saveData();
		TimerManager.saveTimers();
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			pririTo.Singleton<AchievementManager>.instance.synchAchievementsWithGameCenter();
		}
		Hashtable savedValues = gCodec.load("sval");
		int savedTotalGemCount = 0;
		int savedCoinCount = 0;
		int ncc = 0;
		// Defaults to 1 when nothing is saved, so the first finished level counts as reached.
		int savedReachedLevel = 1;
		int fbMult = 0;
		int csv = 0;
		int levelsPlayed = 0;
		int btS = 0;
		if (savedValues != null)
		{
			if (savedValues.Contains("totalGemCount"))
			{
				savedTotalGemCount = UnityBuiltins.parseInt(savedValues["totalGemCount"].ToString());
			}
			if (savedValues.Contains("coinCount"))
			{
				savedCoinCount = UnityBuiltins.parseInt(savedValues["coinCount"].ToString());
			}
			if (savedValues.Contains("ncc"))
			{
				ncc = UnityBuiltins.parseInt(savedValues["ncc"].ToString());
			}
			if (savedValues.Contains("reachedLevel"))
			{
				savedReachedLevel = UnityBuiltins.parseInt(savedValues["reachedLevel"].ToString());
			}
			if (savedValues.Contains("fbMult"))
			{
				fbMult = UnityBuiltins.parseInt(savedValues["fbMult"].ToString());
			}
			if (savedValues.Contains("lPlayed"))
			{
				levelsPlayed = UnityBuiltins.parseInt(savedValues["lPlayed"].ToString());
			}
			if (savedValues.Contains("csv"))
			{
				csv = UnityBuiltins.parseInt(savedValues["csv"].ToString());
			}
			if (savedValues.Contains("btS"))
			{
				btS = UnityBuiltins.parseInt(savedValues["btS"].ToString());
			}
		}
		savedTotalGemCount += gCodec.nD(gemCount, codecVal);
		savedCoinCount += coinCount;
		scoreScreenCoinCount += coinCount;
		csv++;
		if (LevelIndexManager.loadedLevelName != "Tutorial" && LevelIndexManager.loadedLevelName != "Heimat" && LevelIndexManager.loadedLevelName != "Tutorial_Slide" && LevelIndexManager.loadedLevelName != "Tutorial_Grab" && LevelIndexManager.loadedLevelName != "Tutorial_Uppercut")
		{
			fbMult++;
			levelsPlayed++;
		}
		// The cap holds the score-screen amount at no more than 5000 + 1500 × 30 = 50000; for
		// example, fbMult 3 gives 9500.
		if (fbMult > 30)
		{
			fbMult = 30;
		}
		scoreScreenFbAmount = 5000 + 1500 * fbMult;
		gCodec.createNewTable();
		// btS moves forward in steps: finishing "Tutorial" sets it to 1. Finishing "First_Spankos"
		// at 1 raises the gem total to at least 50 and sets it to 2.
		if (LevelIndexManager.loadedLevelName == "Tutorial")
		{
			gCodec.addValue("btC", 1);
			gCodec.addValue("nextLevel", 1);
			if (btS == 0)
			{
				gCodec.addValue("btS", 1);
			}
		}
		if (LevelIndexManager.loadedLevelName == "First_Spankos" && btS == 1)
		{
			if (savedTotalGemCount < 50)
			{
				savedTotalGemCount = 50;
			}
			gCodec.addValue("btS", 2);
		}
		gCodec.addValue("totalGemCount", savedTotalGemCount);
		gCodec.addValue("coinCount", savedCoinCount);
		gCodec.addValue("crazyPotionCount", crazyPotionCount);
		gCodec.addValue("fbMult", fbMult);
		gCodec.addValue("lPlayed", levelsPlayed);
		gCodec.addValue("csv", csv);
		gCodec.addValue("coinCountAch", ach_totalCoinCount);
		// Heimat and The_Last_Fight write no nextLevel; for the tutorial it was set to 1 above.
		// reachedLevel only moves up.
		if (LevelIndexManager.loadedLevelName != "Tutorial" && LevelIndexManager.loadedLevelName != "Heimat" && LevelIndexManager.loadedLevelName != "The_Last_Fight")
		{
			gCodec.addValue("nextLevel", LevelIndexManager.loadedLevel + 1);
			if (LevelIndexManager.loadedLevel >= savedReachedLevel)
			{
				gCodec.addValue("reachedLevel", LevelIndexManager.loadedLevel);
			}
		}
		gCodec.addValue(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "c1"), bonusGem_1);
		gCodec.addValue(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "c2"), bonusGem_2);
		gCodec.addValue(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "c3"), bonusGem_3);
		gCodec.save("sval");
		pririTo.Singleton<ValueManagerIO>.instance.SetValue("useGoldenGloves", 0);
		pririTo.Singleton<ValueManagerIO>.instance.SaveValues();
		Hashtable storyScores = gCodec.load("storyScore");
		// Best scores are kept per level under "<level>s". A run that does not beat the stored
		// score leaves it alone and returns. A run that beats it saves the new score and posts it,
		// and scoreScreenLevelHighScore keeps the old best.
		if (storyScores != null && storyScores.Contains(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "s")))
		{
			int storedHighScore = UnityBuiltins.parseInt(storyScores[RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "s")].ToString());
			scoreScreenScore = gCodec.nD(gemCount, codecVal);
			Debug.Log(RuntimeServices.op_Addition("scoreScreenScore1: ", scoreScreenScore));
			scoreScreenLevelHighScore = storedHighScore;
			if (gCodec.nD(gemCount, codecVal) <= storedHighScore)
			{
				return;
			}
			gCodec.createNewTable();
			gCodec.addValue(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "s"), gCodec.nD(gemCount, codecVal));
			gCodec.save("storyScore");
			if (global.gameScoreObject)
			{
				global.gameScoreObject.SendMessage("showHighScoreTex");
			}
			postStoryScore();
			// The combined score is posted only when this level is at or beyond the level reached
			// before this save.
			if (LevelIndexManager.loadedLevel >= savedReachedLevel)
			{
				pririTo.Singleton<ChFbInterface>.instance.PostLevelScore(scoreScreenScore, getTotalScore(), LevelIndexManager.loadedLevel);
			}
			return;
		}
		// First finish of this level: the score is saved, and the high score on the score screen
		// is 0.
		gCodec.createNewTable();
		gCodec.addValue(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "s"), gCodec.nD(gemCount, codecVal));
		gCodec.save("storyScore");
		if (global.gameScoreObject)
		{
			global.gameScoreObject.SendMessage("showHighScoreTex");
		}
		postStoryScore();
		scoreScreenScore = gCodec.nD(gemCount, codecVal);
		Debug.Log(RuntimeServices.op_Addition((storyScores != null) ? "scoreScreenScore2: " : "scoreScreenScore3: ", scoreScreenScore));
		scoreScreenLevelHighScore = 0;
		if (LevelIndexManager.loadedLevel >= savedReachedLevel)
		{
			pririTo.Singleton<ChFbInterface>.instance.PostLevelScore(scoreScreenScore, getTotalScore(), LevelIndexManager.loadedLevel);
		}
	}

	/// <summary>
	/// Computes the arena gems first, then adds them and the coins to the saved totals. It stores
	/// health, refilled when addHealth is true, and the round under "&lt;levelName&gt;R". The best
	/// gems per round are kept in a table named after the level, under "&lt;round&gt;R".
	/// </summary>
	public override void saveArena(int cRound, bool addHealth)
	{
		cAchievementDefinition.saveData();
		TimerManager.saveTimers();
		calcArenaGems();
		Hashtable savedValues = gCodec.load("sval");
		int savedTotalGemCount = 0;
		int savedCoinCount = 0;
		if (savedValues != null)
		{
			if (savedValues.Contains("totalGemCount"))
			{
				savedTotalGemCount = UnityBuiltins.parseInt(savedValues["totalGemCount"].ToString());
			}
			if (savedValues.Contains("coinCount"))
			{
				savedCoinCount = UnityBuiltins.parseInt(savedValues["coinCount"].ToString());
			}
		}
		savedTotalGemCount += gCodec.nD(arenaGemCount, codecVal);
		savedCoinCount += coinCount;
		// Unlike saveGame, this assigns rather than adds, so the screen shows only this arena's
		// coins.
		scoreScreenCoinCount = coinCount;
		gCodec.createNewTable();
		gCodec.addValue("totalGemCount", savedTotalGemCount);
		gCodec.addValue("coinCount", savedCoinCount);
		if (addHealth)
		{
			health = maxHealth;
		}
		gCodec.addValue("arenaHealth", health);
		gCodec.addValue("crazyPotionCount", crazyPotionCount);
		string roundKey = RuntimeServices.op_Addition(LevelIndexManager.loadedLevelName, "R");
		gCodec.addValue(roundKey, cRound);
		gCodec.save("sval");
		Hashtable roundScores = gCodec.load(LevelIndexManager.loadedLevelName);
		if (roundScores != null)
		{
			// The sum is taken before this round's entry is written, so it covers only values
			// already stored.
			scoreScreenScore = 0;
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(roundScores.Keys);
			while (enumerator.MoveNext())
			{
				object keyObject = enumerator.Current;
				string key = keyObject.ToString();
				UnityRuntimeServices.Update(enumerator, keyObject);
				int roundScore = UnityBuiltins.parseInt(roundScores[key].ToString());
				scoreScreenScore += roundScore;
			}
			if (roundScores.Contains(RuntimeServices.op_Addition(cRound.ToString(), "R")))
			{
				int storedRoundScore = UnityBuiltins.parseInt(roundScores[RuntimeServices.op_Addition(cRound.ToString(), "R")].ToString());
				if (gCodec.nD(arenaGemCount, codecVal) > storedRoundScore)
				{
					gCodec.createNewTable();
					gCodec.addValue(RuntimeServices.op_Addition(cRound.ToString(), "R"), gCodec.nD(arenaGemCount, codecVal));
					gCodec.save(LevelIndexManager.loadedLevelName);
					postArenaScore(scoreScreenScore);
				}
			}
			else
			{
				gCodec.createNewTable();
				gCodec.addValue(RuntimeServices.op_Addition(cRound.ToString(), "R"), gCodec.nD(arenaGemCount, codecVal));
				gCodec.save(LevelIndexManager.loadedLevelName);
				postArenaScore(scoreScreenScore);
			}
		}
		else
		{
			gCodec.createNewTable();
			gCodec.addValue(RuntimeServices.op_Addition(cRound.ToString(), "R"), gCodec.nD(arenaGemCount, codecVal));
			gCodec.save(LevelIndexManager.loadedLevelName);
			postArenaScore(scoreScreenScore);
		}
		clearArenaValues();
	}

	public override void betaPost(string postType)
	{
	}

	/// <summary>
	/// Builds a string of the form name + "split2" + key + "split4" + value, with "split3" between
	/// entries only, never after the last one. An empty table gives just the name and "split2".
	/// Entries follow the Hashtable's enumeration order.
	/// </summary>
	private string buildEntry(string vName, Hashtable ht)
	{
		string entry = RuntimeServices.op_Addition(vName, "split2");
		int entryCount = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(ht.Keys);
		while (enumerator.MoveNext())
		{
			object keyObject = enumerator.Current;
			string key = keyObject.ToString();
			UnityRuntimeServices.Update(enumerator, keyObject);
			string entryValue = ht[key].ToString();
			entry = RuntimeServices.op_Addition(entry, RuntimeServices.op_Addition(RuntimeServices.op_Addition(key, "split4"), entryValue));
			entryCount++;
			if (entryCount < ht.Count)
			{
				entry = RuntimeServices.op_Addition(entry, "split3");
			}
		}
		return entry;
	}

	/// <summary>
	/// Starts a fresh run of 16 samples, shows the reset-tilt image and pauses the game; Update
	/// then calls calibratingDevice each frame until the buffer is full.
	/// </summary>
	public override void calibrateDevice()
	{
		xAcceleration = new float[16];
		zAcceleration = new float[16];
		bufferIndex = 0;
		bufferTimer = 0f;
		doCalibration = true;
		global.gHud.showResetTiltTex();
		pririTo.Singleton<langManager>.instance.swapFonts();
		global.pauseOn();
	}

	/// <summary>
	/// Takes one sample once more than 0.05 seconds have passed since the last one, so 16 samples
	/// take at least 0.8 seconds. The full buffer triggers setCalibration.
	/// </summary>
	private void calibratingDevice()
	{
		if (bufferTimer > 0.05f)
		{
			zAcceleration[bufferIndex] = Input.acceleration.z;
			xAcceleration[bufferIndex] = Input.acceleration.y;
			bufferIndex++;
			bufferTimer = 0f;
			if (bufferIndex >= xAcceleration.Length)
			{
				setCalibration();
				doCalibration = false;
			}
		}
		bufferTimer += Time.deltaTime;
	}

	/// <summary>
	/// Averages the 16 samples; in LandscapeRight the x average changes sign. An x average strictly
	/// between -0.7 and 0 selects the x axis: -0.3 gives calibrationZ -0.35. Anything else uses the
	/// z average plus 0.05. The result is stored in PlayerPrefs.
	/// </summary>
	private void setCalibration()
	{
		float xAverage = 0f;
		float zAverage = 0f;
		for (int i = 0; i < xAcceleration.Length; i++)
		{
			xAverage += xAcceleration[i];
			zAverage += zAcceleration[i];
		}
		xAverage /= (float)xAcceleration.Length;
		zAverage /= (float)zAcceleration.Length;
		if (Screen.orientation == ScreenOrientation.LandscapeRight)
		{
			xAverage *= -1f;
		}
		if (xAverage >= 0f || xAverage <= -0.7f)
		{
			calibrationZ = zAverage + 0.05f;
			xAxisUsed = 0;
		}
		else
		{
			calibrationZ = xAverage - 0.05f;
			xAxisUsed = 1;
		}
		PlayerPrefs.SetFloat("calibration", calibrationZ);
		PlayerPrefs.SetInt("xAxisUsed", xAxisUsed);
		global.pauseOff();
		global.gHud.hideResetTiltTex();
		// A run started while the application was paused only clears that flag and shows the HUD;
		// otherwise the player starts rolling.
		if (!global.applicationPaused)
		{
			StartCoroutine(global.playerCtrl.letsRoll());
		}
		else
		{
			global.applicationPaused = false;
			global.gHud.showHudHeader();
		}
		// With a tutorial manager set, the game is paused again to show the waypoint box.
		if (tManager)
		{
			global.pauseOn();
			tManager.showWayPointBox();
		}
		if (lodInfo.isRamBound())
		{
			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// Returns false when the sound id's last recorded index equals this one. Otherwise it records
	/// the index and returns true. The entry is removed before it is added because Hashtable.Add
	/// throws on a key that already exists.
	/// </summary>
	public override bool isSoundAllowed(string soundId, int soundIndex)
	{
		if (soundBuffer.Contains(soundId))
		{
			int lastSoundIndex = UnityBuiltins.parseInt(soundBuffer[soundId].ToString());
			if (lastSoundIndex == soundIndex)
			{
				return false;
			}
			soundBuffer.Remove(soundId);
			soundBuffer.Add(soundId, soundIndex);
		}
		else
		{
			soundBuffer.Add(soundId, soundIndex);
		}
		return true;
	}

	/// <summary>
	/// Records the index without the repeat check; the remove-then-add avoids the exception
	/// Hashtable.Add throws for a key that is already there.
	/// </summary>
	public override void setNewSound(string soundId, int soundIndex)
	{
		if (soundBuffer.Contains(soundId))
		{
			soundBuffer.Remove(soundId);
			soundBuffer.Add(soundId, soundIndex);
		}
		else
		{
			soundBuffer.Add(soundId, soundIndex);
		}
	}

	/// <summary>
	/// Samples the accelerometer only while a calibration started by calibrateDevice is running.
	/// </summary>
	public override void Update()
	{
		if (doCalibration)
		{
			calibratingDevice();
		}
	}

	public override void Main()
	{
	}
}
