/*
 * Runs an arena survival mode as a chain of timed rounds, walking a table of round entries built
 * once by prepareEnemyCode, where each entry's index is the zero-based round number. Update does
 * two things every unpaused frame: it runs the current round kind (enemy reinforcements, gifts,
 * clocks, and checks for cleared enemies, a taken coin or an expired countdown), and it advances a
 * stage timer that moves from PREPARE to DESC to START, then to the round itself and finally to
 * END. The roundPauseTimer and pauseType fields are shared by every stage. Setting roundPauseTimer
 * to -1 parks the stage machine until prepareEnd or endRound rearms it. initScript must run before
 * Update does anything, and startCurrentRound chooses the first round. endRound destroys
 * everything the round spawned and resets the per-round timers before the next round is prepared.
 */
using Boo.Lang;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using System.Collections.Generic;
using pririTo;

/// <summary>
/// Arena round controller; its public entry points are initScript, startCurrentRound, getRound and
/// clockTaken, and all other work happens from Update.
/// </summary>
[System.Serializable]
public class survivalFight : MonoBehaviour
{
	/// <summary>
	/// Scene-wide globals component, found by tag in initScript; Update does nothing while it is
	/// null.
	/// </summary>
	private globals global;
	public hudTransform hTrans;
	private Transform hCamera;
	public numRenderer roundNumberRenderer;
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
	public GameObject specialGem;
	public GameObject[] objectsToReset;
	public GameObject box;
	/// <summary>
	/// Holds enemy instances spawned this round, including ones that have since been destroyed;
	/// counts of live enemies compare each entry with null, and the list is emptied only by
	/// endRound.
	/// </summary>
	private Array enemyType;
	private Array actEnemies;
	/// <summary>
	/// Gifts instantiated by createGifts; dead entries stay in the list until clearAllGifts empties
	/// it.
	/// </summary>
	private Array giftsSpawned;
	private Array tntBarrels;
	private GameObject clockSpawned;
	/// <summary>
	/// Round table filled by prepareEnemyCode; roundNumber indexes it directly, so an entry's push
	/// order is its round order.
	/// </summary>
	private Array roundDefinition;
	/// <summary>
	/// The one prefab group spawned for a gem, special gem or coin round, destroyed by
	/// clearInstGroup.
	/// </summary>
	private GameObject currentInstGroup;
	/// <summary>
	/// Child count of the coin round's mine group, captured right after the coin is added;
	/// checkCoin ends the round as soon as the live count differs from it.
	/// </summary>
	private int tmpInt;
	public GameObject bombObject;
	public Transform[] spawnPoints;
	public Transform[] giftPoints;
	public Transform[] tntBarrelPoints;
	public Transform[] clockPoints;
	/// <summary>
	/// Next free entry in spawnPoints; createEnemy fills the points in order and skips any enemy
	/// once the array is used up.
	/// </summary>
	private int nextSpawnPoint;
	private float numCode = 5F;
	private float powNum = 1F;
	private float addNum = 10;
	/// <summary>
	/// Seconds since the last endRound, counted only in normal and hard rounds; checkEnemies waits
	/// until it reaches 2 before looking for survivors.
	/// </summary>
	private float checkEnemyTimer;
	private bool allEnemiesDead;
	/// <summary>
	/// Elapsed seconds of a timed round; clockTaken adds to it, which brings the displayed
	/// countdown closer to zero.
	/// </summary>
	private float roundTimer;
	private float giftTimer;
	private float growEnemyTimer;
	private rType roundType;
	private pType pauseType;
	private float giftDelay;
	private float enemyDelay;
	private Vector2 bombDelay;
	/// <summary>
	/// Time.time when the last clock was taken; createClock waits 5 seconds past it before placing
	/// a new clock.
	/// </summary>
	private float clockTime;
	/// <summary>
	/// Seconds spent in the current stage pause, or -1 once that stage's action has fired, which
	/// stops Update from firing it again.
	/// </summary>
	private float roundPauseTimer;
	private float roundPauseDuration;
	private int roundNumber;
	/// <summary>
	/// True until the first prepareNewRound after initScript, so that call does not save arena
	/// progress.
	/// </summary>
	private bool firstInit;
	
	/// <summary>
	/// Looks up the globals object, prepares the HUD textures and round-number renderer hidden,
	/// resets the spawn lists and builds the round table; it must be called before
	/// startCurrentRound, and it does not start a round itself.
	/// </summary>
	public virtual void  initScript()
	{
		cGlobals.hideActivityView();
		GameObject globalObject = GameObject.FindWithTag("globals");
		global = ((globals)(globalObject.GetComponent("globals")));
		firstInit = true;
		hCamera = global.mCamera.gameObject.transform.Find("hudCamera");
		giftsSpawned = new Array();
		tntBarrels = new Array();
		roundNumberRenderer.createNumber("100", hCamera, new Vector3(0.4F, 0.2F, 0.25F), - 0.15F, 0.068F);
		roundNumberRenderer.updateNumber("0");
		roundNumberRenderer.hide();
		roundTex = hTrans.setGuiTextureTransform(roundTex, 2.5F, 4F);
		roundTex.enabled = false;
		roundDescTex = hTrans.setGuiTextureTransform(roundDescTex, 1.25F, 8F);
		roundDescTex.enabled = false;
		actEnemies = new Array();
		roundDefinition = new Array();
		nextSpawnPoint = 0;
		prepareEnemyCode();
		global.levelG.betaPost("arenaStart");
	}
	
