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

	public float diffLevel;

	public int levelProgress;

	public int appleCount;

	public int appleCrateCount;

	public int appleCountMax;

	public int appleHealCount;

	public int totalGemCount;

	public int totalAchGemCount;

	public int gemCount;

	public int achGemCount;

	public int arenaGemCount;

	public int coinCount;

	public int coinCountRender;

	public int crazyPotionCount;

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

	public int enemyGemValue;

	public int arenaEnemyGemValue;

	public int levelScore;

	public int levelScoreMax;

	public int totalScore;

	public int health;

	public int maxHealth;

	public bool autoRotate;

	public Vector3 autoRotateDir;

	public TextAsset levelText;

	public int itemsUnlocked;

	public float calibrationZ;

	public int xAxisUsed;

	public GameObject[] activateObject;

	public GameObject[] resetObject;

	public GameObject[] resetObjectBefore;

	public GameObject[] resetObjectInstant;

	public GameObject[] destroyOnReplay;

	public float addClippingPlane;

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

	public int codecVal;

	private GameObject[] followSlot;

	private Hashtable soundBuffer;

	private int[] soundIdBuffer;

	public bool introAborted;

	public bool resetTilt;

	private int scoreScreenScore;

	private int scoreScreenLevelHighScore;

	private int scoreScreenFbAmount;

	private int scoreScreenCoinCount;

	public int ach_totalCoinCount;

	public bool showAchIconInHud;

	public float achMult = 1f;

	private SaveMeButton saveMeButton;

	private GameObject saveMeShop;

	private bool doCalibration;

	private float[] xAcceleration;

	private float[] zAcceleration;

	private int bufferIndex;

	private float bufferTimer;

	private int cSoundId;

	public override void Start()
	{
		pririTo.Singleton<AwardManager>.instance.setResourceObject(gameObject);
	}

	public override void OnEnable()
	{
		GameObject gameObject = GameObject.FindWithTag("globals");
		if (gameObject)
		{
			global = gameObject.GetComponent(typeof(globals)) as globals;
		}
		pririTo.Singleton<AchievementManager>.instance.messageTarget = base.gameObject;
		soundBuffer = new Hashtable();
		playerTransform = GameObject.FindWithTag("Player").transform;
		GameObject gameObject2 = GameObject.FindWithTag("mainLight");
		if (gameObject2 != null)
		{
			Shader.SetGlobalVector("_LightVec", gameObject2.transform.forward);
			Shader.SetGlobalColor("_LightColor", gameObject2.light.color * gameObject2.light.intensity);
			Shader.SetGlobalColor("_AmbientColor", RenderSettings.ambientLight);
			gameObject2.light.shadows = LightShadows.None;
			// The main light only affects layers 15 to 18 and 20 to 22. Layer 19 is left out.
			int num = 1 << 15;
			int num2 = 1 << 16;
			int num3 = 1 << 17;
			int num4 = 1 << 18;
			int num5 = 1 << 20;
			int num6 = 1 << 21;
			int num7 = 1 << 22;
			int num8 = num | num2 | num3 | num5 | num6 | num7 | num4;
			gameObject2.light.cullingMask = num8;
		}
		Shader.SetGlobalFloat("_Fade", 1f);
		// -1 is Unity's SleepTimeout.NeverSleep, so the screen never dims during play.
		Screen.sleepTimeout = -1;
		bonusGem_1 = 0;
		bonusGem_2 = 0;
		bonusGem_3 = 0;
		enemyGemValue = 0;
		Hashtable hashtable = gCodec.load("sval");
		if (hashtable != null && global)
		{
			gemCount = 0;
			coinCount = 0;
			achGemCount = 0;
			if (hashtable.Contains("totalGemCount"))
			{
				totalGemCount = UnityBuiltins.parseInt(hashtable["totalGemCount"].ToString());
			}
			if (hashtable.Contains("reachedLevel"))
			{
				reachedLevel = UnityBuiltins.parseInt(hashtable["reachedLevel"].ToString());
			}
			if (hashtable.Contains("coinCountAch"))
			{
				ach_totalCoinCount = UnityBuiltins.parseInt(hashtable["coinCountAch"].ToString());
			}
			if (hashtable.Contains("movesSt"))
			{
				movesStatus = UnityBuiltins.parseInt(hashtable["movesSt"].ToString());
			}
			if (hashtable.Contains("helmetSt"))
			{
				helmetStatus = UnityBuiltins.parseInt(hashtable["helmetSt"].ToString());
			}
			if (hashtable.Contains("fistSt"))
			{
				fistStatus = UnityBuiltins.parseInt(hashtable["fistSt"].ToString());
			}
			if (pririTo.Singleton<ValueManagerIO>.instance.GetValue("useGoldenGloves") == 1)
			{
				global.levelG.fistStatus = 4;
			}
			if (hashtable.Contains("magnetSt"))
			{
				magnetStatus = UnityBuiltins.parseInt(hashtable["magnetSt"].ToString());
			}
			if (hashtable.Contains("heartSt"))
			{
				heartStatus = UnityBuiltins.parseInt(hashtable["heartSt"].ToString());
			}
			if (hashtable.Contains("grabSt"))
			{
				grabStatus = UnityBuiltins.parseInt(hashtable["grabSt"].ToString());
			}
			if (hashtable.Contains("beltSt"))
			{
				beltStatus = UnityBuiltins.parseInt(hashtable["beltSt"].ToString());
			}
			if (hashtable.Contains("luckSt"))
			{
				luckStatus = UnityBuiltins.parseInt(hashtable["luckSt"].ToString());
			}
			if (hashtable.Contains("powerSlamSt"))
			{
				powerSlamStatus = UnityBuiltins.parseInt(hashtable["powerSlamSt"].ToString());
			}
			if (hashtable.Contains("balloonSt"))
			{
				balloonStatus = UnityBuiltins.parseInt(hashtable["balloonSt"].ToString());
			}
			if (hashtable.Contains("crazyPotionSt"))
			{
				crazyPotionStatus = UnityBuiltins.parseInt(hashtable["crazyPotionSt"].ToString());
			}
			if (hashtable.Contains("crazyPotionCount"))
			{
				crazyPotionCount = UnityBuiltins.parseInt(hashtable["crazyPotionCount"].ToString());
			}
			if (hashtable.Contains("achMult"))
			{
				// achMult is stored as tenths. For example, 15 loads as 1.5.
				achMult = (float)UnityBuiltins.parseInt(hashtable["achMult"].ToString()) / 10f;
			}
			int num9 = 0;
			if (hashtable.Contains("achHint"))
			{
				num9 = UnityBuiltins.parseInt(hashtable["achHint"].ToString());
			}
			if (num9 == 1)
			{
				pririTo.Singleton<AchievementManager>.instance.activateAchievementManager();
			}
			else
			{
				pririTo.Singleton<AchievementManager>.instance.deactivateAchievementManager();
			}
			int num10 = 2;
			if (num9 == 1)
			{
				num10 = 0;
			}
			Debug.Log(RuntimeServices.op_Addition("achHint ", num9));
			int loadedLevel = LevelIndexManager.loadedLevel;
			// The achievement HUD icon shows on levels above the threshold up to 35. The threshold
			// is 2 until the hint has been seen once, then 0, and the hint flag is persisted the
			// first time this triggers.
			if (loadedLevel > num10 && loadedLevel <= 35)
			{
				pririTo.Singleton<AchievementManager>.instance.activateAchievementManager();
				if (num9 == 0)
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
			// Each heart upgrade adds 2 to max health: status 0 gives 6, up to status 3 giving 12.
			// Any other status leaves maxHealth unchanged.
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
			if (LevelIndexManager.loadedLevelName == "First_Spankos")
			{
				health = (int)Mathf.Round(maxHealth - 1);
			}
			if (hashtable.Contains(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "c1")) && RuntimeServices.EqualityOperator(hashtable[RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "c1")], 1))
			{
				coinCountRender++;
				bonusGem_1 = 1;
			}
			if (hashtable.Contains(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "c2")) && RuntimeServices.EqualityOperator(hashtable[RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "c2")], 1))
			{
				coinCountRender++;
				bonusGem_2 = 1;
			}
			if (hashtable.Contains(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "c3")) && RuntimeServices.EqualityOperator(hashtable[RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "c3")], 1))
			{
				coinCountRender++;
				bonusGem_3 = 1;
			}
			// gemCount and totalGemCount are held encoded with codecVal from here on. Read them
			// through gCodec.nD (as getGemCount does) and write them through gCodec.nE. Assigning
			// raw ints to them breaks every save and score path.
			totalGemCount = gCodec.nE(totalGemCount, codecVal);
			gemCount = gCodec.nE(gemCount, codecVal);
		}
		if (bonusGem_1 == 1)
		{
			GameObject gameObject3 = GameObject.FindWithTag("bG_1");
			if (gameObject3 != null)
			{
				UnityEngine.Object.Destroy(gameObject3);
			}
			scoreScreenCoinCount++;
		}
		if (bonusGem_2 == 1)
		{
			GameObject gameObject4 = GameObject.FindWithTag("bG_2");
			if (gameObject4 != null)
			{
				UnityEngine.Object.Destroy(gameObject4);
			}
			scoreScreenCoinCount++;
		}
		if (bonusGem_3 == 1)
		{
			GameObject gameObject5 = GameObject.FindWithTag("bG_3");
			if (gameObject5 != null)
			{
				UnityEngine.Object.Destroy(gameObject5);
			}
			scoreScreenCoinCount++;
		}
		SetGemValues();
		// The tutorial forces fistStatus to 0, overriding both the saved value and the golden
		// gloves setting.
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
		// On a replay, meaning a score for this level already exists, objects in destroyOnReplay
		// are removed.
		if (destroyOnReplay.Length != 0)
		{
			Hashtable hashtable2 = gCodec.load("storyScore");
			if (hashtable2 != null && hashtable2.Contains(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "s")))
			{
				GameObject[] array = destroyOnReplay;
				foreach (GameObject go in array)
				{
					if (RuntimeServices.ToBool(go))
					{
						UnityEngine.Object.Destroy(go);
					}
				}
			}
		}
		float num11 = LevelIndexManager.loadedLevel;
		// Difficulty rises with the level index and is clamped to 0.45..0.825. Level 2 gives 0.45,
		// level 4 gives 0.7, and level 5 and above gives 0.825.
		diffLevel = Mathf.Clamp(0.2f + num11 / 8f, 0.45f, 0.825f);
		calibrationZ = PlayerPrefs.GetFloat("calibration", -1f);
		xAxisUsed = PlayerPrefs.GetInt("xAxisUsed", -1);
		// PlayerPrefs returns -1 when no calibration was ever stored. A stored 0 is also treated
		// as unset, so either falls back to a -0.65 rest angle on the x axis.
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
		// Arena fights restore health saved by saveArena, which replaces the maxHealth set above.
		// This assumes a "SURVIVAL FIGHT" object exists.
		if (global.arenaFight)
		{
			GameObject gameObject6 = GameObject.Find("SURVIVAL FIGHT");
			sfScript = gameObject6.GetComponent(typeof(survivalFight)) as survivalFight;
			if (hashtable != null && hashtable.Contains("arenaHealth"))
			{
				health = UnityBuiltins.parseInt(hashtable["arenaHealth"].ToString());
			}
		}
		if (pririTo.Singleton<AchievementManager>.instance.isLevelIndexAchievementIndex("gemCollectorAll") || pririTo.Singleton<AchievementManager>.instance.isLevelIndexAchievementIndex("gemCollectorAll2"))
		{
			GameObject[] array2 = GameObject.FindGameObjectsWithTag("gemA");
			GameObject[] array3 = GameObject.FindGameObjectsWithTag("gemB");
			GameObject[] array4 = GameObject.FindGameObjectsWithTag("gemC");
			int endValue = array2.Length + array3.Length + array4.Length;
			pririTo.Singleton<AchievementManager>.instance.setEndValue("gemCollectorAll", endValue);
			pririTo.Singleton<AchievementManager>.instance.setEndValue("gemCollectorAll2", endValue);
		}
		pririTo.Singleton<AchievementManager>.instance.setEndValue("enemyDestroyer", global.getEnemyCount());
		pririTo.Singleton<AchievementManager>.instance.setEndValue("enemyDestroyer2", global.getEnemyCount());
		pririTo.Singleton<AchievementManager>.instance.setEndValue("dontHurtEnemy", global.getEnemyCount());
	}

	/// <summary>
	/// The gem doubler flag doubles all three values, giving 1, 5 and 10 normally or 2, 10 and 20
	/// doubled. Score is recomputed from these values, so changing them mid-level reprices gems
	/// already collected.
	/// </summary>
	public override void SetGemValues()
	{
		int num = 1;
		if (pririTo.Singleton<ValueManagerIO>.instance.GetValue("gemDoublerFlag") == 1)
		{
			num = 2;
		}
		gemAValue = 1 * num;
		gemBValue = 5 * num;
		gemCValue = 10 * num;
	}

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
	/// Grants the enemy a follow slot if one is free or it already holds one. A slot whose occupant
	/// is 32 or more squared units from the player also counts as free and returns true, but the
	/// enemy is not stored there. When every slot is held by a nearby enemy, this returns false.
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
			GameObject gameObject = followSlot[i];
			if (gameObject.GetInstanceID() == enemy.GetInstanceID())
			{
				return true;
			}
			// Compares squared distance against 32, which is a distance of about 5.66 units, and
			// avoids a square root.
			float sqrMagnitude = (playerTransform.position - gameObject.transform.position).sqrMagnitude;
			if (!(sqrMagnitude < 32f))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Removes the enemy from every slot it occupies. The null check guards calls made before
	/// OnEnable has allocated the slots.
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
				GameObject gameObject = followSlot[i];
				if (gameObject.GetInstanceID() == enemy.GetInstanceID())
				{
					followSlot[i] = null;
				}
			}
		}
	}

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
	/// Arena rounds are stored rounded down to a multiple of 10. For example, round 37 is saved as
	/// 30.
	/// </summary>
	private void arenaFinished()
	{
		global.pauseOn();
		calcLevelScore();
		int round = sfScript.getRound();
		int num = round % 10;
		round -= num;
		saveArena(round, true);
		StartCoroutine(global.openArenaGameScore(scoreScreenScore, scoreScreenLevelHighScore, 5000, scoreScreenCoinCount));
	}

	/// <summary>
	/// Only active objects receive resetObject. Children without the handler are ignored.
	/// </summary>
	public override void resetObjectsBefore()
	{
		if (resetObjectBefore.Length != 0)
		{
			int num = 0;
			GameObject[] array = resetObjectBefore;
			while (num < array.Length)
			{
				GameObject gameObject = array[num];
				if (gameObject && gameObject.active)
				{
					gameObject.BroadcastMessage("resetObject", SendMessageOptions.DontRequireReceiver);
				}
				num++;
			}
		}
	}

	public override void activateObjectsBeforeReset()
	{
		if (resetObject.Length != 0)
		{
			int num = 0;
			GameObject[] array = resetObject;
			while (num < array.Length)
			{
				GameObject gameObject = array[num];
				if (gameObject)
				{
					gameObject.SetActiveRecursively(true);
				}
				num++;
			}
		}
		if (specialObjectsToActivate.length != 0)
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(specialObjectsToActivate);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (RuntimeServices.ToBool(current))
				{
					GameObject gameObject2 = current as GameObject;
					UnityRuntimeServices.Update(enumerator, current);
					gameObject2.SetActiveRecursively(true);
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
	/// Objects are activated before any reset is broadcast, so inactive ones also receive
	/// resetObject. Jumper groups are skipped when they have no children.
	/// </summary>
	public override void resetObjects()
	{
		if (activateObject.Length != 0)
		{
			int num = 0;
			GameObject[] array = activateObject;
			while (num < array.Length)
			{
				GameObject gameObject = array[num];
				if (gameObject)
				{
					gameObject.SetActiveRecursively(true);
				}
				num++;
			}
		}
		if (specialObjectsToActivate.length != 0)
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(specialObjectsToActivate);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (RuntimeServices.ToBool(current))
				{
					GameObject gameObject2 = current as GameObject;
					UnityRuntimeServices.Update(enumerator, current);
					gameObject2.SetActiveRecursively(true);
				}
			}
		}
		if (resetObject.Length != 0)
		{
			int num2 = 0;
			GameObject[] array2 = resetObject;
			while (num2 < array2.Length)
			{
				GameObject gameObject3 = array2[num2];
				if (gameObject3 && gameObject3.active)
				{
					gameObject3.BroadcastMessage("resetObject", SendMessageOptions.DontRequireReceiver);
				}
				num2++;
			}
		}
		if (specialObjectsToReset.length != 0)
		{
			IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(specialObjectsToReset);
			while (enumerator2.MoveNext())
			{
				object current2 = enumerator2.Current;
				if (!RuntimeServices.ToBool(current2))
				{
					continue;
				}
				GameObject gameObject4 = current2 as GameObject;
				UnityRuntimeServices.Update(enumerator2, current2);
				if (gameObject4.active)
				{
					gameObject4.BroadcastMessage("resetObject", SendMessageOptions.DontRequireReceiver);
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

	public override void resetObjectsInstant()
	{
		if (resetObjectInstant.Length != 0)
		{
			int num = 0;
			GameObject[] array = resetObjectInstant;
			while (num < array.Length)
			{
				GameObject gameObject = array[num];
				if (gameObject)
				{
					gameObject.BroadcastMessage("resetObject", SendMessageOptions.DontRequireReceiver);
				}
				num++;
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
	/// Healing only applies below max and clamps at maxHealth. At full health the HUD is not
	/// refreshed.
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
	/// The revive refills health to max before respawning. The button is disabled at once and
	/// destroyed after 0.75 s so it cannot be pressed twice.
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
	/// The revive timed out, so golden gloves are cleared. With no lives left the player leaves to
	/// the map with the medikit view flagged; otherwise the game-over menu opens.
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
	/// The Tutorial level never loses health. At zero health the game pauses and, after 1 s, offers
	/// a 5 s revive button.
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

	public override void calcLevelScore()
	{
		// Score is the sum of each gem count times its value plus enemy gem value. For example, 3
		// A, 2 B and 1 C with no doubler gives 3 + 10 + 10 = 23.
		levelScore = gemAValue * gemACount + gemBValue * gemBCount + gemCValue * gemCCount + enemyGemValue;
		totalScore = levelScore;
	}

	public override void clearArenaValues()
	{
		arenaGemACount = 0;
		arenaGemBCount = 0;
		arenaGemCCount = 0;
		arenaEnemyGemValue = 0;
		coinCount = 0;
	}

	public override void calcLevelGems()
	{
		// Gems earned equal the level score, stored encoded. This is recomputed from the per-type
		// counts each time rather than accumulated, so calling it repeatedly is harmless.
		gemCount = gCodec.nE(gemAValue * gemACount + gemBValue * gemBCount + gemCValue * gemCCount + enemyGemValue, codecVal);
	}

	public override void calcArenaGems()
	{
		arenaGemCount = gCodec.nE(gemAValue * arenaGemACount + gemBValue * arenaGemBCount + gemCValue * arenaGemCCount + arenaEnemyGemValue, codecVal);
	}

	public override void calcLevelProgress()
	{
		float num = 0f;
		float num2 = 0f;
		num = levelScore;
		num2 = levelScoreMax;
		if (num2 != 0f)
		{
			levelProgress = (int)Mathf.Floor(num / num2 * 100f);
		}
	}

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
		pririTo.Singleton<AchievementManager>.instance.addCount("gemCollectorAll");
		pririTo.Singleton<AchievementManager>.instance.addCount("gemCollectorAll2");
		calcLevelScore();
		calcLevelGems();
		global.gHud.updateGemCount();
	}

	public override void addGemByApple()
	{
		gemACount++;
		global.gHud.showScoreHint(gemAValue.ToString());
		calcLevelScore();
		calcLevelGems();
		global.gHud.updateGemCount();
	}

	private void postStoryScore()
	{
		if (totalScore == 0)
		{
			return;
		}
		// The iOS leaderboard receives the score times 100. Other platforms get the raw score.
		// Zero scores are never posted.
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
	/// Sums every entry in storyScore, giving the total of the per-level bests. Each value must
	/// parse as an int. Returns 0 when nothing is saved.
	/// </summary>
	public override int getTotalScore()
	{
		Hashtable hashtable = gCodec.load("storyScore");
		if (hashtable != null)
		{
			int num = 0;
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(hashtable.Keys);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				string key = current.ToString();
				UnityRuntimeServices.Update(enumerator, current);
				int num2 = UnityBuiltins.parseInt(hashtable[key].ToString());
				num += num2;
				print(RuntimeServices.op_Addition("scoreEntry: ", num2));
			}
			return num;
		}
		return 0;
	}

	private void postArenaScore(int arenaScore)
	{
	}

	/// <summary>
	/// Adds this level's decoded gems to the stored total. createNewTable starts an empty table, so
	/// only totalGemCount is passed to save; other sval keys are expected to persist through
	/// gCodec's merge.
	/// </summary>
	public override void saveGems()
	{
		Hashtable hashtable = gCodec.load("sval");
		int num = 0;
		if (hashtable != null && hashtable.Contains("totalGemCount"))
		{
			num = UnityBuiltins.parseInt(hashtable["totalGemCount"].ToString());
		}
		num += gCodec.nD(gemCount, codecVal);
		gCodec.createNewTable();
		gCodec.addValue("totalGemCount", num);
		gCodec.save("sval");
	}

	/// <summary>
	/// Does nothing while a "crazyPotion" object is present in the scene.
	/// </summary>
	public override void loadNextLevel()
	{
		GameObject gameObject = GameObject.Find("crazyPotion");
		if (gameObject)
		{
			return;
		}
		int num = LevelIndexManager.loadedLevel + 1;
		string levelNameByIndex = pririTo.Singleton<LevelIndexManager>.instance.getLevelNameByIndex(num);
		Application.LoadLevel(levelNameByIndex);
	}

	/// <summary>
	/// Order matters here. Progress goes to sval first, then the golden gloves flag is cleared,
	/// then the per-level best in storyScore is updated. The score screen fields are set along the
	/// way and are read afterwards by levelFinished.
	/// </summary>
	public override void saveGame()
	{
		cAchievementDefinition.saveData();
		TimerManager.saveTimers();
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			pririTo.Singleton<AchievementManager>.instance.synchAchievementsWithGameCenter();
		}
		Hashtable hashtable = gCodec.load("sval");
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		int num4 = 1;
		int num5 = 0;
		int num6 = 0;
		int num7 = 0;
		int num8 = 0;
		if (hashtable != null)
		{
			if (hashtable.Contains("totalGemCount"))
			{
				num = UnityBuiltins.parseInt(hashtable["totalGemCount"].ToString());
			}
			if (hashtable.Contains("coinCount"))
			{
				num2 = UnityBuiltins.parseInt(hashtable["coinCount"].ToString());
			}
			if (hashtable.Contains("ncc"))
			{
				num3 = UnityBuiltins.parseInt(hashtable["ncc"].ToString());
			}
			if (hashtable.Contains("reachedLevel"))
			{
				num4 = UnityBuiltins.parseInt(hashtable["reachedLevel"].ToString());
			}
			if (hashtable.Contains("fbMult"))
			{
				num5 = UnityBuiltins.parseInt(hashtable["fbMult"].ToString());
			}
			if (hashtable.Contains("lPlayed"))
			{
				num7 = UnityBuiltins.parseInt(hashtable["lPlayed"].ToString());
			}
			if (hashtable.Contains("csv"))
			{
				num6 = UnityBuiltins.parseInt(hashtable["csv"].ToString());
			}
			if (hashtable.Contains("btS"))
			{
				num8 = UnityBuiltins.parseInt(hashtable["btS"].ToString());
			}
		}
		num += gCodec.nD(gemCount, codecVal);
		num2 += coinCount;
		scoreScreenCoinCount += coinCount;
		num6++;
		// Tutorial and hub levels do not raise fbMult or the played-level count.
		if (LevelIndexManager.loadedLevelName != "Tutorial" && LevelIndexManager.loadedLevelName != "Heimat" && LevelIndexManager.loadedLevelName != "Tutorial_Slide" && LevelIndexManager.loadedLevelName != "Tutorial_Grab" && LevelIndexManager.loadedLevelName != "Tutorial_Uppercut")
		{
			num5++;
			num7++;
		}
		// fbMult is capped at 30, so scoreScreenFbAmount ranges from 5000 to 5000 + 1500 × 30 =
		// 50000.
		if (num5 > 30)
		{
			num5 = 30;
		}
		scoreScreenFbAmount = 5000 + 1500 * num5;
		gCodec.createNewTable();
		if (LevelIndexManager.loadedLevelName == "Tutorial")
		{
			gCodec.addValue("btC", 1);
			gCodec.addValue("nextLevel", 1);
			if (num8 == 0)
			{
				gCodec.addValue("btS", 1);
			}
		}
		// On this level, while btS is 1, the stored gem total is lifted to at least 50 and btS
		// advances to 2.
		if (LevelIndexManager.loadedLevelName == "First_Spankos" && num8 == 1)
		{
			if (num < 50)
			{
				num = 50;
			}
			gCodec.addValue("btS", 2);
		}
		gCodec.addValue("totalGemCount", num);
		gCodec.addValue("coinCount", num2);
		gCodec.addValue("crazyPotionCount", crazyPotionCount);
		gCodec.addValue("fbMult", num5);
		gCodec.addValue("lPlayed", num7);
		gCodec.addValue("csv", num6);
		gCodec.addValue("coinCountAch", ach_totalCoinCount);
		if (LevelIndexManager.loadedLevelName != "Tutorial" && LevelIndexManager.loadedLevelName != "Heimat" && LevelIndexManager.loadedLevelName != "The_Last_Fight")
		{
			gCodec.addValue("nextLevel", LevelIndexManager.loadedLevel + 1);
			// reachedLevel only moves forward. Replaying an earlier level leaves it unchanged.
			if (LevelIndexManager.loadedLevel >= num4)
			{
				gCodec.addValue("reachedLevel", LevelIndexManager.loadedLevel);
			}
		}
		// Bonus flags are written per level as "<index>c1..c3". OnEnable reads them back to hide
		// already collected bonus gems.
		gCodec.addValue(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "c1"), bonusGem_1);
		gCodec.addValue(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "c2"), bonusGem_2);
		gCodec.addValue(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "c3"), bonusGem_3);
		gCodec.save("sval");
		pririTo.Singleton<ValueManagerIO>.instance.SetValue("useGoldenGloves", 0);
		pririTo.Singleton<ValueManagerIO>.instance.SaveValues();
		Hashtable hashtable2 = gCodec.load("storyScore");
		if (hashtable2 != null && hashtable2.Contains(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "s")))
		{
			int num9 = UnityBuiltins.parseInt(hashtable2[RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "s")].ToString());
			scoreScreenScore = gCodec.nD(gemCount, codecVal);
			Debug.Log(RuntimeServices.op_Addition("scoreScreenScore1: ", scoreScreenScore));
			scoreScreenLevelHighScore = num9;
			// The stored best is kept unless this run beats it, and the early return then skips
			// posting. A tie counts as not beating it.
			if (gCodec.nD(gemCount, codecVal) <= num9)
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
			// The social score post happens only on the furthest reached level. getTotalScore runs
			// after the new best is saved, so the total already includes it.
			if (LevelIndexManager.loadedLevel >= num4)
			{
				pririTo.Singleton<ChFbInterface>.instance.PostLevelScore(scoreScreenScore, getTotalScore(), LevelIndexManager.loadedLevel);
			}
			return;
		}
		// First completion of this level. The score is stored and posted unconditionally, and the
		// high score shown is 0.
		gCodec.createNewTable();
		gCodec.addValue(RuntimeServices.op_Addition(LevelIndexManager.loadedLevel.ToString(), "s"), gCodec.nD(gemCount, codecVal));
		gCodec.save("storyScore");
		if (global.gameScoreObject)
		{
			global.gameScoreObject.SendMessage("showHighScoreTex");
		}
		postStoryScore();
		scoreScreenScore = gCodec.nD(gemCount, codecVal);
		Debug.Log(RuntimeServices.op_Addition((hashtable2 != null) ? "scoreScreenScore2: " : "scoreScreenScore3: ", scoreScreenScore));
		scoreScreenLevelHighScore = 0;
		if (LevelIndexManager.loadedLevel >= num4)
		{
			pririTo.Singleton<ChFbInterface>.instance.PostLevelScore(scoreScreenScore, getTotalScore(), LevelIndexManager.loadedLevel);
		}
	}

	/// <summary>
	/// Credits arena gems and coins to the stored totals, then stores health. With addHealth set,
	/// health is first refilled to maxHealth. The per-round best is kept under "&lt;round&gt;R" in
	/// a table named after the level. The arena counters are cleared last, so they are counted only
	/// once.
	/// </summary>
	public override void saveArena(int cRound, bool addHealth)
	{
		cAchievementDefinition.saveData();
		TimerManager.saveTimers();
		calcArenaGems();
		Hashtable hashtable = gCodec.load("sval");
		int num = 0;
		int num2 = 0;
		if (hashtable != null)
		{
			if (hashtable.Contains("totalGemCount"))
			{
				num = UnityBuiltins.parseInt(hashtable["totalGemCount"].ToString());
			}
			if (hashtable.Contains("coinCount"))
			{
				num2 = UnityBuiltins.parseInt(hashtable["coinCount"].ToString());
			}
		}
		num += gCodec.nD(arenaGemCount, codecVal);
		num2 += coinCount;
		// This is assignment, unlike the += in saveGame, so the arena screen shows only this run's
		// coins.
		scoreScreenCoinCount = coinCount;
		gCodec.createNewTable();
		gCodec.addValue("totalGemCount", num);
		gCodec.addValue("coinCount", num2);
		if (addHealth)
		{
			health = maxHealth;
		}
		gCodec.addValue("arenaHealth", health);
		gCodec.addValue("crazyPotionCount", crazyPotionCount);
		string text = RuntimeServices.op_Addition(LevelIndexManager.loadedLevelName, "R");
		gCodec.addValue(text, cRound);
		gCodec.save("sval");
		Hashtable hashtable2 = gCodec.load(LevelIndexManager.loadedLevelName);
		// scoreScreenScore sums all stored round bests before this round is written, so a new best
		// is not in the total shown.
		if (hashtable2 != null)
		{
			scoreScreenScore = 0;
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(hashtable2.Keys);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				string key = current.ToString();
				UnityRuntimeServices.Update(enumerator, current);
				int num3 = UnityBuiltins.parseInt(hashtable2[key].ToString());
				scoreScreenScore += num3;
			}
			if (hashtable2.Contains(RuntimeServices.op_Addition(cRound.ToString(), "R")))
			{
				int num4 = UnityBuiltins.parseInt(hashtable2[RuntimeServices.op_Addition(cRound.ToString(), "R")].ToString());
				if (gCodec.nD(arenaGemCount, codecVal) > num4)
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
	/// Builds "&lt;name&gt;split2k1split4v1split3k2split4v2…". The split3 separator is omitted
	/// after the last entry, and the order follows Hashtable enumeration.
	/// </summary>
	private string buildEntry(string vName, Hashtable ht)
	{
		string text = RuntimeServices.op_Addition(vName, "split2");
		int num = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(ht.Keys);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			string text2 = current.ToString();
			UnityRuntimeServices.Update(enumerator, current);
			string text3 = ht[text2].ToString();
			text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(RuntimeServices.op_Addition(text2, "split4"), text3));
			num++;
			if (num < ht.Count)
			{
				text = RuntimeServices.op_Addition(text, "split3");
			}
		}
		return text;
	}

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
	/// Samples tilt every frame once bufferTimer passes 0.05 s. With 16 slots the calibration
	/// finishes after roughly 0.8 s plus frame jitter, then doCalibration is cleared so Update
	/// stops calling this.
	/// </summary>
	private void calibratingDevice()
	{
		if (bufferTimer > 0.05f)
		{
			zAcceleration[bufferIndex] = Input.acceleration.z;
			// The "x" buffer is filled from the accelerometer's y component, not x. setCalibration
			// treats this average as the x-axis reading.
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
	/// Averages the 16 samples and picks the control axis. If the averaged x reading is at or above
	/// 0, or at or below -0.7, the z average plus 0.05 becomes the rest angle and xAxisUsed is 0.
	/// Otherwise the x average minus 0.05 is used and xAxisUsed is 1. For example, an x average of
	/// -0.4 gives calibrationZ -0.45 on the x axis.
	/// </summary>
	private void setCalibration()
	{
		float num = 0f;
		float num2 = 0f;
		for (int i = 0; i < xAcceleration.Length; i++)
		{
			num += xAcceleration[i];
			num2 += zAcceleration[i];
		}
		num /= (float)xAcceleration.Length;
		num2 /= (float)zAcceleration.Length;
		// LandscapeRight reports the x tilt with the opposite sign, so it is flipped before the
		// range test. This keeps both landscape orientations on one threshold.
		if (Screen.orientation == ScreenOrientation.LandscapeRight)
		{
			num *= -1f;
		}
		if (num >= 0f || num <= -0.7f)
		{
			calibrationZ = num2 + 0.05f;
			xAxisUsed = 0;
		}
		else
		{
			calibrationZ = num - 0.05f;
			xAxisUsed = 1;
		}
		PlayerPrefs.SetFloat("calibration", calibrationZ);
		PlayerPrefs.SetInt("xAxisUsed", xAxisUsed);
		global.pauseOff();
		global.gHud.hideResetTiltTex();
		// A calibration opened after an application pause resumes the HUD instead of starting the
		// roll-in again. The pause flag is cleared here, so that path runs only once.
		if (!global.applicationPaused)
		{
			StartCoroutine(global.playerCtrl.letsRoll());
		}
		else
		{
			global.applicationPaused = false;
			global.gHud.showHudHeader();
		}
		// When a tutorial manager is present, the game is paused again straight after pauseOff, so
		// the waypoint box is shown over a halted game.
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
	/// Returns false when the same sound index was the last one recorded for this id, which
	/// prevents immediate repeats. Otherwise it records the index and allows the sound.
	/// </summary>
	public override bool isSoundAllowed(string soundId, int soundIndex)
	{
		if (soundBuffer.Contains(soundId))
		{
			int num = UnityBuiltins.parseInt(soundBuffer[soundId].ToString());
			if (num == soundIndex)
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
