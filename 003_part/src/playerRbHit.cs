/*
 * Reacts to rigidbodies tagged hitAble that stay inside this trigger. With the helmet on, it
 * knocks them away; without it, it bounces the player back.
 */
using UnityEngine;

[System.Serializable]
public class playerRbHit : MonoBehaviour {
	private globals global;
	private float soundTime;
	private float soundDelay;
	
	public void Start(){
		var obj = GameObject.FindWithTag ("globals");
	 	global = (globals)obj.GetComponent ("globals");
		soundDelay=1;
	}
	public void OnTriggerStay(Collider @object){
		if(@object.rigidbody ==null)
			return;
		
		// The else below belongs to the helmet check, so hitBack starts only for hitAble objects
		// when the helmet status is 0.
		if(@object.gameObject.tag =="hitAble")
			if(global.playerCtrl.getHelmetStatus()!=0){
				Rigidbody rb = @object.attachedRigidbody;
				if (rb == null || rb.isKinematic){return;}
				// Push direction is from this trigger to the object, lifted to a y of 0.3 and
				// nudged forward. The scale is twice the player's speed but at least 1; at a speed
				// of 3 the factor is 6.
				Vector3 hitVec = @object.transform.position - transform.position;
					hitVec.y =0.3f;
					hitVec += transform.forward/4;
				@object.rigidbody.velocity= hitVec*Mathf.Max(global.playerCtrl.chController.velocity.magnitude*2,1);
				
				// Throttles the hit sound to once per soundDelay, one second.
				if(Time.time>(soundTime+soundDelay)){
					soundTime=Time.time;
					global.sController.playSound("stoneHit");
				}
			}
			else
				StartCoroutine(global.playerCtrl.hitBack());
	}
	
	
}
