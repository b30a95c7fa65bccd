/*
 * Moves the nc object along its local z between a start and an end station. It moves either from
 * circular drags on an on-screen rotator texture or automatically toward a chosen station.
 * moveTransporter is the entry point for each call: while autoMoveOn is false it runs playerMove,
 * otherwise it starts autoMove. setNextStation switches to automatic mode, and autoMove switches
 * back one second after arrival. getRotTouch turns successive pointer positions into a signed
 * speed increment that playerMove gathers in speedBuffer.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class transporter : MonoBehaviour {
	
	private globals global;
	
	public GameObject 	nc;
	public GUITexture 	rotatorTex;
	public GameObject 	startStation;
	public GameObject 	endStation;
	public GameObject 	nextStation;
	public GameObject 	iColliders;
	
	private float tSpeed;
	private float lastRotDiff;
	private Vector2 lastRotVector;
	private float speedBuffer;
	private float airFriction;
	
	public bool autoMoveOn;
	public bool docked;
	
	public void Start () {
	 	var obj = GameObject.FindWithTag ("globals");
	 	global = obj.GetComponent<globals>();
	 	
	 	tSpeed 					= 0;
		lastRotVector			= new Vector2(0,0);
		airFriction				= 2.0f;
		
		autoMoveOn				= false;
		//station Setup
		docked					= true;
		enableColliders();
	}
	
	public void setNextStation(GameObject station){
		nextStation = station;
		autoMoveOn	= true;
	}
	
	public void disableColliders(){
		iColliders.SetActiveRecursively(false);
	}
	
	public void enableColliders(){
		iColliders.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Returns 0 when the pointer is outside the rectangle. Inside, the sign comes from the change
	/// in angle around the centre and the size from how far the pointer moved since the last
	/// sample, divided by 30.
	/// </summary>
	public float getRotTouch(Rect myRect, Vector2 pos){
		float rSpeed;
		if(myRect.Contains(pos)){
	
			Vector2 middlePos = new Vector2();
				middlePos.x			= (myRect.x+(myRect.width/2));
				middlePos.y			= (myRect.y+(myRect.height/2));
			var touchVec 			= pos-middlePos;
			var rotationDiff 		= Mathf.Atan2(touchVec.y,touchVec.x);
			var rotVecDiff			= touchVec - lastRotVector;
			var rotMod				= (rotationDiff-lastRotDiff);
				if(rotMod!=0){
					rotMod				= Mathf.Sign(rotMod);
				}
			var rotPower			= rotMod*(rotVecDiff.magnitude)/30;
			
				// These are updated only while the pointer is inside, so the first sample after
				// re-entering compares against an older position.
				lastRotDiff 		= rotationDiff;
				lastRotVector 		= touchVec;
				// Dead zone with offset: values below 0.25 become 0, larger ones shrink by 0.2
				// toward zero. A 15-pixel move with a positive angle change gives 0.5, then 0.3.
				if(Mathf.Abs(rotPower)>=0.25f){
					rotPower			-= Mathf.Sign(rotPower)*0.2f;
				}else{
					rotPower			= 0;
				}
			rSpeed					= rotPower;
		}else{ 
			rSpeed					= 0;
		}
		return rSpeed;
	}
	
	public void moveTransporter (){
		
		
		// Each call does one step; in automatic mode a new autoMove coroutine is started on every
		// call.
		if(autoMoveOn == false)
			playerMove();
		else
			StartCoroutine(autoMove());
			
		
	}
	
	public void playerMove (){
		
		Rect myRect = new Rect();
		myRect.width 		= rotatorTex.pixelInset.width;
		myRect.height 		= rotatorTex.pixelInset.height;
		// The texture position is in screen fractions, so it is scaled by the screen size and
		// offset by the pixel inset to get a pixel rectangle.
		myRect.x 			= rotatorTex.transform.position.x*global.screenWidth+rotatorTex.pixelInset.x;
		myRect.y 			= rotatorTex.transform.position.y*global.screenHeight+rotatorTex.pixelInset.y;
		
		
		float tSpeedBuffer = 0;
		// Uses the mouse on every platform except iPhone, where only the first touch is read.
		if(Application.platform != RuntimePlatform.IPhonePlayer){
			tSpeedBuffer 	= getRotTouch(myRect,Input.mousePosition);
		}else{
			if(Input.touchCount>0)
			tSpeedBuffer 	= getRotTouch(myRect,Input.touches[0].position);
		}
		
		speedBuffer += tSpeedBuffer;
		
		// Accumulated speed is held between -4 and 4 local units per second.
		if(speedBuffer>4)
			speedBuffer = 4;
		if(speedBuffer<-4)
			speedBuffer = -4;
		var moveDir= new Vector3(0,0,speedBuffer);
		
		nc.transform.localPosition	+= (moveDir)* Time.deltaTime;
		
		
		// The start station's z is treated as the upper bound and the end station's z as the lower
		// bound.
		if(nc.transform.localPosition.z >= startStation.transform.localPosition.z){
			var stationStartClampVec = nc.transform.localPosition;
				stationStartClampVec.z 	= startStation.transform.localPosition.z;
				
			nc.transform.localPosition = stationStartClampVec;
		}
		if(nc.transform.localPosition.z <= endStation.transform.localPosition.z){
			var stationEndClampVec 	= nc.transform.localPosition;
				stationEndClampVec.z 	= endStation.transform.localPosition.z;
				
			nc.transform.localPosition = stationEndClampVec;
		}
		
		//friction
		speedBuffer -= airFriction * speedBuffer * Time.deltaTime;

	}
	
	
	/// <summary>
	/// Moves at 1 unit per second toward nextStation. Within 0.055 units it snaps to the station,
	/// zeroes speedBuffer, marks it docked and returns control to the player after one second.
	/// </summary>
	public IEnumerator autoMove(){
		Vector3 vec=nextStation.transform.localPosition-nc.transform.localPosition;
		Vector3 normVec=vec;
		normVec.Normalize ();
		
		nc.transform.localPosition	+= normVec*Time.deltaTime;
		autoMoveOn					= true;
		
		if(vec.magnitude<=0.055f){
			nc.transform.localPosition=nextStation.transform.localPosition;
			speedBuffer=0;
			docked= true;
			
			yield return new WaitForSeconds (1);
			autoMoveOn					= false;
		}
	}
	
	}
