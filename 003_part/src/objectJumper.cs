/*
 * Turns this object into a one-shot jump pad for the player. destroyObject launches the player
 * through the controller's objectJump coroutine and plays a random clip. It then hides the mesh
 * and lifts the collider centres 100 units up, so the object no longer catches the player. It can
 * also broadcast switcher and particle messages. resetObject shows the mesh again and returns the
 * collider centres to a y of 0.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class objectJumper : MonoBehaviour {
	
	private globals global;
	public GameObject mainMesh;
	public float jumpStrengthY;
	public float jumpStrengthZ;
	public float correctionMultiplier = 1;
	public bool activateSwitcher = true;
	public bool activateParticle;
	public bool balloonMoment;
	public AudioClip[] audioClips;
		
	private bool fadeAway;
	
	private BoxCollider bCollider;
	private SphereCollider sCollider;
	
	public void Start () {
		var obj = GameObject.FindWithTag ("globals");
	 	global = (globals)obj.GetComponent ("globals");
	 
		fadeAway = false;
		bCollider = GetComponent<BoxCollider>();
		sCollider = GetComponent<SphereCollider>();
	}
	
	public void resetObject(){
		// Restores the collider centres to a y of 0, not to any earlier value.
		mainMesh.SetActiveRecursively(true);
		
		if(bCollider!=null) {
		    	Vector3 vector1 = bCollider.center;
		    	vector1.y = 0;
		    	bCollider.center = vector1;
		    }
		    
		if(sCollider!=null) {
		    	Vector3 vector2 = sCollider.center;
		    	vector2.y = 0;
		    	sCollider.center = vector2;
		    }
		   
	}
	
	/// <summary>
	/// Must run as a coroutine. audioClips needs at least one entry, because Random.Range with
	/// integers excludes the upper bound.
	/// </summary>
	public IEnumerator destroyObject(){
		StartCoroutine(global.playerCtrl.objectJump(gameObject, jumpStrengthY, jumpStrengthZ, correctionMultiplier));
		audio.clip= audioClips[Random.Range(0,audioClips.Length)];
		audio.Play();
		mainMesh.SetActiveRecursively(false);
		if(bCollider!=null) {
		    	Vector3 vector1 = bCollider.center;
		    	// Moving the centre 100 units up keeps the collider but puts it out of the
		    	// player's reach until resetObject.
		    	vector1.y = 100;
		    	bCollider.center = vector1;
		    }
		    
		if(sCollider!=null) {
		    	Vector3 vector2 = sCollider.center;
		    	vector2.y = 100;
		    	sCollider.center = vector2;
		    }
		    
		if(activateSwitcher == true)
			gameObject.BroadcastMessage("activateSwitcher");
		
		if(activateParticle == true)
			gameObject.BroadcastMessage("emitOnce",string.Empty);
		
		// Only the 0.1-second wait depends on balloonMoment; the bMoment sound plays in both
		// cases.
		if(balloonMoment == true)
			yield return new WaitForSeconds(0.1f);
		global.playerCtrl.playSound("bMoment");
		yield return null;
	}
}
