/*
 * Spawns pickups or enemies at this object's position on Start, on resetObject, or when
 * summonObject is called directly. summonObject prefers specialObject, which is dropped once its
 * bonus gem is marked collected. Without one it spawns all linearObjects, then either one random
 * pick or, if cheat is set, a potion chosen by health. Helmet prefabs are swapped for the
 * helmetItems entry matching the helmet status read at Start. Gem and enemy spawns add to
 * achievement totals.
 */
using UnityEngine;

[System.Serializable]
public class explosionScript : MonoBehaviour 
{
 private globals global;
 public bool empty = false;
 //directly summon this object on start
 public GameObject crazyPotion;
 //choose from helmets depending on player's status
 public GameObject[] helmetItems;
 //spawn everything during linear spawn
 public bool linearSpawn = false;
 public GameObject[] linearObjects = null;
 //randomly select one of the random objects during random spawn
 public bool randomSpawn = false;
 public GameObject[] randomObjects = null;
 //only spawns special object
 public GameObject specialObject;

 public bool cheat = false;
 public GameObject[] cheatObjects;

 public bool summonOnStart = false;
 public bool summonOnReset = false;
 public bool summonOnResetAddition = false;
 public bool checkHelmet = false;
 private GameObject newObject;
 private GameObject newSpawnObjectOnReset;
 private int cHelmetStatus;


 public void Start ()
 {
 	global = (globals)GameObject.FindWithTag("globals").GetComponent("globals");
	cHelmetStatus = global.levelG.helmetStatus;
    if (summonOnStart == true)
    {
        this.summonObject();
    }
 }

 public void resetObject ()
 {
    // Spawns again only when the last spawned instance is gone, since Unity's null check turns
    // true after Destroy; with checkHelmet the player controller must also report that a helmet is
    // required.
    if (summonOnReset == (true) && newObject == null)
    {
	 if (checkHelmet == true) {
	   if (global.playerCtrl.isHelmetRequired()) {
        this.summonObject();
	   }
	 } else {
	                 this.summonObject();
	 }
    }

    // When the block above has just spawned, newObject is set, so having both flags does not spawn
    // twice.
    if(summonOnResetAddition == true) {
      if(newObject == null)
        this.summonObject();
    }
 }

 //for random object summoning
 public void getSummonObjectName()
 {
 }

 public void checkBonusGems() {
 //prevents them from re-appearing at the spawn point after collecting them
 if(specialObject!=null) {
   // A flag value of 1 clears specialObject for the rest of this component's life, so later
   // summons fall through to the other spawn modes.
   if(specialObject.tag == "bG_1" && global.levelG.bonusGem_1 == 1) {
   	specialObject = null;
	}
   else if(specialObject.tag == "bG_2" && global.levelG.bonusGem_2 == 1) {
   	specialObject = null;
	}
   else if(specialObject.tag == "bG_3" && global.levelG.bonusGem_3 == 1) {
   	specialObject = null;
	}
  }
 }

 public void summonObject ()
 {
  if(empty == true) { return; }

//*** do not summon them if already collected
  checkBonusGems();
//***

  if (specialObject != null) {
   if(specialObject.name == "helmetItemSt1") {
      // cHelmetStatus is used directly as an index, so helmetItems needs an entry for every status
      // value; this also overwrites specialObject for later summons.
      specialObject = helmetItems[cHelmetStatus];
   }
   newObject = (GameObject)Instantiate(specialObject,transform.position,Quaternion.identity);
   checkObjectForAchievement();
   return;
  }

  if (linearSpawn == true) {
    // newObject keeps only the last linear instance, which is what resetObject checks; linear
    // spawns add nothing to achievements.
    foreach (GameObject instance in linearObjects) 
    {
	newObject = (GameObject)Instantiate(instance,transform.position,Quaternion.identity);
    }
  } // SpawnAll
  
  if (randomSpawn == true) {
	int i=0;
	GameObject instance=null;
	bool breakFlag = false;
	// Rerolls until a pick is accepted: at full health the apple items pass only 15% of the time,
	// and anything else passes at once, so a list of only apples averages about seven tries.
	while(breakFlag == false) {
		i = Random.Range(0,randomObjects.Length);
		instance = randomObjects[i];
		if(instance.name == "helmetItemSt1") {
	   		instance = helmetItems[cHelmetStatus];
		} 
		      if (global.levelG.health == global.levelG.maxHealth) {
		              if (instance.name == "apple" ||
		                  instance.name == "appleCrate" ||
		                  instance.name == "apple_3x") {
		                          if (Random.value <= 0.15) { breakFlag = true; }
		                  } else {
		                          breakFlag = true;
		                  }
		      } else {
		              breakFlag = true;
		      }
	}
	newObject = (GameObject)Instantiate(instance,transform.position,Quaternion.identity);
	checkObjectForAchievement();
  } else { //randomSpawn

	//increase chance of red potions for young players :-)
	//0 = red, 1 = green
	int i=0;
	                
	// Health below 3 picks cheatObjects[0], otherwise cheatObjects[1].
	if (cheat == true) {
	i = 0;
	if(global.levelG.health < 3) {
		i = 0;
	} else {
		i = 1;
	}
        newObject = (GameObject)Instantiate(cheatObjects[i], transform.position,Quaternion.identity);
	checkObjectForAchievement();
	}
  } // endif randomSpawn
 } // summonObject


    void checkObjectForAchievement() {
	// Gem tags add 1, gem3x adds 3 and gemFlowerA adds 7 to gemCollectorAll; enemy adds 1 to
	// enemyDestroyer.
	if (newObject.tag == "gemA") { AchievementManager.instance.addEndValue("gemCollectorAll", 1); }
	if (newObject.tag == "gemB") { AchievementManager.instance.addEndValue("gemCollectorAll", 1); }
	if (newObject.tag == "gemC") { AchievementManager.instance.addEndValue("gemCollectorAll", 1); }
	if (newObject.tag == "gem3x") { AchievementManager.instance.addEndValue("gemCollectorAll", 3); }
	if (newObject.tag == "gemFlowerA") { AchievementManager.instance.addEndValue("gemCollectorAll", 7); }

	if (newObject.tag == "enemy") { AchievementManager.instance.addEndValue("enemyDestroyer", 1); }
    } //CheckObjectForAchievement

    public void OnDrawGizmos() {
    	if(specialObject!=null) {
    	// Marks spawners that have a special object with a purple sphere in the editor.
    	Gizmos.color = new Color(0.750f, 0.250f, 0.750f, 1.000f);
   	Gizmos.DrawSphere (transform.position, 0.45f);
	}
   }
} // endOfClass
