/*
 * Drives a rail ride in which a mover slides along a fixed world direction between a start and an
 * end station while the player tilts it around its local Z axis with a stick. Start caches the
 * defaults that resetObject later restores. playerEntered hands the mover to the player
 * controller, activateTransporter starts motion and sound, and Update calls move on each unpaused
 * frame while active. The ride ends at the end station, which releases the player, or through
 * obstacleEntered, which crashes the player and spawns a separate body below the mover.
 */
using UnityEngine;

[System.Serializable]
public class SpeedTransporter : MonoBehaviour
{
    globals global;
    public GameObject rbDestType;
    public GameObject mover;
    public GameObject moverMesh;
    public GameObject moveDir;
    public GUITexture rotatorTex;
    public GameObject startStation;
    public GameObject endStation;
    public GameObject nextStation;
    public GameObject iColliders;
    public GameObject camTarget;
    
    /// <summary>
    /// World-space forward of moveDir, captured once in Start, so rotating moveDir afterwards does
    /// not change the travel direction.
    /// </summary>
    public Vector3 moveDirVec = Vector3.zero;
    
    private bool tActive = false;
    private float tSpeed = 0;
    /// <summary>
    /// Ramp factor from 0 to 1 that multiplies tSpeed, so the mover reaches its full 10 units per
    /// second about one second after activation.
    /// </summary>
    private float smoothSpeedUp = 0;
    private float rFriction = 0;
    private float rBackForce = 0;
    private float rBackForceSpeed = 0;
    private float currentRotationZ = 0;
    /// <summary>
    /// Distance before the end station inside which stick input is ignored and friction rises to 3.
    /// </summary>
    private float breakDistance = 0;
    private Vector3 startPosition = Vector3.zero;
    private SphereCollider sCollider;
    private float rotStrength;
    
    
    public bool autoMoveOn = false;
  
	#region UNITY CONTROLS
    public virtual void Start ()
    {
    	GameObject gl_object = GameObject.FindWithTag("globals");
    	global = (globals)gl_object.GetComponent("globals");
        
        tSpeed = 10.0f;
        smoothSpeedUp = 0f;
        autoMoveOn = false;
        rFriction = 1.25f;
        currentRotationZ = 0f;
        rBackForceSpeed = 15f;
        rBackForce = 0f;
        breakDistance = 12f;
        
        enableColliders();
	
	startPosition = mover.transform.position;
	
	sCollider = (SphereCollider)mover.GetComponent(typeof(SphereCollider));
	
	moveDirVec = moveDir.transform.TransformDirection(Vector3.forward);
    }
    #endregion
    
	#region PUBLIC FUNCTIONS
    public virtual void resetObject( )
    {
	tActive = false;
	currentRotationZ = 0f;
	rBackForce = 0f;
	smoothSpeedUp = 0f;
	rFriction = 1.25f;
	
	enableColliders();
	
	mover.transform.position = startPosition;
	mover.transform.localRotation = Quaternion.identity;
	
	// Restores the collider height that obstacleEntered moved to -100.
	float newDC = -1.4f;
	Vector3 vectorDC = sCollider.center;
	vectorDC.y = newDC;
	sCollider.center = vectorDC;
	
	moverMesh.active = true;
	
	audio.Stop();
    }

    public virtual void setNextStation(GameObject station)
    {
    	nextStation = station;
    	autoMoveOn = true;
    }
    
    public virtual void disableColliders()
    {
    	iColliders.SetActiveRecursively(false);
    }
    
    public virtual void enableColliders()
    {
    	iColliders.SetActiveRecursively(true);
    }
    
    public virtual void playerEntered( GameObject @object  )
    {
    	StartCoroutine(global.playerCtrl.stTriggered(@object, mover, this));
    }

    public virtual void activateTransporter( )
    {
		tActive = true;
		audio.Play();
    }