	/// <summary>
	/// Returns the zero-based index of the current round.
	/// </summary>
	public virtual int  getRound()
	{
		return roundNumber;
	}
	
	/// <summary>
	/// Starts play at round cR, counted from 1 in the same way the round box shows roundNumber + 1.
	/// roundNumber is set to cR - 1 here and prepareNewRound adds 1, so the table index becomes cR;
	/// for example, cR = 5 gives an index of 4 and then 5 after the increment.
	/// </summary>
	public virtual void  startCurrentRound(int cR)
	{
		roundNumber = cR;
		roundNumber--;
		// The 999 value is checked in endRound to skip the cleared animation, because no round has
		// actually been played yet.
		roundType = ((rType)(999));
		endRound();
	}

	/// <summary>
	/// Appends one roundClass per round in play order. Each enemyCode digit is an enemy count, with
	/// the rightmost digit for enemies[0], the next digit to its left for enemies[1], and so on. A
	/// delay or duration left at zero makes the setRandom* methods pick their own default range.
	/// </summary>
	private void  prepareEnemyCode()
	{
		roundClass rEntry = new roundClass();
		// A single digit 5 spawns five of enemies[0] from the first five spawn points.
		rEntry.enemyCode = "5";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "14";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "35";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "2";
		rEntry.roundDuration = 30;
		rEntry.enemyDelay = 8F;
		rEntry.roundType = rType.BOMB;
		rEntry.bombDelay = new Vector2(8F, 16F);
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		// An empty code makes createEnemies spawn nothing and makes growEnemies return at once, so
		// this gift round has only gifts.
		rEntry.enemyCode = "";
		rEntry.roundDuration = 30;
		rEntry.giftDelay = 0.9F;
		rEntry.roundType = rType.GIFT;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		// This code has ten digits, so the leading 3 spawns three of enemies[9] and each following
		// zero spawns none of enemies[8] down to enemies[0].
		rEntry.enemyCode = "3000000000";
		rEntry.roundDuration = 30;
		rEntry.giftDelay = 6F;
		rEntry.roundType = rType.ENEMYBOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		// The code "135" spawns one of enemies[2], three of enemies[1] and five of enemies[0], in
		// that order.
		rEntry.enemyCode = "135";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "324";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "";
		rEntry.roundDuration = 30;
		rEntry.roundType = rType.COIN;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "10000000000";
		rEntry.roundType = rType.HARD;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "3005";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "12";
		rEntry.roundDuration = 45;
		rEntry.enemyDelay = 8F;
		rEntry.bombDelay = new Vector2(7F, 14F);
		rEntry.roundType = rType.BOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "4220";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "8000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "2000000004000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "3000000000";
		rEntry.roundDuration = 45;
		rEntry.giftDelay = 6F;
		rEntry.roundType = rType.ENEMYBOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "";
		rEntry.roundDuration = 15;
		rEntry.roundType = rType.GEM;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "2000000040000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "1";
		rEntry.enemyDelay = 12F;
		rEntry.roundDuration = 30;
		rEntry.roundType = rType.COIN;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "122003";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "30200";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "2006000000000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "102";
		rEntry.roundDuration = 60;
		rEntry.enemyDelay = 8F;
		rEntry.roundType = rType.BOMB;
		rEntry.bombDelay = new Vector2(7F, 12F);
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "2";
		rEntry.roundDuration = 30;
		rEntry.giftDelay = 0.9F;
		rEntry.roundType = rType.GIFT;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "20000000000";
		rEntry.roundType = rType.HARD;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "3000000000";
		rEntry.roundDuration = 60;
		rEntry.giftDelay = 6F;
		rEntry.roundType = rType.ENEMYBOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "2000008000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "1";
		rEntry.enemyDelay = 10F;
		rEntry.roundDuration = 30;
		rEntry.roundType = rType.COIN;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "324000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "10000000000000";
		rEntry.giftDelay = 6F;
		rEntry.roundType = rType.HARD;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "3000000000";
		rEntry.roundDuration = 60;
		rEntry.giftDelay = 6F;
		rEntry.roundType = rType.ENEMYBOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "100000006000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "13";
		rEntry.roundDuration = 30;
		rEntry.giftDelay = 0.8F;
		rEntry.roundType = rType.GIFT;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "2200000004000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "423000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "6000400000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "1000000";
		rEntry.enemyDelay = 8F;
		rEntry.roundDuration = 30;
		rEntry.roundType = rType.COIN;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "";
		rEntry.roundDuration = 15;
		rEntry.roundType = rType.GEM;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "2000";
		rEntry.roundDuration = 30;
		rEntry.giftDelay = 0.7F;
		rEntry.roundType = rType.GIFT;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "3000006";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "2003005";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "20000";
		rEntry.roundDuration = 60;
		rEntry.enemyDelay = 6F;
		rEntry.roundType = rType.BOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "8000000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "3000000000";
		rEntry.roundDuration = 60;
		rEntry.giftDelay = 6F;
		rEntry.roundType = rType.ENEMYBOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "15000000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "3003003";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "30020020";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "1000000";
		rEntry.enemyDelay = 8F;
		rEntry.roundDuration = 30;
		rEntry.roundType = rType.COIN;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "1000000";
		rEntry.roundDuration = 45;
		rEntry.giftDelay = 0.65F;
		rEntry.roundType = rType.GIFT;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "10000034000000";
		rEntry.giftDelay = 6F;
		rEntry.roundType = rType.HARD;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "3000000000";
		rEntry.roundDuration = 60;
		rEntry.giftDelay = 6F;
		rEntry.roundType = rType.ENEMYBOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "100304000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "4000400000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "1000000";
		rEntry.roundDuration = 45;
		rEntry.giftDelay = 0.5F;
		rEntry.roundType = rType.GIFT;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "200000";
		rEntry.roundDuration = 60;
		rEntry.enemyDelay = 6F;
		rEntry.roundType = rType.BOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "";
		rEntry.roundDuration = 15;
		rEntry.roundType = rType.GEM;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "1000000";
		rEntry.enemyDelay = 8F;
		rEntry.roundDuration = 30;
		rEntry.roundType = rType.COIN;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "4200000000002";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "2000000000";
		rEntry.roundDuration = 60;
		rEntry.enemyDelay = 6F;
		rEntry.roundType = rType.BOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "4200000000002";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "3000000000";
		rEntry.roundDuration = 60;
		rEntry.giftDelay = 6F;
		rEntry.roundType = rType.ENEMYBOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		// Leading zeros spawn nothing but still take up a position, so this code reaches
		// enemies[6] with a 4 and enemies[0] with a 5.
		rEntry.enemyCode = "0000004000005";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "1000000";
		rEntry.roundDuration = 45;
		rEntry.giftDelay = 0.4F;
		rEntry.roundType = rType.GIFT;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "0000040040000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "0000304000000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "1000000000";
		rEntry.enemyDelay = 8F;
		rEntry.roundDuration = 30;
		rEntry.roundType = rType.COIN;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "3000000";
		rEntry.roundDuration = 60;
		rEntry.enemyDelay = 6F;
		rEntry.roundType = rType.BOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "";
		rEntry.roundDuration = 15;
		rEntry.roundType = rType.GEM;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "0000002002400";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "1000000003020000";
		rEntry.roundType = rType.HARD;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "10000000";
		rEntry.roundDuration = 60;
		rEntry.enemyDelay = 6F;
		rEntry.roundType = rType.BOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "000000008000000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "000000222000000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "3000000000";
		rEntry.roundDuration = 60;
		rEntry.giftDelay = 6F;
		rEntry.roundType = rType.ENEMYBOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "000002200200000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "1000000";
		rEntry.roundDuration = 45;
		rEntry.giftDelay = 0.35F;
		rEntry.roundType = rType.GIFT;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "";
		rEntry.roundDuration = 15;
		rEntry.roundType = rType.GEM;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "1000000000";
		rEntry.enemyDelay = 8F;
		rEntry.roundDuration = 30;
		rEntry.roundType = rType.COIN;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "10000000";
		rEntry.roundDuration = 60;
		rEntry.enemyDelay = 6F;
		rEntry.roundType = rType.BOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "0100010003000000";
		rEntry.roundType = rType.HARD;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "0000000000000009";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "3000000000";
		rEntry.roundDuration = 60;
		rEntry.giftDelay = 6F;
		rEntry.roundType = rType.ENEMYBOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "0000000009000000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "1000000000";
		rEntry.roundDuration = 45;
		rEntry.giftDelay = 0.3F;
		rEntry.roundType = rType.GIFT;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "";
		rEntry.roundDuration = 15;
		rEntry.roundType = rType.GEM;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "0002000205000000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "20000000";
		rEntry.roundDuration = 60;
		rEntry.enemyDelay = 6F;
		rEntry.roundType = rType.BOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "0000004050000000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "1000000000";
		rEntry.enemyDelay = 8F;
		rEntry.roundDuration = 30;
		rEntry.roundType = rType.COIN;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "0110000004000000";
		rEntry.roundType = rType.HARD;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "2000000000000";
		rEntry.roundDuration = 45;
		rEntry.giftDelay = 0.265F;
		rEntry.roundType = rType.GIFT;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "0000220023000000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "200000000";
		rEntry.roundDuration = 60;
		rEntry.enemyDelay = 6F;
		rEntry.roundType = rType.BOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "3001000000";
		rEntry.roundDuration = 60;
		rEntry.giftDelay = 6F;
		rEntry.roundType = rType.ENEMYBOMB;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "0010000404000000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "1000000000000";
		rEntry.enemyDelay = 8F;
		rEntry.roundDuration = 30;
		rEntry.roundType = rType.COIN;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		// A gem round with a code: it spawns its enemies once in startNewRound, and Update never
		// calls growEnemies for gem rounds.
		rEntry.enemyCode = "4000000000";
		rEntry.roundDuration = 15;
		rEntry.roundType = rType.GEM;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "0104000004000000";
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "200000000000";
		rEntry.roundDuration = 45;
		rEntry.giftDelay = 0.25F;
		rEntry.roundType = rType.GIFT;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "41000000004000000";
		rEntry.roundType = rType.HARD;
		roundDefinition.Push((object)(rEntry));
		rEntry = new roundClass();
		rEntry.enemyCode = "";
		rEntry.roundDuration = 59;
		rEntry.giftDelay = 0.2F;
		// The special gem round spawns the specialGem prefab and shows the "thxForPlay" dialog in
		// showRoundDesc.
		rEntry.roundType = rType.SPECIALGEM;
		roundDefinition.Push((object)(rEntry));
	}
	
