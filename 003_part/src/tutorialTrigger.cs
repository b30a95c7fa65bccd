/*
 * Drives a two-step tutorial hint from the player's speed. Once speed exceeds 6 it plays hint 0
 * and starts a 4-second window. wellDoneFlag starts true, so no timer runs before that window
 * ends. Afterwards, 3 accumulated seconds below speed 1 play hint 1, and only once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class tutorialTrigger : MonoBehaviour {


 private globals global;
 private playerController playerCtrl;
 //lets figure out, what the player is supposed to learn
 private bool slowDownFlag = false;
 private bool wellDoneFlag = false;
 private float wellDoneTimer = 0.0f;


 public void  Start (){
	//------------------ INIT GLOBAL VARS
	global = (globals)GameObject.FindWithTag("globals").GetComponent("globals");
	playerCtrl = (playerController)GameObject.FindWithTag("Player").GetComponent("playerController");
	slowDownFlag = false;
	wellDoneFlag = true;
	wellDoneTimer = 0;

 }

 //skip wellDone.png text if not played well
 public IEnumerator setWellDone() {
 	yield return new WaitForSeconds(4);
	wellDoneFlag = false;
 }

 public void Update() {
  if(slowDownFlag == true) {
   // Slow time adds up across separate slow stretches, since the timer is never reset.
   if(playerCtrl.chController.velocity.magnitude < 1 && wellDoneFlag == false) wellDoneTimer += Time.deltaTime;
   if(wellDoneTimer > 3 && wellDoneFlag == false) {
   	global.tCom.startAnim("1", null);
	wellDoneFlag = true;
   }
  } else { // slowDownFlag

   if(playerCtrl.chController.velocity.magnitude > 6) {
   	global.tCom.startAnim("0", null);
   	slowDownFlag = true;
	StartCoroutine(setWellDone());
   }
  } // slowDownFlag 
 }
}