    public virtual void obstacleEntered( GameObject @object  )
    {
    	tActive = false;
    	
    	// Moves the sphere collider's centre 100 units down, away from the mover, for the rest of
    	// the ride.
    	float newDC = -100;
		Vector3 vectorDC = sCollider.center;
		vectorDC.y = newDC;
		sCollider.center = vectorDC;
    	
		global.playerCtrl.stCrashed(endStation);
		
		// create crash player
		GameObject rb = (GameObject)Instantiate(rbDestType);
		// Parenting and then unparenting places the spawned body 0.8 units below the mover in the
		// mover's own frame, then leaves it free in the world.
		rb.transform.parent = mover.transform;
		rb.transform.localPosition = new Vector3(0,-0.8f,0);
		rb.transform.parent = null;
		
		// remove user
		moverMesh.active = false;
		
		audio.Stop();
    }
    #endregion
    
    #region MOVE MECHANIC
    public virtual void Update ()
    {
    	if(!global.gamePause && tActive == true) move();
    }
    
    public virtual void move()
    {
    		bool checkStation = true;;
    	
    		// LINEAR MOVEMENT
    		Vector3 forward = moveDirVec * tSpeed * smoothSpeedUp;
    		mover.transform.position = mover.transform.position + forward*Time.deltaTime;
    		
    		// acceleration
    		if(smoothSpeedUp < 1) smoothSpeedUp += Time.deltaTime;
    		else smoothSpeedUp = 1f;
    				
    		// switch min to StartStation
    		if(mover.transform.localPosition.z < startStation.transform.localPosition.z)
    		{
    			// Clamps local z so the mover never sits behind the start station.
    			float pos_z = startStation.transform.localPosition.z;
    			Vector3 vec = mover.transform.localPosition;
    			vec.z = pos_z;
    			mover.transform.localPosition = vec;
    		}
    		
    		// stop at endStation
    		if(mover.transform.localPosition.z > endStation.transform.localPosition.z)
    		{
    			// Reaching the end clamps, stops and releases the player, but the rotation code
    			// below still runs for this frame.
    			float pos_z = endStation.transform.localPosition.z;
    			Vector3 vec = mover.transform.localPosition;
    			vec.z = pos_z;
    			mover.transform.localPosition = vec;
    			
    			// stop coaster
    			tActive = false;
    			
    			// player release
    			global.playerCtrl.stRelease(endStation);
    			
    			audio.Stop();
    		}
    		
    		// if breakDis
    		if(mover.transform.localPosition.z+breakDistance > endStation.transform.localPosition.z)
    		{
    			// Near the end the stick is ignored and stronger damping settles the tilt;
    			// rFriction stays at 3 until resetObject.
    			checkStation = false;
    			rFriction = 3.0f;
    		}
    		
    		// ROTATION MECHANIC
    		Vector3 iStick = global.playerCtrl.getPlayerInput_SlideStick();
    		
    		if(checkStation == true)
    		{	
    			rotStrength = 300;
    			// Full stick deflection turns the mover 300 degrees per second.
    			currentRotationZ += iStick.x*Time.deltaTime*rotStrength;
    		}
    
    		currentRotationZ += rBackForce*rBackForceSpeed*Time.deltaTime;
    		
    		// Angles at or past 180 wrap to the opposite side, and rBackForce changes sign at the
    		// same moment.
    		if(currentRotationZ >= 180)
    		{
    			currentRotationZ = -179;
    			rBackForce *= -1;
    		}
    		
    		if(currentRotationZ < -180)
    		{
    			currentRotationZ = 179;
    			rBackForce *= -1;
    		}
    		
    		// Spring step pulling the angle toward zero, then damping. Example: angle 30, force 0,
    		// dt 0.02, friction 1.25 gives force -0.6, then -0.585, so the next frame turns the
    		// mover by -0.585*15*0.02, about -0.18 degrees.
    		rBackForce -= currentRotationZ*Time.deltaTime;
	    	rBackForce -= rBackForce * rFriction*Time.deltaTime;
	    	
	    	// When the stick pushes the same way as the tilt, the restoring force is scaled by 1 -
	    	// |x|*1.25: x of 0.4 keeps half, and |x| of 0.8 or more cancels it.
	    	if(checkStation == true)
	    		if((currentRotationZ < 0 && iStick.x < 0) || 
	    			(currentRotationZ > 0 && iStick.x > 0))
	    			rBackForce *= 1.0f-Mathf.Clamp01(Mathf.Abs(iStick.x*1.25f));
	    	
	    	mover.transform.localEulerAngles = new Vector3(0, 0, currentRotationZ);
    }
    #endregion
}
