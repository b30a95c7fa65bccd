using UnityEngine;

[System.Serializable]

public class objectEnteredCollider : MonoBehaviour {


 /// <summary>
 /// Looked up in Start by the "globals" tag, so an object with that tag must exist in the scene
 /// before this starts.
 /// </summary>
 private globals global;
 public float inputPause = 0.0f;	// time in seconds for pausing user input [optional].

 public string callFunction = "";	// function to be called after collision [optional].
 public string callExitFunction = "";
 public bool triggerOnExit = false;
 public bool targetOther = false;
 public GameObject targetObject;		// gameObject to call function [optional].
 public string objectTag = "";		// only trigger on special objects [optional].
 public bool sendNothing = true;	// send nothing to called function.
 public bool sendSelf = false;		// send this gameObject to called function.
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


 public bool needHelmet = false; //attribute for gem magnet
 public bool ignoreHelmet = false; //attribute for p_shadow pot, adventure drop item

 private bool triggerActive = false;


 public void  Start (){
	//------------------ INIT GLOBAL VARS
	global = (globals)GameObject.FindWithTag("globals").GetComponent("globals");
 	triggerActive = true;
	// An empty tag falls back to "Player".
	if (objectTag == "") { objectTag = "Player"; }
 }

 /// <summary>
 /// Re-arms the trigger even if it was turned off by deactivateOnEnter.
 /// </summary>
 public void resetObject (){
 	triggerActive = true;
	foreach (GameObject target in activateRecursivelyOnReset) { target.SetActiveRecursively(true); }
	foreach (string message in callFunctionsOnReset) { gameObject.BroadcastMessage(message, ""); }
 }

 public void destroy (){
	foreach (string message in callFunctionsOnDestroy) { gameObject.BroadcastMessage(message, ""); }
	foreach (GameObject target in deactivateRecursivelyOnDestroy) { target.SetActiveRecursively(false); }
 }

 public void OnCollisionEnter (Collision collision){
   if (triggerActive == true && collision.gameObject.tag == objectTag) {
	triggerObject(callFunction);
   }
 } // OnCollisionEnter

 /// <summary>
 /// Helmet status 0 counts as "no helmet". ignoreHelmet fires only without a helmet and needHelmet
 /// only with one. With both set it never fires.
 /// </summary>
 public void  triggerObject ( string cFunction  ){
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
   if (sendSelf == true) { gObject = gameObject; }
   // Messages go to targetObject if one is set, otherwise to this object. targetOther is ignored
   // here.
   if (targetObject != null) { receiver = targetObject; } else { receiver = gameObject; }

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
   } else {
	// gObject stays null unless sendSelf is set, so the message then carries a null argument.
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
 } // triggerObject
}
