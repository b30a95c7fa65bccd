/*
 * Switches two flame objects and the attached audio source on or off together. Start and
 * resetObject both leave the engine off.
 */
using UnityEngine;

[System.Serializable]
public class luftSurfBrett : MonoBehaviour {

	public GameObject flame1;
	public GameObject flame2;
	
	public void Start () {
		stopEngine();
	}
	
	public void resetObject (){
		stopEngine();
	}
	public void startEngine(){
		// Paired with stopEngine; both flames and the sound always change state together.
		flame1.SetActiveRecursively(true);
		flame2.SetActiveRecursively(true);
		audio.Play();
	}
	
	public void stopEngine(){
		flame1.SetActiveRecursively(false);
		flame2.SetActiveRecursively(false);
		audio.Stop();
	}
	
}