	/// <summary>
	/// Turns one lowercase hex letter into its decimal text, so "c" becomes "12", and any other
	/// string comes back unchanged for int.Parse; this is what lets one enemyCode digit stand for
	/// up to fifteen enemies.
	/// </summary>
	private string convertHexToInt(string str)
	{
		switch (str) {
			case "a":
				str = "10";
				break;
			case "b":
				str = "11";
				break;
			case "c":
				str = "12";
				break;
			case "d":
				str = "13";
				break;
			case "e":
				str = "14";
				break;
			case "f":
				str = "15";
				break;
		}
		return str;
	}
	
	/// <summary>
	/// Ends active play and arms the END stage. Because roundType becomes NONE, Update stops the
	/// round logic, and endRound runs once rPauseDuration seconds have passed. Input is not forced
	/// off during an END pause.
	/// </summary>
	private void  prepareEnd(float rPauseDuration)
	{
		roundType = rType.NONE;
		roundPauseTimer = 0;
		roundPauseDuration = rPauseDuration;
		pauseType = pType.END;
		print("PREPARE END!");
	}
	
	/// <summary>
	/// Tears down the round and arms the PREPARE stage. It stops the bomb, destroys gifts, enemies,
	/// barrels, the prefab group, apples and the clock, resets registered objects, hides the
	/// countdown and pauses input. It is reached from the END stage, from updateRoundTimer when
	/// time runs out, from startCurrentRound and from the "Q" button.
	/// </summary>
	private void  endRound()
	{
		bool bomb = true;
		// The bomb is stopped and deactivated only if a bomb round left it active.
		if (bombObject.active == bomb) {
			bombObject.BroadcastMessage("stop");
			bombObject.SetActiveRecursively(false);
		}
		clearAllGifts();
		clearAllEnemies();
		clearTntBarrels();
		clearInstGroup();
		clearApples();
		clearClock();
		resetObjects();
		global.gHud.timeRenderer.hide();
		global.gHud.hideClock();
		global.levelG.newFollowSlot(6);
		global.inputPause = true;
		global.playerCtrl.clearBuffers();
		// Only a real round end with a living player gets the respawn, the finish animation and
		// sound, and the cleared dialog; the 999 start sentinel skips all of it.
		if (roundType != ((rType)(999)) && !global.playerCtrl.isPlayerDead()) {
			StartCoroutine(global.playerCtrl.respawnPlayerSimple());
			global.playerCtrl.playAnimation("levelFinished");
			global.playerCtrl.playSound("yeah");
			global.playerCtrl.resetMainChildRotation();
			global.playerCtrl.resetHurtStatus();
			StartCoroutine(showCleared());
		}
		checkEnemyTimer = 0;
		nextSpawnPoint = 0;
		giftTimer = 0;
		roundTimer = 0;
		roundType = rType.NONE;
		roundPauseTimer = 0;
		// After one second, Update calls prepareNewRound.
		roundPauseDuration = 1;
		pauseType = pType.PREPARE;
	}

