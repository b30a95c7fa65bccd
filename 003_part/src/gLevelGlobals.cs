/*
 * Abstract contract for a level's globals component. Every member is abstract, so a subclass
 * supplies all behaviour, including Start, OnEnable and Update, which Unity calls on the concrete
 * component. Its members cover gem, coin and potion counts, follow slots for enemies, the lists of
 * objects to reset or activate, purchase results, scoring, saving and sound gating.
 */
using System.Collections;
using UnityEngine;

// The level hub that every level's globals object carries; levelGlobals holds the game's own rules.
public abstract class gLevelGlobals : MonoBehaviour
{
	public abstract void Start();
	public abstract void OnEnable();
	public abstract void SetGemValues();
	public abstract void setAchMult(float mult);
	public abstract int getGemCount();
	public abstract int getArenaGemCount();
	public abstract void add_totalGemCount(int addValue);
	public abstract void add_coinCount(int addValue);
	public abstract void add_crazyPotionCount(int addValue);
	public abstract void newFollowSlot(int count);
	public abstract bool checklFollowSlot(GameObject enemy);
	public abstract void clearFollowSlot(GameObject enemy);
	/// <summary>
	/// Members returning IEnumerator are meant to run as coroutines through StartCoroutine; calling
	/// one directly runs none of its body.
	/// </summary>
	public abstract IEnumerator levelFinished();
	public abstract void resetObjectsBefore();
	public abstract void activateObjectsBeforeReset();
	public abstract void resetObjects();
	public abstract void addObjectToActivate(GameObject obj);
	public abstract void addObjectToReset(GameObject obj);
	public abstract void resetObjectsInstant();
	public abstract void addApple();
	public abstract void addAppleCrate();
	public abstract void addMaxHealth();
	public abstract void addCrazyPotion();
	public abstract void subCrazyPotion();
	public abstract void QuickShopClosed();
	public abstract void PurchaseSucceeded();
	public abstract void PurchaseCancelled();
	public abstract void PurchaseFailed();
	public abstract IEnumerator RespawnAfterSaveMePurchase();
	public abstract void SaveMeButtonElapsed();
	public abstract IEnumerator subtractHealth();
	public abstract void calcLevelScore();
	public abstract void clearArenaValues();
	public abstract void calcLevelGems();
	public abstract void calcArenaGems();
	public abstract void calcLevelProgress();
	public abstract void addGemByEnemyValue(int gemValue, int killCount, Vector3 enemyPos);
	public abstract void addGemByTypeNoSound(string gemType);
	public abstract void addGemByType(string gemType);
	public abstract void addGemByApple();
	public abstract int getTotalScore();
	public abstract void saveGems();
	public abstract void loadNextLevel();
	public abstract void saveGame();
	public abstract void saveArena(int cRound, bool addHealth);
	public abstract void betaPost(string postType);
	public abstract void calibrateDevice();
	/// <summary>
	/// soundManager.playSoundIfAllowed calls this with the sound name and the randomly picked clip
	/// index. A false result makes it play nothing for that call.
	/// </summary>
	public abstract bool isSoundAllowed(string soundId, int soundIndex);
	public abstract void setNewSound(string soundId, int soundIndex);
	public abstract void Update();
	public abstract void Main();
}
