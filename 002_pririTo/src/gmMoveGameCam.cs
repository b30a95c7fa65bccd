/*
 * Drives the map camera: drag to pan with momentum, or glide automatically to a chosen level. Each
 * Update turns mouse or touch movement into a horizontal offset and then applies either the manual
 * pan and slide or the automatic glide. It then sets the height from the yHeight curve and clamps
 * x and z to the bounds. activateAutoMove locks manual panning and starts the glide. The glide
 * clears autoMovement on arrival, but panning stays locked until deactivateAutoMove or Activate.
 */
using UnityEngine;
using pririTo;

public class gmMoveGameCam : MonoBehaviour {
	
	public Transform startFocus;

    public AnimationCurve yHeight;
	public Transform orientation;
	public Vector3 finalCamPosSphere;
    public Vector3 levelPos;
	public GameObject firstLevel;
	
	public float smooth = 5.0f;
	public bool autoActivate = true;
	
	public float resetPos;
	public float startHeight;
	public float startDistance;
	public float leftEnd;
	public float rightEnd;
	public float frontEnd;
	public float backEnd;
	
	public bool autoMovement = false;
	
	private Vector3 lastMousePos;
	private Vector3 lastTouchPos;
	
	private bool touch;
	private Vector3 touchPos;
	private Vector3 touchDeltaPos;
	private float[] camSlideThreshold;
	private int camSlideThresholdIndex;
	
	private Vector3 mousePos;
	private Vector3 camPosSlideBuffer;
	
	private bool activated;
	
	private bool movementLocked;
	
	private float moveAfter;
	
	// Use this for initialization
	void Start () {
		DiagnosticManager.StartBegin(this);
		// The first target keeps the current x and y with z set to resetPos, and is taken before
		// setStartFocus moves the camera.
		finalCamPosSphere = new Vector3(transform.position.x, transform.position.y, resetPos);
		levelPos = firstLevel.transform.position;
		lastTouchPos = finalCamPosSphere;
		
		// Ring buffer of the last eight per-frame move lengths, used to decide whether a release
		// keeps sliding.
		camSlideThreshold = new float[8];
		for(int i = 0; i < camSlideThreshold.Length;i++){
			camSlideThreshold[i]=0;
		}
		camSlideThresholdIndex = 0;
		
		setStartFocus();
		
		if(autoActivate){
			Activate();
		}
		autoMovement = false;
		DiagnosticManager.StartEnd(this);
	}
	
	public void setStartFocus(){
		transform.position = startFocus.position;
		transform.position += Vector3.up*startHeight;
		// Places the camera startHeight above the focus and startDistance back along its own
		// forward axis.
		transform.position += transform.forward*-startDistance;
	}
	
	public void Activate(){
		activated = true;
		movementLocked = false;
		autoMovement = false;
		
		DebugManager.Log(this,"Activate CAM!");
	}
	
	public void Deactivate(){
		autoActivate = false;
		activated = false;
		
		DebugManager.Log(this,"Deactivate CAM!");
	}