	/// <summary>
	/// Copies the round's enemyDelay into the spawn interval, or picks 2.5 to 5 seconds when the
	/// entry leaves it at zero; growEnemies calls it again after every reinforcement check.
	/// </summary>
	private void  setRandomEnemyDelay()
	{
		roundClass rEntry = roundDefinition[roundNumber] as roundClass;
		enemyDelay = rEntry.enemyDelay;
		if (enemyDelay == 0) {
			enemyDelay = UnityEngine.Random.Range(2.5F, 5F);
		}
	}
	
	/// <summary>
	/// Copies the round's giftDelay, or picks 10 to 14 seconds when it is zero; createGifts rerolls
	/// it after each gift it spawns.
	/// </summary>
	private void  setRandomGiftDelay()
	{
		roundClass rEntry = roundDefinition[roundNumber] as roundClass;
		giftDelay = rEntry.giftDelay;
		if (giftDelay == 0) {
			giftDelay = UnityEngine.Random.Range(10F, 14F);
		}
	}
	
	/// <summary>
	/// Uses the round's bombDelay range, or 6 to 10 when both components are zero; startNewRound
	/// sends the result to the bomb object.
	/// </summary>
	private void  setRandomBombDelay()
	{
		roundClass rEntry = roundDefinition[roundNumber] as roundClass;
		bombDelay = rEntry.bombDelay;
		if (bombDelay.x == 0 && bombDelay.y == 0) {
			bombDelay = new Vector2(6F, 10F);
		}
	}
	
