using UnityEngine;

[System.Serializable]
//example template for sfx
public class sounds : MonoBehaviour {

 private globals global;
 public AudioClip sound1;
 public AudioClip sound2;
 public AudioClip sound3;
 public AudioClip sound4;
 public AudioClip sound5;
 public AudioClip sound6;
 public float volume;
 private int masterSoundVolume;
 private int SFXSoundVolume;

 private string[] soundPrefs = null;
 

 public void  Start (){
	//------------------ INIT GLOBAL VARS
	global = (globals)GameObject.FindWithTag("globals").GetComponent("globals");
	// Allocated but never filled.
	soundPrefs = new string[2];
 }


 public void  OnCollisionEnter ( Collision collision  ){
 	//-------------- DETERMINE HIT STRENGTH
	if(collision.relativeVelocity.magnitude > 2) {
   		audio.clip = sound2;
	} else audio.clip = sound1;
   audio.Play();
 }


 //Save Volume prefs: Call after setting volume!
 public void SavePrefs () {
 }
}
