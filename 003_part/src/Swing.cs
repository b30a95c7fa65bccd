/*
 * Runs a swing the player rides. A Player-tagged collider entering the trigger seats the player
 * through the player controller, and Update then rocks a rotator between two reference
 * orientations along an eased curve. Each frame the seat and its collider face along lookTransform
 * with world up, the box collider follows the seat, and the controller moves the player. A jump
 * releases the player, and a one-second lock keeps the swing from grabbing them again at once.
 * resetObject returns the rotator, seat and collider to their starting state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Swing : MonoBehaviour
{
    globals global;
    public bool swingActive = false;
    /// <summary>
    /// Set together with swingActive on entry but cleared only by unlockSwing, one second after
    /// release.
    /// </summary>
    bool swingLocked;
	
	public Transform rotator = null;
	public Transform sitArea = null;
	public Transform sitCollider = null;
	public Transform lookTransform = null;
	
	public Transform startTransform = null;
	public Transform targetTransform = null;
    
    Quaternion sitStartRotation;
    BoxCollider boxCollider;
    /// <summary>
    /// Selects which end the current half swing starts from; it flips each time swingTime passes 1.
    /// </summary>
    bool swingForward = true;
    
    AnimationCurve swingCurve;
    float swingTime = 0;
    float swingSpeed = 0;
    float swingProgress = 0;
    
    Vector3 boxColliderCenter;
    
    public virtual void Start ()
    {
    	GameObject gl_object = GameObject.FindWithTag("globals");
    	global = (globals)gl_object.GetComponent("globals");
    	
    	swingActive = false;
    	swingLocked = false;
    	
    	// Ease-in, ease-out mapping of swingTime in 0..1 to swingProgress; smoothing every key
    	// with weight 1 rounds the joins between keys.
    	swingCurve = new AnimationCurve( new Keyframe(0, 0), new Keyframe(0.2f, 0.1f), 
    		new Keyframe(0.5f, 0.5f), new Keyframe(0.8f, 0.9f), new Keyframe(1, 1) );
    	swingCurve.SmoothTangents(0, 1f);
    	swingCurve.SmoothTangents(1, 1f);
    	swingCurve.SmoothTangents(2, 1f);
    	swingCurve.SmoothTangents(3, 1f);
    	swingCurve.SmoothTangents(4, 1f);
    	
    	swingTime = 0;
    	// swingTime advances 1.5 per second, so one half swing lasts about 0.67 seconds.
    	swingSpeed = 1.5f;
    	swingProgress = 0;
    	swingForward = true;
    	
    	boxCollider = (BoxCollider)GetComponent(typeof(BoxCollider));
    	boxColliderCenter = boxCollider.center;
    	
    	sitStartRotation = sitArea.transform.rotation;
    	
    }
    
    public virtual void resetObject( )
	{
		rotator.transform.rotation = startTransform.rotation;
		
		sitArea.transform.rotation = sitStartRotation;
		sitCollider.transform.rotation = sitStartRotation;
		
		boxCollider.center = boxColliderCenter;
		swingTime = 0;
    	swingProgress = 0;
    	swingForward = true;
	}
	
	public virtual void OnTriggerEnter( Collider @object )
    {	
        if(swingActive == false && swingLocked == false)
        {
        	string getTag = @object.tag;
        	
        	if(getTag == "Player")
        	{
        		global.playerCtrl.swingTriggered(lookTransform, sitArea.transform);
        		
        		swingActive = true;
        		swingLocked = true;
        	}
        }
    }
    
    public virtual void Update ()
    {
    	
    	if(swingActive && global.gamePause == false)
    	{
    		Vector3 startDir = startTransform.TransformDirection(Vector3.forward);
    		Vector3 targetDir = targetTransform.TransformDirection(Vector3.forward);
    		// The swing's own right axis becomes the up vector passed to LookRotation in
    		// iSphericalRotation.
    		Vector3 transformVec = transform.TransformDirection(Vector3.right);
    		
    		swingTime += Time.deltaTime*swingSpeed;
    		swingProgress = swingCurve.Evaluate(swingTime);
    		
    		if(swingForward) rotator.transform.rotation = iSphericalRotation(startDir, targetDir, transformVec);
    		else rotator.transform.rotation = iSphericalRotation(targetDir, startDir, transformVec);
    		
    		// Quaternion is a struct, so its fields are zeroed before SetLookRotation overwrites
    		// them.
    		Quaternion newQuaternion;
    		newQuaternion.x = 0;
    		newQuaternion.y = 0;
    		newQuaternion.z = 0;
    		newQuaternion.w = 0;
    		
    		Vector3 iNormal = lookTransform.TransformDirection(Vector3.forward);
    		// The seat looks along lookTransform's forward with world up, so it stays upright
    		// while the rotator tilts.
    		newQuaternion.SetLookRotation(iNormal, new Vector3(0,1,0));
    		
    		sitArea.transform.rotation = newQuaternion;
    		sitCollider.transform.rotation = newQuaternion;
    		
    		// Keeps the trigger box on the seat, expressed in this object's local space.
    		boxCollider.center = transform.InverseTransformPoint(sitArea.position);
    		
    		
    		global.playerCtrl.swingPlayer();
    		
    		if(swingTime > 1.0f)
    		{
    			swingTime = 0;
    			swingProgress = 0;
    			
    			if(swingForward) swingForward = false;
    			else swingForward = true;
    		}
    		
    		if(global.playerCtrl.getJumpStatus())
    		{
    			StartCoroutine(global.playerCtrl.swingRelease());
    			swingActive = false;
    			
    			// The swing stays locked for one more second after release, so OnTriggerEnter
    			// ignores the player until then.
    			StartCoroutine(unlockSwing());
    		}
    	}
    }
    
    public virtual IEnumerator unlockSwing()
    {
	yield return new WaitForSeconds(1.0f);
	swingLocked = false;
    }
    
    /// <summary>
    /// Reads the swingProgress field rather than a parameter, so Update must evaluate the curve
    /// before calling it.
    /// </summary>
    Quaternion iSphericalRotation(Vector3 startVec, Vector3 targetVec, Vector3 upVec)
	{
		Vector3 slerpVec = Vector3.Slerp(startVec, targetVec, swingProgress);
		return Quaternion.LookRotation(slerpVec, upVec);
	}
}