	/// <summary>
	/// Puts a coin under a random child named "coinSpawn" of the mine group and parents it there,
	/// then stores the group's child count so checkCoin can notice when the coin leaves the group.
	/// </summary>
	private void  hideCoin(GameObject mineGroup)
	{
		Array coinSpawn = new Array();
		foreach (Transform child in mineGroup.transform) {
			if (child.gameObject.name == "coinSpawn") {
				coinSpawn.Push(child);
			}
		}
		// The integer Random.Range excludes its upper bound, so any of the collected points can be
		// chosen.
		int coinIndex = UnityEngine.Random.Range(0, coinSpawn.length);
		Transform coinTrans = (Transform)coinSpawn[coinIndex];
		GameObject newCoin = ((GameObject)(UnityEngine.Object.Instantiate(coin, coinTrans.position, Quaternion.identity)));
		newCoin.transform.parent = mineGroup.transform;
		tmpInt = mineGroup.transform.childCount;
	}
	
	/// <summary>
	/// Moves to the next round index. Past index 100 it saves 100 and loads the "arenaMenu" scene.
	/// Otherwise it shows the round-number box, saves progress except on the first call, and arms a
	/// 2-second DESC stage.
	/// </summary>
	private void  prepareNewRound()
	{
		roundNumber++;
		if (roundNumber >= 101) {
			global.levelG.saveArena(100, false);
			Application.LoadLevel("arenaMenu");
		}
		else {
			box = dBoxCreate.instance.arenaBox((roundNumber + 1));
			Singleton<langManager>.instance.swapFonts();
			if (!firstInit) {
				// Saves the index of the round about to start, which equals the number of rounds
				// already played when the run began at index 0.
				global.levelG.saveArena(roundNumber, false);
			}
			firstInit = false;
			roundPauseTimer = 0;
			roundPauseDuration = 2;
			pauseType = pType.DESC;
		}
	}
	
	/// <summary>
	/// Replaces the round-number box with a dialog chosen by the round kind, then arms a 2-second
	/// START stage; a kind with no matching branch leaves no dialog.
	/// </summary>
	private void  showRoundDesc()
	{
		UnityEngine.Object.Destroy(box);
		roundClass rEntry = roundDefinition[roundNumber] as roundClass;
		rType type = rEntry.roundType;
		if (type == rType.NORMAL) {
			box = dBoxCreate.instance.arenaBox2("EnemyRound");
		}
		if (type == rType.BOMB) {
			box = dBoxCreate.instance.arenaBox2("BombRound");
		}
		if (type == rType.ENEMYBOMB) {
			box = dBoxCreate.instance.arenaBox2("tntRound");
		}
		if (type == rType.GIFT) {
			box = dBoxCreate.instance.arenaBox2("crateRound");
		}
		if (type == rType.GEM) {
			box = dBoxCreate.instance.arenaBox2("GemRound");
		}
		if (type == rType.COIN) {
			box = dBoxCreate.instance.arenaBox2("CoinRound");
		}
		if (type == rType.HARD) {
			box = dBoxCreate.instance.arenaBox2("HardFight");
		}
		if (type == rType.SPECIALGEM) {
			box = dBoxCreate.instance.arenaBox2("thxForPlay");
		}
		Singleton<langManager>.instance.swapFonts();
		roundPauseTimer = 0;
		roundPauseDuration = 2;
		pauseType = pType.START;
	}
	
	/// <summary>
	/// Starts play for the current entry. It spawns the opening wave, loads the gift and enemy
	/// delays, releases input and does the kind-specific setup. It is a coroutine only so the bomb
	/// round can wait before sending its delay.
	/// </summary>
	private IEnumerator  startNewRound()
	{
		UnityEngine.Object.Destroy(box);
		createEnemies();
		roundClass rEntry = roundDefinition[roundNumber] as roundClass;
		roundType = rEntry.roundType;
		setRandomGiftDelay();
		setRandomEnemyDelay();
		// Input stays paused through every stage pause and is released only here.
		global.inputPause = false;
		switch (roundType) {
			case rType.NORMAL:
				createTntBarrels();
				break;
			case rType.HARD:
				createTntBarrels();
				break;
			case rType.GIFT:
				global.gHud.timeRenderer.show();
				global.gHud.showClock();
				float rDuration = rEntry.roundDuration;
				StartCoroutine(global.playerCtrl.getCrazyFree(rDuration));
				break;
			case rType.GEM:
				// Picks one of gems[0] to gems[2], because the integer upper bound 3 is excluded.
				int gemIndex = UnityEngine.Random.Range(0, 3);
				currentInstGroup = ((GameObject)UnityEngine.Object.Instantiate(gems[gemIndex]));
				global.gHud.timeRenderer.show();
				global.gHud.showClock();
				break;
			case rType.SPECIALGEM:
				currentInstGroup = ((GameObject)UnityEngine.Object.Instantiate(specialGem));
				global.gHud.timeRenderer.show();
				global.gHud.showClock();
				break;
			case rType.COIN:
				// Random.Range(0, 1) returns 0 every time, so mines[0] is the layout used.
				int mineIndex = UnityEngine.Random.Range(0, 1);
				currentInstGroup = ((GameObject)UnityEngine.Object.Instantiate(mines[mineIndex]));
				hideCoin(currentInstGroup);
				global.gHud.timeRenderer.show();
				global.gHud.showClock();
				break;
			case rType.BOMB:
				setRandomBombDelay();
				bombObject.SetActiveRecursively(true);
				global.levelG.newFollowSlot(12);
				global.gHud.timeRenderer.show();
				global.gHud.showClock();
				// The delay range is broadcast to the bomb's children only after the object has
				// been active for 0.1 seconds.
				yield return new WaitForSeconds(0.1F);
				bombObject.BroadcastMessage("setBombDelay", bombDelay);
				break;
			case rType.ENEMYBOMB:
				global.levelG.newFollowSlot(30);
				global.gHud.timeRenderer.show();
				global.gHud.showClock();
				break;
		}
	}
	