	// Update is called once per frame
	void Update () {
		if(activated){
			// UNITY EDITOR _____________________
			if(Application.platform == RuntimePlatform.OSXEditor){
				if(Input.GetMouseButton(0)){
					touch = true;
					touchPos.x = Input.mousePosition.x;
					touchPos.y = Input.mousePosition.y;
				} else {
					touch = false;
				}
				// In the macOS editor the delta is the mouse movement since the last frame, scaled
				// by -0.01 so the view follows the drag.
				touchDeltaPos = (Input.mousePosition - lastTouchPos) * -0.010f;
				lastTouchPos = Input.mousePosition;
				

				
			// ANDROID ___________________________
			} else {
				if(Input.touchCount>0){
					touch = true;
					// The divisor is computed in integers: a 1280-pixel width gives 1280/100*4 =
					// 48. A 24-pixel swipe then moves -0.5 units, or -2 on Android after the
					// factor of 4.
					touchDeltaPos  = -Input.touches[0].deltaPosition/(Screen.width/100*4);
					if(cGlobals.isPlatformAndroidPlayer()){
						touchDeltaPos *= 4.0f;
					}
				} else {
					touch = false;
					touchDeltaPos = Vector3.zero;
				}
			}


					
			if(!autoMovement && !movementLocked){
                if (touch) {
					moveAfter += Time.deltaTime;
					// Panning starts after 0.185 seconds of holding (about 12 frames at 60 fps),
					// or at once when one frame's delta exceeds 1 unit.
					if(touchDeltaPos.magnitude>1.0f){
						moveAfter = 1.0f;
					}
					
					if(moveAfter>=0.185f){
						Vector3 camTmpMove = new Vector3(touchDeltaPos.x,0,touchDeltaPos.y);

						transform.position += camTmpMove;
						lastTouchPos = touchPos;
							
						camPosSlideBuffer = Vector3.zero;
						
						// Records this move's length and advances the ring index, wrapping after
						// slot 7.
						camSlideThreshold[camSlideThresholdIndex] = camTmpMove.magnitude;
						camSlideThresholdIndex++;
						if(camSlideThresholdIndex>=camSlideThreshold.Length){
							camSlideThresholdIndex = 0;
						}
						float avg = 0;
						for(int i = 0; i < camSlideThreshold.Length;i++){
							avg += camSlideThreshold[i];
						}
						avg /= camSlideThreshold.Length;
						
						// If the mean of the eight stored lengths exceeds 0.15, this move becomes
						// the slide velocity; otherwise the slide stays zero. The ring is not
						// cleared between drags.
						if(avg>0.15f){
							camPosSlideBuffer = camTmpMove.normalized*camTmpMove.magnitude;
						}
					}
				}else {
					moveAfter = 0;
					// After release the slide shrinks by a factor of 1 minus 4 times deltaTime
					// each frame, about 0.93 at 60 fps.
					camPosSlideBuffer -= camPosSlideBuffer*Time.deltaTime*4.0f;
					transform.position += camPosSlideBuffer;
				}
			}
		}
		

		
		if(autoMovement){
			float dist = (finalCamPosSphere-transform.position).magnitude;
			
			float factor = 1;
			if(dist<1){
				// Within 1 unit the lerp speeds up: at distance 0.4 the factor is 1.6, rising
				// toward 2 at the target.
				factor = 1-dist+1;
			}
			transform.position =  Vector3.Lerp(transform.position, finalCamPosSphere, Time.deltaTime*smooth*factor);
			// Below 0.01 units the camera snaps to the target and drops any leftover slide.
			if(dist<0.01f){
				autoMovement = false;
				transform.position = finalCamPosSphere;
				camPosSlideBuffer = Vector3.zero;
			}
		}
		
		// Height always comes from the curve at the current x, replacing any y set above; the x
		// and z bounds are applied afterwards.
		transform.position = new Vector3(transform.position.x, yHeight.Evaluate(transform.position.x), transform.position.z);

		Vector3 avgPos = transform.position;	
		avgPos.x = Mathf.Clamp(avgPos.x,leftEnd,rightEnd);
		avgPos.z = Mathf.Clamp(avgPos.z,backEnd,frontEnd);
		transform.position = avgPos;
		
	}
	
	public void activateAutoMove(GameObject level){
		DebugManager.Log(this,"activateAutoMove CAM!");

		// The target is 4 units behind the level along orientation's forward axis and 2.65 units
		// above the level.
		Vector3 camPosRough= level.transform.position +orientation.forward*-4.0f;
        finalCamPosSphere = new Vector3(camPosRough.x, level.transform.position.y + 2.65f, camPosRough.z);
		levelPos = level.transform.position;
			
		movementLocked = true;
		autoMovement = true;
	}
	
	public void deactivateAutoMove(){
		DebugManager.Log(this,"deactivateAutoMove CAM!");
		movementLocked = false;
		autoMovement = false;
	}
}
