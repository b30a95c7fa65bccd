using UnityEngine;
using System.Collections;

[System.Serializable]

public class objectEnteredTrigger : MonoBehaviour {


 private globals global;
 public float inputPause = 0.0f;	// time in seconds for pausing user input [optional].
 public bool pauseGame = false;
 public float triggerDelay = 0.0f;	// time in seconds for trigger delay [optional].

 public string callFunction = "";	// function to be called after collision [optional].
 public string callExitFunction = "";
 public bool triggerOnExit = false;
 public bool targetOther = false;
 public bool useGlobalAsTarget = false;
 public GameObject targetObject;		// gameObject to call function [optional].
 public string objectTag = "";		// only trigger on special objects [optional].
 public bool sendNothing = true;	// send nothing to called function.
 public bool sendSelf = false;		// send this gameObject to called function.
 public int sendInt = -999;
 public float sendFloat = 0.0F;		// send float value to called function.
 public string sendString = "";		// send string value to called function.
 public bool deactivateOnEnter = false;	// deactivate trigger after collision.
 public bool destroyOnEnter = false;		// destroy trigger after collision.
 public bool destroyColliderOnEnter = false; // true: only destroy trigger collider after collision.

 public bool sendMessage = false;		// SendMessage the function to the callee.
 public bool sendMessageUpwards = false;		// SendMessageUpwards the function to the callee.
 public bool broadcastMessage = false;		// BroadcastMessage the function to the callee.

 public bool showUseButton = false;

 public Renderer[] deactivateRenderer;
 public string[] callFunctionsOnDestroy;
 public GameObject[] deactivateRecursivelyOnDestroy;
 public string[] callFunctionsOnReset;
 public GameObject[] activateRecursivelyOnReset;

 public bool onlyIfPlayerAlive = false;

 public bool needHelmet = false; //attribute for gem magnet
 public bool ignoreHelmet = false; //attribute for p_shadow pot, adventure drop item

 private bool triggerActive = false;


 public void  Start (){
	//------------------ INIT GLOBAL VARS
	global = (globals)GameObject.FindWithTag("globals").GetComponent("globals");
 	triggerActive = true;
	// An empty tag means "Player". The special tag "all" accepts any collider.
	if (objectTag == "") { objectTag = "Player"; }
 }

 public void resetObject (){
 	triggerActive = true;
	foreach (GameObject target in activateRecursivelyOnReset) { target.SetActiveRecursively(true); }
	foreach (string message in callFunctionsOnReset) { gameObject.BroadcastMessage(message, ""); }
 }

 public void destroy (){
	foreach (string message in callFunctionsOnDestroy) { gameObject.BroadcastMessage(message, ""); }
	foreach (GameObject target in deactivateRecursivelyOnDestroy) { target.SetActiveRecursively(false); }
 }

 /// <summary>
 /// Runs as a coroutine so the trigger delay and input pause can wait without blocking the frame.
 /// </summary>
 public IEnumerator OnTriggerEnter ( Collider @object  ){
   if (triggerActive == true) {
   	   if (onlyIfPlayerAlive == true) {
   	   	if (global.playerCtrl.isPlayerDead() == true) {
			yield break;
		}

   	   }
     if (@object.tag == objectTag || objectTag == "all") {
	// triggerActive is not checked again after the delay, so a second enter during the delay also
	// fires.
	if (triggerDelay != 0) yield return new WaitForSeconds (triggerDelay);
	triggerNow(@object, callFunction);

	// Clears the player's buffered input before pausing it, so no key pressed before the pause
	// takes effect afterwards.
	if (inputPause != 0) {
		global.playerCtrl.clearBuffers();
		global.inputPause = true;

		// The wait runs on the globals object, so global.inputPause is still reset if this object
		// is destroyed.
		global.StartCoroutine(releaseInputPause(inputPause));
	}
	}
   }
 } // OnTriggerEnter

 private IEnumerator releaseInputPause ( float delay ){
	yield return new WaitForSeconds (delay);
	global.inputPause = false;
 }

 /// <summary>
 /// Exit only fires when triggerOnExit is set. It uses callExitFunction with the same payload and
 /// receiver rules as enter.
 /// </summary>
 public void  OnTriggerExit ( Collider @object  ){
   if (triggerActive == true) {
     if (@object.tag == objectTag || objectTag == "all") {
	if (triggerOnExit == true) triggerNow(@object, callExitFunction);
     }
   }
 } // OnTriggerExit

 public void  triggerNow ( Collider @object , string cFunction  ){
   // Helmet status 0 counts as "no helmet". ignoreHelmet fires only without one and needHelmet
   // only with one.
   if (ignoreHelmet == true) {
   	if (global.playerCtrl.getHelmetStatus() != 0) 
	{
		return;
	}
   }
   if (needHelmet == true) {
   	if (global.playerCtrl.getHelmetStatus() == 0) 
	{
		return;
	}
   }

   GameObject gObject = null;
   GameObject receiver = null;

   // get variables.
   if (sendSelf == true) { gObject = gameObject; } else { gObject = @object.gameObject; }
   // Receiver precedence is targetOther, then targetObject, then self. useGlobalAsTarget below
   // overrides all of them.
   if (targetOther == true) { receiver = @object.gameObject; }
   else if (targetObject != null) { receiver = targetObject; } else { receiver = gameObject; }
   if(useGlobalAsTarget) receiver = global.gameObject;

   if (pauseGame) { global.pauseOn(); }

   // send collisionObject to called function.
   // hint: you could change the function calls and add ( other ) to the brackets ( ).
   if (sendNothing == true) {
	if(sendMessage) receiver.SendMessage(cFunction); 
	if(sendMessageUpwards) receiver.SendMessageUpwards(cFunction); 
	if(broadcastMessage) receiver.BroadcastMessage(cFunction); 
   } else if (sendString != "") {
	if(sendMessage) receiver.SendMessage(cFunction, sendString); 
	if(sendMessageUpwards) receiver.SendMessageUpwards(cFunction, sendString); 
	if(broadcastMessage) receiver.BroadcastMessage(cFunction, sendString); 
   } else if (sendFloat != 0) {
	if(sendMessage) receiver.SendMessage(cFunction, sendFloat); 
	if(sendMessageUpwards) receiver.SendMessageUpwards(cFunction, sendFloat); 
	if(broadcastMessage) receiver.BroadcastMessage(cFunction, sendFloat); 
   } else if (sendInt != -999) {
	if(sendMessage) receiver.SendMessage(cFunction, sendInt); 
	if(sendMessageUpwards) receiver.SendMessageUpwards(cFunction, sendInt); 
	if(broadcastMessage) receiver.BroadcastMessage(cFunction, sendInt); 
   } else {
	if(sendMessage) receiver.SendMessage(cFunction, gObject); 
	if(sendMessageUpwards) receiver.SendMessageUpwards(cFunction, gObject); 
	if(broadcastMessage) receiver.BroadcastMessage(cFunction, gObject); 
   }

	foreach (Renderer target in deactivateRenderer) { target.enabled = false; }

   // destroy this object on collision, if needed.
   if (destroyColliderOnEnter == true) { Destroy(collider); }
   if (destroyOnEnter == true) { Destroy(gameObject); }

   // disable this trigger on collision, if needed.
   if (deactivateOnEnter == true) { triggerActive = false; }
 } // triggerNow
}