	/// <summary>
	/// Destroys each gift that still exists and still has a collider, then empties the list; a gift
	/// with no collider is left in the scene.
	/// </summary>
	private void  clearAllGifts()
	{
		if (giftsSpawned.length > 0) {
			for (int i = 0; i < giftsSpawned.length; i++) {
				if (((UnityEngine.Object)(giftsSpawned[i])) != null) {
					GameObject curObject = ((GameObject)(giftsSpawned[i]));
					if (curObject.collider != null) {
						UnityEngine.Object.Destroy(curObject);
					}
				}
			}
			giftsSpawned.Clear();
		}
	}
	
	/// <summary>
	/// Sends "resetObject" to each configured object that exists and is active; inactive ones keep
	/// their state.
	/// </summary>
	private void  resetObjects()
	{
		GameObject[] bObject = objectsToReset;
		foreach (GameObject go in bObject) {
			if (go && go.active) {
				go.SendMessage("resetObject");
			}
		}
	}
	
	/// <summary>
	/// Destroys the gem, special gem or mine group, if one exists.
	/// </summary>
	private void  clearInstGroup()
	{
		if (currentInstGroup) {
			UnityEngine.Object.Destroy(currentInstGroup);
		}
	}
	
	/// <summary>
	/// Destroys every scene object tagged "apple" or "appleCrate", wherever it came from.
	/// </summary>
	private void  clearApples()
	{
		GameObject[] applePlanks = GameObject.FindGameObjectsWithTag("apple");
		foreach (GameObject plank in applePlanks) {
			if (plank) {
				UnityEngine.Object.Destroy(plank);
			}
		}
		GameObject[] appleCrates = GameObject.FindGameObjectsWithTag("appleCrate");
		foreach (GameObject crate in appleCrates) {
			if (crate) {
				UnityEngine.Object.Destroy(crate);
			}
		}
	}
	
	/// <summary>
	/// Destroys the enemies that are still alive and empties the list so the next round counts from
	/// zero.
	/// </summary>
	private void  clearAllEnemies()
	{
		for (int i = 0; i < actEnemies.length; i++) {
			if (((UnityEngine.Object)(actEnemies[i])) != null) {
				UnityEngine.Object.Destroy(((UnityEngine.Object)(actEnemies[i])));
			}
		}
		actEnemies.Clear();
	}
	
	/// <summary>
	/// Destroys the surviving barrels from createTntBarrels and empties the list.
	/// </summary>
	private void  clearTntBarrels()
	{
		for (int i = 0; i < tntBarrels.length; i++) {
			if (((UnityEngine.Object)(tntBarrels[i])) != null) {
				UnityEngine.Object.Destroy(((UnityEngine.Object)(tntBarrels[i])));
			}
		}
		tntBarrels.Clear();
	}
	
	/// <summary>
	/// Spawns the opening wave from the round's enemyCode. It reads the code left to right while
	/// enemyIndex counts down from Length - 1, so the first character belongs to the highest enemy
	/// slot and the last to enemies[0].
	/// </summary>
	private void  createEnemies()
	{
		roundClass rEntry = roundDefinition[roundNumber] as roundClass;
		string enemyString = rEntry.enemyCode;
		int enemyIndex = (int)(enemyString.Length - 1);
		// An empty code gives an index of -1 and spawns nothing.
		if (enemyIndex != -1) {
			for (int i = 0; i < enemyString.Length; i++) {
				int enemyCount = int.Parse(convertHexToInt(enemyString[i].ToString()));
				GameObject newEnemy = enemies[enemyIndex];
				createEnemy(newEnemy, enemyCount);
				enemyIndex--;
			}
		}
	}
	
	/// <summary>
	/// Spawns enemyCount copies at consecutive spawn points; once nextSpawnPoint reaches
	/// spawnPoints.Length, the remaining copies are dropped without an error.
	/// </summary>
	private void  createEnemy(GameObject newEnemy, int enemyCount)
	{
		for (int enemyIndex = 0; enemyIndex < enemyCount; enemyIndex++) {
			if (nextSpawnPoint < spawnPoints.Length) {
				Vector3 spawnPos = spawnPoints[nextSpawnPoint].position;
				GameObject createdEnemy = ((GameObject)(UnityEngine.Object.Instantiate(newEnemy, spawnPos, Quaternion.identity)));
				actEnemies.Push(createdEnemy);
				nextSpawnPoint++;
			}
		}
	}
	
