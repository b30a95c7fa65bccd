/*
 * Handles a breakable roller that splits into two flying fragments. Awake and resetObject show the
 * roller and reset its trigger box. They also replace the fragment pair with fresh hidden copies.
 * destroyRollKiller stops and hides the roller and lifts its box out of reach. It places the
 * fragments on either side, throws them away from the player at a speed based on the player's
 * speed, and destroys them after five seconds.
 */
using UnityEngine;

[System.Serializable]
public class rollKillerDest : MonoBehaviour {
	
	private globals global;
	
	private BoxCollider bCollider;
	private GameObject fragmentA;
	private GameObject fragmentB;
	public GameObject rollKiller;
	public GameObject rollCollider;
	public GameObject fragmentClassA;
	public GameObject fragmentClassB;
	public void Awake () {
		var obj = GameObject.FindWithTag ("globals");
	 	global = (globals)obj.GetComponent ("globals");
	 
		bCollider = GetComponent<BoxCollider>();
		resetObject();
	}
	
	/// <summary>
	/// Also called from Awake. The old fragments are destroyed and replaced, so each reset yields
	/// one fresh hidden pair.
	/// </summary>
	public void resetObject (){
		rollKiller.SetActiveRecursively(true);
		rollCollider.active = true;
		Vector3 vector1 = bCollider.center;
		    	vector1.y = -0.15f;
		    	bCollider.center = vector1;
		    	
		if(fragmentA)
			Destroy(fragmentA);
			
		if(fragmentB)
			Destroy(fragmentB);
			
		fragmentA = (GameObject)Instantiate(fragmentClassA);
		fragmentB = (GameObject)Instantiate(fragmentClassB);
		
		fragmentA.SetActiveRecursively(false);
		fragmentB.SetActiveRecursively(false);
		
	}
	
	public void destroyRollKiller(){
		// SendMessage expects some component on this object to handle stopObject.
		gameObject.SendMessage("stopObject");
		rollKiller.SetActiveRecursively(false);
		rollCollider.active = false;
		Vector3 vector1 = bCollider.center;
		    	vector1.y = 100;
		    	bCollider.center = vector1;
		    	
		// The fragments start 0.665 units either side of the centre along the local right axis,
		// with the roller's rotation.
		fragmentA.transform.position 	= transform.position;
		fragmentB.transform.position 	= transform.position;
		fragmentA.transform.rotation 	= transform.rotation;
		fragmentB.transform.rotation 	= transform.rotation;
		
		fragmentA.transform.position 	+= transform.right*0.665f;
		fragmentB.transform.position 	-= transform.right*0.665f;
		
		
		fragmentA.SetActiveRecursively(true);
		fragmentB.SetActiveRecursively(true);
		// Each fragment flies away from the player horizontally with a fixed upward y of 0.3,
		// scaled by the player's current speed.
		Vector3 v1 = fragmentA.transform.position - global.playerCtrl.chController.transform.position;
		Vector3 v2 = fragmentB.transform.position - global.playerCtrl.chController.transform.position;
		v1.y = 0.3f;
		v2.y = 0.3f;
		fragmentA.rigidbody.velocity = v1*global.playerCtrl.chController.velocity.magnitude;
		fragmentB.rigidbody.velocity = v2*global.playerCtrl.chController.velocity.magnitude;
		
		global.sController.playSound("stoneHit");
		AchievementManager.instance.addCount("woodDestroyer");
		// Fragments are removed after five seconds; resetObject's checks tolerate pairs that are
		// already gone.
		Destroy(fragmentA,5);
		Destroy(fragmentB,5);
	}
}
