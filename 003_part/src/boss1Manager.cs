/*
 * Runs a boss fight as five scripted waves, then plays the ending sequence. While no round is
 * running, Update watches the boss's hit status. Each time it falls below the next threshold (0.7,
 * 0.5, 0.3, 0.2, 0.1), a PREPARE pause starts. The shared pause timer then drives the steps in
 * order: prepareNewRound advances roundNumber and plays effects, startNewRound spawns the wave
 * from roundDefinition, and checkEnemies calls endRound once no spawned enemy is left. When
 * bossEnemy is null, endGame and showMeTheTruth flicker between fake and real scenery, save
 * progress and load another level.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class boss1Manager : MonoBehaviour
{
	private globals @global;

	public GameObject cutSceneObject;

	public GameObject fakeBG;

	public GameObject fakeWorld;

	public GameObject realBG;

	public GameObject realWorld;

	public GUIText tbcText;

	public GameObject crystal;

	public enemyBase bossEnemy;

	public GameObject bossParticles;

	public GameObject bossSpiralField;

	public GameObject bossStones;

	public Transform bossTrans;

	public Transform hedgyFinalTrans;

	public GUITexture roundTex;

	public GUITexture roundDescTex;

	public Texture2D[] roundDescTex2D;

	public Texture2D[] checkPointTex2D;

	public GameObject coin;

	public GameObject tntBarrel;

	public GameObject clock;

	public GameObject[] enemies;

	public GameObject[] gems;

	public GameObject[] mines;

	public GameObject[] gifts;

	public GameObject[] objectsToReset;

	private UnityScript.Lang.Array enemyType;

	/// <summary>
	/// Instances spawned for the current round. checkEnemies counts null entries as dead, and
	/// clearAllEnemies destroys the rest and empties the list.
	/// </summary>
	private UnityScript.Lang.Array actEnemies;

	/// <summary>
	/// Every gift instantiated by createGifts. Only entries that are not null count toward the
	/// six-gift cap.
	/// </summary>
	private UnityScript.Lang.Array giftsSpawned;

	private UnityScript.Lang.Array tntBarrels;

	private GameObject clockSpawned;

	/// <summary>
	/// The five roundClass entries filled by prepareEnemyCode, indexed by roundNumber.
	/// </summary>
	private UnityScript.Lang.Array roundDefinition;

	private GameObject currentInstGroup;

	private int tmpInt;

	public GameObject bombObject;

	public Transform[] spawnPoints;

	public Transform[] giftPoints;

	public Transform[] tntBarrelPoints;

	/// <summary>
	/// Next index into spawnPoints. Each spawned enemy takes one point in order, and endRound
	/// resets it to 0.
	/// </summary>
	private int nextSpawnPoint;

	private float numCode = 5f;

	private float powNum = 1f;

	private float addNum = (float)10;

	/// <summary>
	/// Seconds accumulated by checkEnemies. It is not reset after a check, so once it passes one
	/// second the scan runs every frame until endRound sets it back to 0.
	/// </summary>
	private float checkEnemyTimer;

	private bool allEnemiesDead;

	private float roundTimer;

	private float giftTimer;

	private float growEnemyTimer;

	/// <summary>
	/// -1 means no round is active, which lets Update test the boss thresholds. NORMAL makes Update
	/// run the enemy check and gift spawning.
	/// </summary>
	private rType roundType;

	/// <summary>
	/// Selects which step Update takes when roundPauseTimer reaches roundPauseDuration.
	/// </summary>
	private pType pauseType;

	private float giftDelay;

	private float enemyDelay;

	private Vector2 bombDelay;

	private float clockTime;

	/// <summary>
	/// Counts up from 0 during a pause; -1 means no pause is pending.
	/// </summary>
	private float roundPauseTimer;

	private float roundPauseDuration;

	/// <summary>
	/// Index of the current round in roundDefinition. It is -1 before the first round and is
	/// incremented by prepareNewRound; it decides which hit threshold Update tests next.
	/// </summary>
	private int roundNumber;

	private bool firstInit;

	private int currentLang;

	/// <summary>
	/// Reads the language setting stored under "cl" (default 0), which later picks the closing
	/// text. The three -1 values put the manager in its idle state: no round, no pause and no round
	/// played yet.
	/// </summary>
	public virtual void Start()
	{
		boss1Manager boss1Manager = this;
		GameObject globalsObject = GameObject.FindWithTag("globals");
		this.@global = (globals)globalsObject.GetComponent("globals");
		this.currentLang = PlayerPrefs.GetInt("cl", 0);
		this.giftsSpawned = new UnityScript.Lang.Array();
		this.actEnemies = new UnityScript.Lang.Array();
		this.roundDefinition = new UnityScript.Lang.Array();
		this.nextSpawnPoint = 0;
		this.roundType = (rType)(-1);
		this.roundPauseTimer = -1;
		this.roundNumber = -1;
		boss1Manager.prepareEnemyCode();
	}

	/// <summary>
	/// Each enemyCode has ten digits, and createEnemies reads digit i as the number of enemies[9 -
	/// i] to spawn. So the first code, "0012002002", spawns one enemies[7], two enemies[6], two
	/// enemies[3] and two enemies[0]. roundType keeps its default here, and giftDelay shrinks from
	/// 10 to 4 seconds across the rounds.
	/// </summary>
	private void prepareEnemyCode()
	{
		roundClass roundClass = new roundClass();
		roundClass.enemyCode = "0012002002";
		roundClass.giftDelay = (float)10;
		this.roundDefinition.Push(roundClass);
		roundClass = new roundClass();
		roundClass.enemyCode = "1010020020";
		roundClass.giftDelay = (float)8;
		this.roundDefinition.Push(roundClass);
		roundClass = new roundClass();
		roundClass.enemyCode = "1020020000";
		roundClass.giftDelay = (float)6;
		this.roundDefinition.Push(roundClass);
		roundClass = new roundClass();
		roundClass.enemyCode = "2030000000";
		roundClass.giftDelay = (float)5;
		this.roundDefinition.Push(roundClass);
		roundClass = new roundClass();
		roundClass.enemyCode = "3100100100";
		roundClass.giftDelay = (float)4;
		this.roundDefinition.Push(roundClass);
	}

	/// <summary>
	/// Stops the round and schedules an END pause, so endRound runs once Update has counted
	/// rPauseDuration seconds.
	/// </summary>
	private void prepareEnd(float rPauseDuration)
	{
		this.roundType = (rType)(-1);
		this.roundPauseTimer = (float)0;
		this.roundPauseDuration = rPauseDuration;
		this.pauseType = pType.END;
		print("PREPARE END!");
	}

	/// <summary>
	/// Destroys the wave and resets the per-round timers and counters. It returns roundType and
	/// roundPauseTimer to -1, so Update goes back to waiting for a threshold. roundNumber is kept,
	/// so the next threshold tested is the one after the round that just ended.
	/// </summary>
	private void endRound()
	{
		boss1Manager boss1Manager = this;
		print("endRound!");
		boss1Manager.clearAllEnemies();
		this.@global.levelG.newFollowSlot(10);
		this.checkEnemyTimer = (float)0;
		this.nextSpawnPoint = 0;
		this.giftTimer = (float)0;
		this.roundTimer = (float)0;
		this.roundType = (rType)(-1);
		this.roundPauseTimer = -1;
		this.bossEnemy.removeStillAnimation("idle");
	}

	/// <summary>
	/// Takes the current round's fixed giftDelay, so roundNumber must already point at a valid
	/// entry. prepareNewRound calls it after incrementing that index.
	/// </summary>
	private void setRandomGiftDelay()
	{
		roundClass roundClass = this.roundDefinition[this.roundNumber] as roundClass;
		this.giftDelay = roundClass.giftDelay;
	}

	/// <summary>
	/// A coroutine runs synchronously up to its first yield, so roundNumber and the three-second
	/// START pause are set in the same frame the PREPARE step fires. Because roundNumber has moved
	/// on, Update no longer matches the same threshold. At 1.8 s the particles and stones appear
	/// and the boss moves to bossTrans, still inside the 3 s before startNewRound spawns enemies.
	/// </summary>
	private IEnumerator prepareNewRound()
	{
		print("prepareNewRound");
		this.roundNumber++;
		this.roundPauseTimer = (float)0;
		this.roundPauseDuration = 3f;
		this.pauseType = pType.START;
		this.setRandomGiftDelay();
		Vector3 bossPos = this.bossEnemy.gameObject.transform.position;
		GameObject bsf = (GameObject)UnityEngine.Object.Instantiate(this.bossSpiralField, bossPos, Quaternion.identity);
		this.bossEnemy.sManager.playSound("die");
		UnityEngine.Object.Destroy(bsf, 2f);
		yield return new WaitForSeconds(1.8f);
		UnityEngine.Object.Instantiate(this.bossParticles, bossPos, Quaternion.identity);
		UnityEngine.Object.Instantiate(this.bossStones, bossPos, Quaternion.identity);
		if (this.audio)
		{
			this.audio.Play();
		}
		this.bossEnemy.transform.position = this.bossTrans.position;
		this.bossEnemy.stillAnimation("flyIdle");
	}

	/// <summary>
	/// Spawns the wave, then takes roundType from the definition. Only NORMAL makes Update run
	/// checkEnemies and createGifts for this round.
	/// </summary>
	private void startNewRound()
	{
		boss1Manager boss1Manager = this;
		boss1Manager.createEnemies();
		roundClass roundClass = this.roundDefinition[this.roundNumber] as roundClass;
		this.roundType = roundClass.roundType;
	}

	/// <summary>
	/// Destroys each enemy entry that is not null, coercing it to UnityEngine.Object for Destroy.
	/// It then empties the list so the next round starts from an empty list.
	/// </summary>
	private void clearAllEnemies()
	{
		for (int i = 0; i < this.actEnemies.length; i++)
		{
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.actEnemies[i], null))
			{
				object enemy = this.actEnemies[i];
				if (!(enemy is UnityEngine.Object))
				{
					enemy = Boo.Lang.Runtime.RuntimeServices.Coerce(enemy, typeof(UnityEngine.Object));
				}
				UnityEngine.Object.Destroy((UnityEngine.Object)enemy);
			}
		}
		this.actEnemies.Clear();
	}

	/// <summary>
	/// Walks the code left to right while enemyIndex counts down from the last position, so digit i
	/// maps to enemies[length - 1 - i]. enemies must hold at least as many prefabs as the code has
	/// digits. An empty code spawns nothing.
	/// </summary>
	private void createEnemies()
	{
		boss1Manager boss1Manager = this;
		roundClass roundClass = this.roundDefinition[this.roundNumber] as roundClass;
		string enemyCode = roundClass.enemyCode;
		int enemyIndex = UnityScript.Lang.Extensions.get_length(enemyCode) - 1;
		if (enemyIndex != -1)
		{
			for (int i = 0; i < UnityScript.Lang.Extensions.get_length(enemyCode); i++)
			{
				// Each character is one digit, so a prefab gets at most nine enemies per round.
				int enemyCount = UnityScript.Lang.UnityBuiltins.parseInt(enemyCode[i].ToString());
				GameObject newEnemy = this.enemies[enemyIndex];
				boss1Manager.createEnemy(newEnemy, enemyCount);
				enemyIndex--;
			}
		}
	}

	/// <summary>
	/// Places enemyCount copies at consecutive spawn points. Once nextSpawnPoint reaches the end of
	/// spawnPoints, the remaining copies are not spawned.
	/// </summary>
	private void createEnemy(GameObject newEnemy, int enemyCount)
	{
		for (int i = 0; i < enemyCount; i++)
		{
			if (this.nextSpawnPoint < UnityScript.Lang.Extensions.get_length(this.spawnPoints))
			{
				Vector3 position = this.spawnPoints[this.nextSpawnPoint].position;
				GameObject spawnedEnemy = (GameObject)UnityEngine.Object.Instantiate(newEnemy, position, Quaternion.identity);
				this.actEnemies.Push(spawnedEnemy);
				this.nextSpawnPoint++;
			}
		}
	}

	/// <summary>
	/// Waits until giftTimer reaches giftDelay, then spawns one random gift prefab at a random
	/// giftPoint, offset by up to 0.5 in x and z. With six or more live gifts nothing spawns and
	/// the timer is not reset, so a gift appears on the first frame a slot frees up.
	/// </summary>
	private void createGifts()
	{
		if (!(this.giftTimer < this.giftDelay))
		{
			int liveGiftCount = 0;
			int giftIndex;
			for (giftIndex = 0; giftIndex < this.giftsSpawned.length; giftIndex++)
			{
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.giftsSpawned[giftIndex], null))
				{
					liveGiftCount++;
				}
			}
			int maxLiveGifts = 6;
			if (liveGiftCount < maxLiveGifts)
			{
				// The integer Random.Range excludes its upper bound, so every index from 0 to the
				// last gift point can be picked.
				int index = UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(this.giftPoints));
				Vector3 position = this.giftPoints[index].position + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), (float)0, UnityEngine.Random.Range(-0.5f, 0.5f));
				GameObject giftPrefab = this.gifts[UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(this.gifts))];
				GameObject spawnedGift = (GameObject)UnityEngine.Object.Instantiate(giftPrefab, position, Quaternion.identity);
				this.giftsSpawned.Push(spawnedGift);
				this.giftTimer = (float)0;
			}
		}
		this.giftTimer += Time.deltaTime;
	}

	/// <summary>
	/// Once a second has accumulated, scans actEnemies. If no entry is left, the round ends.
	/// </summary>
	private void checkEnemies()
	{
		bool b = true;
		boss1Manager boss1Manager = this;
		if (!(this.checkEnemyTimer < 1f))
		{
			print("checkEnemies!");
			this.allEnemiesDead = true;
			for (int i = 0; i < this.actEnemies.length; i++)
			{
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.actEnemies[i], null))
				{
					this.allEnemiesDead = false;
				}
			}
			if (this.allEnemiesDead == b)
			{
				print("allEnemiesDead!");
				boss1Manager.endRound();
			}
		}
		this.checkEnemyTimer += Time.deltaTime;
	}

	/// <summary>
	/// Nothing runs while globals is missing, and the round logic is skipped while the game is
	/// paused. The Q button ends the current round on any frame that gets past those checks.
	/// </summary>
	public virtual void Update()
	{
		boss1Manager boss1Manager = this;
		if (this.@global == null)
		{
			return;
		}
		if (!this.@global.gamePause)
		{
			if (this.bossEnemy && this.roundType == (rType)(-1))
			{
				// A hit status of exactly 0 returns before both the pause handling and the Q
				// check.
				if (this.bossEnemy.getHitStatus() == (float)0)
				{
					return;
				}
				// Each check matches one threshold to one roundNumber, so each threshold starts
				// only one round. The boss is set 0.01 below the threshold. A zero pause duration
				// lets the PREPARE step below fire in this same call. Example: at roundNumber -1
				// with status 0.65, this check fires, the pause block sees 0 >= 0 and
				// prepareNewRound starts this frame.
				if ((this.bossEnemy.getHitStatus() < 0.7f) && this.roundNumber == -1)
				{
					this.bossEnemy.setHitsUntilDeath(0.69f);
					this.bossEnemy.stillAnimation("angry");
					this.pauseType = pType.PREPARE;
					this.roundPauseTimer = (float)0;
					this.roundPauseDuration = (float)0;
				}
				if ((this.bossEnemy.getHitStatus() < 0.5f) && this.roundNumber == 0)
				{
					this.bossEnemy.setHitsUntilDeath(0.49f);
					this.bossEnemy.stillAnimation("angry");
					this.pauseType = pType.PREPARE;
					this.roundPauseTimer = (float)0;
					this.roundPauseDuration = (float)0;
				}
				if ((this.bossEnemy.getHitStatus() < 0.3f) && this.roundNumber == 1)
				{
					this.bossEnemy.setHitsUntilDeath(0.29f);
					this.bossEnemy.stillAnimation("angry");
					this.pauseType = pType.PREPARE;
					this.roundPauseTimer = (float)0;
					this.roundPauseDuration = (float)0;
				}
				if ((this.bossEnemy.getHitStatus() < 0.2f) && this.roundNumber == 2)
				{
					this.bossEnemy.setHitsUntilDeath(0.19f);
					this.bossEnemy.stillAnimation("angry");
					this.pauseType = pType.PREPARE;
					this.roundPauseTimer = (float)0;
					this.roundPauseDuration = (float)0;
				}
				if ((this.bossEnemy.getHitStatus() < 0.1f) && this.roundNumber == 3)
				{
					this.bossEnemy.setHitsUntilDeath(0.09f);
					this.bossEnemy.stillAnimation("angry");
					this.pauseType = pType.PREPARE;
					this.roundPauseTimer = (float)0;
					this.roundPauseDuration = (float)0;
				}
			}
			if (this.bossEnemy == null)
			{
				this.StartCoroutine_Auto(boss1Manager.endGame());
			}
			rType rType = this.roundType;
			if (rType == rType.NORMAL)
			{
				boss1Manager.checkEnemies();
				boss1Manager.createGifts();
			}
			if (this.roundPauseTimer != -1f)
			{
				// The branch that fires sets the timer to -1 first, so each pause step runs only
				// once.
				if (!(this.roundPauseTimer >= this.roundPauseDuration))
				{
					this.roundPauseTimer += Time.deltaTime;
				}
				else
				{
					pType pType = this.pauseType;
					if (pType == pType.PREPARE)
					{
						this.roundPauseTimer = -1f;
						this.StartCoroutine_Auto(boss1Manager.prepareNewRound());
					}
					else if (pType == pType.START)
					{
						this.roundPauseTimer = -1f;
						boss1Manager.startNewRound();
					}
					else if (pType == pType.END)
					{
						print("END!");
						this.roundPauseTimer = -1f;
						boss1Manager.endRound();
					}
				}
			}
		}
		if (Input.GetButtonDown("Q"))
		{
			boss1Manager.endRound();
		}
	}

	/// <summary>
	/// Pauses through globals and waits a second. It then starts the cutscene, sends startExplosion
	/// to this object, hides the crystal and places the player at hedgyFinalTrans before handing
	/// over to showMeTheTruth.
	/// </summary>
	private IEnumerator endGame()
	{
		print("endS-pause!" + Time.time);
		this.@global.pauseOn();
		yield return new WaitForSeconds(1f);
		print("endS!" + Time.time);
		this.@global.tCom.startAnim(string.Empty, this.cutSceneObject);
		this.gameObject.SendMessage("startExplosion");
		this.crystal.active = false;
		this.@global.playerCtrl.gameObject.transform.position = this.hedgyFinalTrans.position;
		this.@global.playerCtrl.gameObject.transform.rotation = this.hedgyFinalTrans.rotation;
		this.@global.playerCtrl.resetMainChildRotation();
		this.StartCoroutine_Auto(this.showMeTheTruth());
	}

	/// <summary>
	/// Switches both the background and the world together, so only one of the two sets is active
	/// at a time.
	/// </summary>
	private void showRealWorld()
	{
		this.fakeBG.SetActiveRecursively(false);
		this.fakeWorld.SetActiveRecursively(false);
		this.realBG.SetActiveRecursively(true);
		this.realWorld.SetActiveRecursively(true);
	}

	private void showFakeWorld()
	{
		this.fakeBG.SetActiveRecursively(true);
		this.fakeWorld.SetActiveRecursively(true);
		this.realBG.SetActiveRecursively(false);
		this.realWorld.SetActiveRecursively(false);
	}

	/// <summary>
	/// After five seconds, flickers between real and fake scenery with gaps shrinking from 1 s to
	/// 0.08 s, ending on the real world. It then plays the panic animation, shows the fader and
	/// sets the closing text: German for language 0, English for 1, and no change for other values.
	/// Before loading "emptyLevel" it adds the achievement count, stores gC = 1 and loadLevel =
	/// "mainMenu" in PlayerPrefs, and saves the game.
	/// </summary>
	private IEnumerator showMeTheTruth()
	{
		yield return new WaitForSeconds(5f);
		this.@global.playerCtrl.playAnimation("scared");
		this.showRealWorld();
		yield return new WaitForSeconds(0.25f);
		this.showFakeWorld();
		yield return new WaitForSeconds(1f);
		this.showRealWorld();
		yield return new WaitForSeconds(0.25f);
		this.showFakeWorld();
		yield return new WaitForSeconds(0.25f);
		this.showRealWorld();
		yield return new WaitForSeconds(0.25f);
		this.showFakeWorld();
		yield return new WaitForSeconds(0.2f);
		this.showRealWorld();
		yield return new WaitForSeconds(0.18f);
		this.showFakeWorld();
		yield return new WaitForSeconds(0.15f);
		this.showRealWorld();
		yield return new WaitForSeconds(0.12f);
		this.showFakeWorld();
		yield return new WaitForSeconds(0.08f);
		this.showRealWorld();
		yield return new WaitForSeconds(0.08f);
		this.showFakeWorld();
		yield return new WaitForSeconds(0.08f);
		this.showRealWorld();
		yield return new WaitForSeconds(0.08f);
		this.showFakeWorld();
		yield return new WaitForSeconds(0.08f);
		this.showRealWorld();
		this.gameObject.SendMessage("endExplosion");
		yield return new WaitForSeconds(8f);
		this.@global.playerCtrl.playAnimation("panic");
		yield return new WaitForSeconds(4f);
		this.@global.gHud.showFader();
		this.tbcText.enabled = true;
		if (this.currentLang == 0)
		{
			this.tbcText.text = "Fortsetzung folgt!";
		}
		if (this.currentLang == 1)
		{
			this.tbcText.text = "To be continued!";
		}
		pririTo.Singleton<AchievementManager>.instance.addCount("finAllLevels");
		PlayerPrefs.SetInt("gC", 1);
		PlayerPrefs.SetString("loadLevel", "mainMenu");
		this.@global.levelG.saveGame();
		yield return new WaitForSeconds(2.5f);
		UnityEngine.Application.LoadLevel("emptyLevel");
	}

	public virtual void Main()
	{
	}
}
/// <summary>
/// Settings for one round. The shown code reads only enemyCode, giftDelay and roundType.
/// </summary>
[Serializable]
public class roundClass
{
	public int roundNr;

	/// <summary>
	/// Ten-digit spawn code decoded by createEnemies.
	/// </summary>
	public string enemyCode;

	public float roundDuration;

	public rType roundType;

	public float giftDelay;

	public Vector2 bombDelay;

	public float enemyDelay;
}