	/// <summary>
	/// Places barrels according to the zero-based round index: none before index 2, then 1, 2 from
	/// index 9, 4 from 19, 5 from 25 and 6 from 30. For example, index 20 gives 4 barrels at
	/// tntBarrelPoints[0] to [3], using each point's rotation.
	/// </summary>
	private void  createTntBarrels()
	{
		int maxBarrel = 0;
		if (roundNumber >= 2) {
			maxBarrel = 1;
		}
		if (roundNumber >= 9) {
			maxBarrel = 2;
		}
		if (roundNumber >= 19) {
			maxBarrel = 4;
		}
		if (roundNumber >= 25) {
			maxBarrel = 5;
		}
		if (roundNumber >= 30) {
			maxBarrel = 6;
		}
		// Uses the first maxBarrel barrel points, so up to six must be assigned for late rounds.
		for (int i = 0; i < maxBarrel; i++) {
			Vector3 spawnPos = tntBarrelPoints[i].position;
			GameObject createdTnt = ((GameObject)(UnityEngine.Object.Instantiate(tntBarrel, spawnPos, tntBarrelPoints[i].rotation)));
			tntBarrels.Push(createdTnt);
		}
	}
	
	/// <summary>
	/// Each frame, once giftTimer reaches giftDelay, counts the live gifts and spawns one if there
	/// are fewer than the cap. The cap is 6, or 12 when the delay is under a second. For example,
	/// with a delay of 0.9 the cap is 12 and a gift appears about every 0.9 seconds until twelve
	/// are alive.
	/// </summary>
	private void  createGifts()
	{
		if (!(giftTimer < giftDelay)) {
			int activeGifts = 0;
			for (int i = 0; i < giftsSpawned.length; i++) {
				if (((UnityEngine.Object)(giftsSpawned[i])) != null) {
					activeGifts++;
				}
			}
			int maxGifts = 6;
			if (!(giftDelay >= 1)) {
				maxGifts = 12;
			}
			// At the cap the timer is not reset, so a gift appears on the first frame a slot frees
			// up.
			if (activeGifts < maxGifts) {
				setRandomGiftDelay();
				int giftIndex = UnityEngine.Random.Range(0, giftPoints.Length);
				// Each gift gets a random offset of up to half a unit on X and Z from its chosen
				// point, so repeated picks of the same point do not stack exactly.
				Vector3 spawnPos = giftPoints[giftIndex].position + new Vector3(UnityEngine.Random.Range(- 0.5F, 0.5F), 0, UnityEngine.Random.Range(- 0.5F, 0.5F));
				GameObject newGift = gifts[UnityEngine.Random.Range(0, gifts.Length)];
				GameObject createdGift = ((GameObject)(UnityEngine.Object.Instantiate(newGift, spawnPos, Quaternion.identity)));
				giftsSpawned.Push(createdGift);
				giftTimer = 0;
			}
		}
		giftTimer += Time.deltaTime;
	}
	
	/// <summary>
	/// Keeps at most one clock in the scene. A new one goes to a random clock point once none
	/// exists and more than 5 seconds have passed since the last clock was taken; it is parented to
	/// this object.
	/// </summary>
	private void  createClock()
	{
		if (clockSpawned == null) {
			if (!(Time.time <= clockTime + 5)) {
				int clockIndex = UnityEngine.Random.Range(0, clockPoints.Length);
				Vector3 spawnPos = clockPoints[clockIndex].position;
				clockSpawned = ((GameObject)(UnityEngine.Object.Instantiate(clock, spawnPos, Quaternion.identity)));
				clockSpawned.transform.parent = transform;
			}
		}
	}
	
	/// <summary>
	/// Called when the player takes the clock. It shows checkpoint texture 1, starts the 5-second
	/// respawn wait and destroys the clock. The 5 seconds are added to elapsed round time, so a
	/// 30-second round with 20 seconds left drops to 15.
	/// </summary>
	public virtual void  clockTaken()
	{
		global.gHud.setCheckPointTex(checkPointTex2D[1]);
		global.gHud.showCheckPointTex();
		clockTime = Time.time;
		UnityEngine.Object.Destroy(clockSpawned);
		roundTimer += 5;
		global.sController.playSound("gem");
	}
	
	/// <summary>
	/// After 0.35 seconds, shows the "checkPoint" dialog when the index is 9, 19, 29 and so on
	/// (rounds 10, 20, 30 as displayed), or "roundCleared" otherwise, and destroys it 1.5 seconds
	/// later.
	/// </summary>
	public virtual IEnumerator  showCleared()
	{
		yield return new WaitForSeconds(0.35F);
		if ((roundNumber % 10) == 9) {
			box = dBoxCreate.instance.arenaBox2("checkPoint");
		}
		else {
			box = dBoxCreate.instance.arenaBox2("roundCleared");
		}
		Singleton<langManager>.instance.swapFonts();
		UnityEngine.Object.Destroy(box, 1.5F);
	}
	
	private void  clearClock()
	{
		if (clockSpawned != null) {
			UnityEngine.Object.Destroy(clockSpawned);
		}
	}
	
	/// <summary>
	/// Once 2 seconds have passed since the round began, checks every frame whether any spawned
	/// enemy is still alive; when none are, it arms a 2-second END stage.
	/// </summary>
	private void  checkEnemies()
	{
		bool dead = true;
		if (!(checkEnemyTimer < 2)) {
			allEnemiesDead = true;
			for (int i = 0; i < actEnemies.length; i++) {
				if (((UnityEngine.Object)(actEnemies[i])) != null) {
					allEnemiesDead = false;
				}
			}
			// The dead local is just the constant true, so this branch runs whenever no live enemy
			// was found.
			if (allEnemiesDead == dead) {
				prepareEnd(2);
			}
		}
		checkEnemyTimer += Time.deltaTime;
	}
	
