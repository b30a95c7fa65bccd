/*
 * Declares an empty serializable behaviour with no fields or methods of its own.
 */
using UnityEngine;

[System.Serializable]
public class flightMover : MonoBehaviour {

	/// <summary>
	/// Drives a flying mover that carries the player along its forward axis. It steers sideways
	/// from smoothed stick input and sets the height from a curve. playerEntered passes the trigger
	/// and mover to the player controller's flightTriggered coroutine and records the travel
	/// direction. flyActive only turns on through activateFlight, after which Update moves the
	/// mover on every unpaused frame. Flight ends through playerExit when the player dies or the
	/// local z drops below exitDistance.
	/// </summary>
	private globals global;
	public Transform moverTransform;
	public animCurve curveScript;
	public float flySpeed;
	public float exitDistance;
	public GameObject explosionType;
	
	private Vector3 moveDir;
	private Vector3 dodgeDir;
	
	private bool flyActive;
	private float dodgeSpeed;
	private float maxDistanceFromLine;
	private float currentRotationZ;
	private float rFriction;
	private Vector3 startPosition;
	private Quaternion startRotation;
	
	private Vector3 finalDirectionBuffer;
	private Vector3[] dirInterpolate;
	private int frameCounter;
	private int lastPosDelay;
	private Vector3 lastMoverPos;
	
	public void Start () {
	 	var obj = GameObject.FindWithTag ("globals");
	 	global = (globals)obj.GetComponent ("globals");
		
		flyActive 		= false;
		dodgeSpeed 		= 20;
		maxDistanceFromLine = 8;
		currentRotationZ= 0;
		rFriction 		= 4;
		// Captured once so that resetObject can return the mover to where it was placed.
		startPosition	= moverTransform.localPosition;
		
		//interpolate for main control
		dirInterpolate 	= new Vector3[5];
		frameCounter 	= 0;
	}
	
	public void resetObject(){
		moverTransform.localPosition	= startPosition;
		// Clears flyActive without calling flightRelease, so the player controller is not told
		// that the flight ended.
		flyActive						= false;
	}
	
	public void playerEntered(GameObject triggerCollider){
		if(flyActive == false){
			StartCoroutine(global.playerCtrl.flightTriggered(triggerCollider.transform, moverTransform));
			// The direction is fixed at entry; Update and playerExit use this copy even if the
			// mover later turns.
			moveDir 		= moverTransform.forward;
			dodgeDir 		= moverTransform.right;
		}
	}
	
	public void activateFlight(){
		var pos = this.transform.position;
		pos = pos + this.transform.forward*1.5f + Vector3.up;
		Instantiate (explosionType, pos, Quaternion.identity);
		flyActive = true;
	}
	
	public void playerExit(){
		if (flyActive == true){
			global.playerCtrl.flightRelease(moveDir);
			global.resetClippingDistance();
			flyActive = false;
		}
	}
	
	public void Update(){
		if(flyActive == true && global.gamePause == false){
			if(global.playerCtrl.isPlayerDead()==true || moverTransform.localPosition.z<exitDistance){
				playerExit();
				return;
			}
			
			// lastMoverPos is refreshed only about every fifth active frame, so this measures
			// movement over several frames. Level or rising flight gains 2 speed per second,
			// falling loses 1, and the result stays between 14 and 24.
			var moverVelocity = moverTransform.position-lastMoverPos;
			if(moverVelocity.y>=0)
					flySpeed	+= Time.deltaTime*2;
				else
					flySpeed	-= Time.deltaTime;
				
			flySpeed		 = Mathf.Clamp(flySpeed,14,24);
			moverTransform.position	+= moveDir * flySpeed * Time.deltaTime;
			
			//calculat midedirection for softer control and set new direction
			Vector3 finalDirectionBuffer =  Vector3.zero;
			// Ring buffer of the last five stick samples; frameCounter wraps to 0 at the end. The
			// average of all slots smooths steering.
			dirInterpolate[frameCounter]		= global.playerCtrl.getPlayerInput_SlideStick()*1.25f;
			
			
			frameCounter++;
			if(frameCounter >= dirInterpolate.Length)
				frameCounter=0;
			
			for(var i=0; i<dirInterpolate.Length; i++){
				finalDirectionBuffer.x 	+= dirInterpolate[i].x;
				finalDirectionBuffer.z 	+= dirInterpolate[i].z;
			}
			finalDirectionBuffer.x 	= finalDirectionBuffer.x/dirInterpolate.Length;
			finalDirectionBuffer.z 	= finalDirectionBuffer.z/dirInterpolate.Length;
			
			//calculate Position
			float finalPosition = finalDirectionBuffer.x*maxDistanceFromLine;
			var finalPositionVec = moverTransform.localPosition;
					finalPositionVec.x = finalPosition;
					
			moverTransform.localPosition = finalPositionVec;	//x-Axxes
		
			// Height is sampled from the curve at the absolute local z, so altitude follows the
			// distance travelled along the line.
			var upDown = curveScript.Evaluate(Mathf.Abs(moverTransform.localPosition.z));
			var upDownVec = moverTransform.localPosition;
					upDownVec.y = upDown;
			
			moverTransform.localPosition = upDownVec;			//y-Axxes
			
			if(moverTransform.localPosition.x<-maxDistanceFromLine){
				var KIcorXMin = -maxDistanceFromLine;
				var outMinVec = moverTransform.localPosition;
						outMinVec.x=KIcorXMin;
						
				moverTransform.localPosition = outMinVec;
			}
			if(moverTransform.localPosition.x>maxDistanceFromLine){
				var KIcorXMax = maxDistanceFromLine;
				var outMaxVec = moverTransform.localPosition;
						outMaxVec.x=KIcorXMax;
				
				moverTransform.localPosition = outMaxVec;
			}
			
			if(lastPosDelay>=5){
				lastMoverPos	= moverTransform.position;
				lastPosDelay	= 0;
			}
			lastPosDelay++;
		 }
	}
	
}