	/// <summary>
	/// Ends the coin round a quarter second after the mine group's child count changes from the
	/// value hideCoin stored, and freezes input right away.
	/// </summary>
	private void  checkCoin()
	{
		if (tmpInt != currentInstGroup.transform.childCount) {
			global.inputPause = true;
			global.playerCtrl.clearBuffers();
			prepareEnd(0.25F);
		}
	}
	
	/// <summary>
	/// Sends reinforcements in rounds that have an enemy code. Each time growEnemyTimer passes
	/// enemyDelay, it rerolls the delay and, if fewer than 3 enemies are alive, spawns another full
	/// wave from enemyCode, using the same digit order as createEnemies.
	/// </summary>
	private void  growEnemies()
	{
		roundClass rEntry = roundDefinition[roundNumber] as roundClass;
		string enemyString = rEntry.enemyCode;
		if (enemyString == "") {
			return;
		}
		if (!(growEnemyTimer <= enemyDelay)) {
			setRandomEnemyDelay();
			int actCount = 0;
			for (int i = 0; i < actEnemies.length; i++) {
				if (((UnityEngine.Object)(actEnemies[i])) != null) {
					actCount++;
				}
			}
			if (actCount < 3) {
				int enemyIndex = (int)(enemyString.Length - 1);
				if (enemyIndex != -1) {
					// In coin rounds, reinforcements restart at spawn point 0 once four points
					// have been used, so they reuse the first four points.
					if (roundType == rType.COIN && nextSpawnPoint >= 4) {
						nextSpawnPoint = 0;
					}
					// When every spawn point is used, this check only rewinds nextSpawnPoint to 0,
					// and the wave comes at the next interval.
					if (nextSpawnPoint < spawnPoints.Length) {
						for (int i = 0; i < enemyString.Length; i++) {
							int enemyCount = int.Parse(convertHexToInt(enemyString[i].ToString()));
							GameObject newEnemy = enemies[enemyIndex];
							createEnemy(newEnemy, enemyCount);
							enemyIndex--;
						}
					}
					else {
						nextSpawnPoint = 0;
					}
				}
			}
			growEnemyTimer = 0;
		}
		growEnemyTimer += Time.deltaTime;
	}
	
	/// <summary>
	/// Adds the frame time to the elapsed time and shows the rounded remaining seconds, clamped at
	/// 0; for example, 30 - 12.6 shows 17. Once elapsed reaches the duration, it calls endRound
	/// directly, with no END pause.
	/// </summary>
	private void  updateRoundTimer()
	{
		roundClass rEntry = roundDefinition[roundNumber] as roundClass;
		float rDuration = rEntry.roundDuration;
		roundTimer += Time.deltaTime;
		int dTimer = (int)Mathf.Round(rDuration - roundTimer);
		if (dTimer < 0) {
			dTimer = 0;
		}
		global.gHud.timeRenderer.updateNumber(dTimer.ToString());
		if (roundTimer >= rDuration) {
			endRound();
		}
	}
	
	/// <summary>
	/// Runs the per-frame logic for the active round kind, then advances the stage timer. While a
	/// stage is counting, input is held paused (except during END). When the stage time is reached,
	/// roundPauseTimer is set to -1 before the stage's action runs.
	/// </summary>
	public virtual void  Update()
	{
		if (global == null) {
			return;
		}
		// While the game is paused, neither round logic nor stage timers advance, but the "Q"
		// check below still runs.
		if (!global.gamePause) {
			switch (roundType) {
				case rType.NORMAL:
					createGifts();
					checkEnemies();
					break;
				case rType.HARD:
					createGifts();
					checkEnemies();
					break;
				case rType.GIFT:
					growEnemies();
					createGifts();
					updateRoundTimer();
					break;
				case rType.GEM:
					updateRoundTimer();
					break;
				case rType.SPECIALGEM:
					updateRoundTimer();
					break;
				case rType.COIN:
					growEnemies();
					checkCoin();
					updateRoundTimer();
					break;
				case rType.BOMB:
					growEnemies();
					createClock();
					updateRoundTimer();
					break;
				case rType.ENEMYBOMB:
					growEnemies();
					createGifts();
					createClock();
					updateRoundTimer();
					break;
			}
			// After START fires, roundPauseTimer stays at -1 throughout play, so neither branch
			// runs until prepareEnd or endRound sets it to 0.
			if (roundPauseTimer != -1 && roundPauseTimer < roundPauseDuration) {
				roundPauseTimer += Time.deltaTime;
				if (pauseType != pType.END) {
					global.inputPause = true;
					global.playerCtrl.clearBuffers();
				}
			}
			else if (roundPauseTimer != -1 && roundPauseTimer >= roundPauseDuration) {
				switch (pauseType) {
					case pType.PREPARE:
						roundPauseTimer = -1;
						prepareNewRound();
						break;
					case pType.DESC:
						roundPauseTimer = -1;
						showRoundDesc();
						break;
					case pType.START:
						roundPauseTimer = -1;
						StartCoroutine(startNewRound());
						break;
					case pType.END:
						print("END!");
						roundPauseTimer = -1;
						endRound();
						break;
				}
			}
		}
		// Pressing the "Q" button ends the current round at once, whatever the pause state.
		if (Input.GetButtonDown("Q")) {
			endRound();
		}
	}
}
