/*
 * Carries the player along a spline on a separate mover object and releases them again.
 * playerEntered attaches the player to moverChild, waits, starts the mover through SendMessage and
 * switches gameplay to SPLINEMOVER mode. While the mover is active, Update pauses or resumes it
 * with the game pause flag. It also turns the mover to face its travel direction and tilts and
 * shifts it sideways from smoothed slide-stick input. releasePlayer stops the mover and returns
 * the player to standard mode, and resetObject restores the start pose.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class splineMover : MonoBehaviour 
{
	private globals global;
	private AnimationCurve splineX;
	private AnimationCurve splineY;
	private AnimationCurve splineZ;
	
	public GameObject splineObject;
	private Vector3[] splinePoints;
	
	public GameObject mover;
	public GameObject moverChild;
	public GameObject pEmitter;
	
	private int action;
	
	private int pCount;
	private bool moverActive;
	
	private Vector3 lastPosition;
	private Quaternion lookRotation;
	private bool checkRotation;
	private float startTime;
	
	private Quaternion startRotation;
	private Vector3 startPosition;
	
	private Vector3 lookDirection = new Vector3(0,0,0);
	private Vector3 lookAtDirection = new Vector3(0,0,0);
	private float lookAtSpeed = 12.0f;
	private bool lockAutoLookAt;
	
	private float[] dirInterpolate;
	private int frameCounter;
	
	private bool splineMoverStopped;
	
	
	public void  Start (){
		
		GameObject g1Obj = GameObject.FindWithTag("globals");
		global = (globals)g1Obj.GetComponent("globals");
		
		lastPosition = mover.transform.right;
		
		startTime = 0;
		checkRotation = false;
		pCount = 80;
		
		global.actionEvent = 0;
		
		startRotation = mover.transform.rotation;
		startPosition = mover.transform.position;
		
		// Three slots hold the latest frames of horizontal stick input for a moving average in
		// Update.
		dirInterpolate = new float[3];
		for (int i=0;i<dirInterpolate.Length;i++)
			dirInterpolate[i] = 0;
		
		frameCounter = 0;
	}
	

	
	
	
	/// <summary>
	/// Sends resetObject and stopMover to the mover, then restores the pose captured in Start and
	/// clears the input history.
	/// </summary>
	public void  resetObject (){
		mover.SendMessage("resetObject");
		mover.SendMessage("stopMover");
		checkRotation = false;
		moverActive = false;
		pEmitter.particleEmitter.emit = false;
		mover.transform.rotation = startRotation;
		mover.transform.position = startPosition;
		moverChild.transform.localPosition = Vector3.zero;
		
		for (int i=0;i<dirInterpolate.Length;i++)
			dirInterpolate[i] = 0;
		
		frameCounter = 0;
	}
	
	
	
	
	public void  releasePlayer (GameObject @object){
		var active = true;
		// Does nothing unless the mover is active, so a second call, such as from mineEntered
		// after the player has already been released, leaves the player alone.
		if (moverActive == active){
			pEmitter.particleEmitter.emit = false;
			
			mover.SendMessage("stopMover");
			
			global.playerCtrl.setGameplayMode(global.STD);
			global.playerCtrl.releasePlayerTransform();
			global.playerCtrl.clearBuffers();
			global.playerCtrl.setDirectionBufferY(7.0f);
			global.playerCtrl.setDirectionBufferZ(5.0f);
			
			global.mCamera.resetCamValues();
			BroadcastMessage("stopEngine");
			moverActive = false;
		}
	}
	

	/// <summary>
	/// Triggers the touched collider's object, then releases the player; releasePlayer does not
	/// read its argument.
	/// </summary>
	public void  mineEntered (GameObject triggerCollider){
		       triggerCollider.gameObject.SendMessage("triggerObject");
		       releasePlayer(null);
	}

	
	/// <summary>
	/// Runs as a coroutine. The player is attached to moverChild at once, but the mover starts only
	/// after 0.45 seconds. checkRotation waits a further 0.2 seconds, so steering and tilt in
	/// Update begin only after the mover has started.
	/// </summary>
	public IEnumerator  playerEntered (GameObject @object){
		global.playerCtrl.setPlayerTransform(moverChild.transform);
		global.playerCtrl.clearBuffers();
		global.playerCtrl.resetPlayerScale();
		global.playerCtrl.setGameplayMode(global.FOLLOW);
		global.playerCtrl.resetPlayerRotation();
		global.playerCtrl.resetMainChildRotation();
		global.playerCtrl.setLookAtDirection (mover.transform.forward , 25.0f);
		global.playerCtrl.removeHoney();
		
	 	
		yield return new WaitForSeconds( 0.45f );		
	 	
		
		global.mCamera.setSplineSpeedValues();
		moverActive = true;
		mover.SendMessage ("startMover");
		BroadcastMessage("startEngine");
		        pEmitter.particleEmitter.emit = true;
		        global.playerCtrl.setGameplayMode(global.SPLINEMOVER);
		yield return new WaitForSeconds( 0.2f );
		checkRotation = true;
	}
	
	
	
	public void  Update (){
		var active = true;
		if (moverActive == active)
		{
			// splineMoverStopped makes the stop and start messages go out once per pause change
			// instead of every frame.
			if (global.gamePause)
			{
				if (!splineMoverStopped)
				{
					mover.SendMessage("stopMover");
					splineMoverStopped = true;
				}
			}
			else
			{
				if (splineMoverStopped)
				{
					mover.SendMessage("startMover");
					splineMoverStopped = false;
				}
				
				global.playerCtrl.setLookAtDirection (mover.transform.forward , 100.0f);
				
				Vector3 inputStickDir = global.playerCtrl.getPlayerInput_SlideStick();
		       
				       // The two tests zero any stick x whose size is below 0.05, a dead zone:
				       // 0.03 becomes 0, while -0.06 is kept.
				       if (!(inputStickDir.x >= 0) && !(inputStickDir.x <= - 0.05f))
				        inputStickDir.x = 0;
				       if (!(inputStickDir.x <= 0) && !(inputStickDir.x >= (float)0.05))
				        inputStickDir.x = 0;

				// The value goes into a ring of three slots that is then averaged, so one frame of
				// 0.6 after two zeros yields 0.2.
				dirInterpolate[frameCounter] = inputStickDir.x;
				float avg = 0;
				frameCounter = frameCounter + 1;
				if (frameCounter >= dirInterpolate.Length)
					frameCounter = 0;
					
				for (int i=0;i<dirInterpolate.Length;i++)
					avg = avg + dirInterpolate[i];
					
				inputStickDir.x = avg / dirInterpolate.Length;
		        Vector3 direction = mover.transform.position - lastPosition;
				// Tilt is 25 degrees per unit of averaged input, clamped to plus or minus 14: an
				// input of 0.4 gives 10, and 0.8 gives 14.
				float tilt = inputStickDir.x * 25.0f;
				
				tilt = Mathf.Clamp(tilt, -14.0f,14.0f);
				
				if (checkRotation == true){
					// direction is how far the mover moved since the last frame; facing it keeps
					// the mover pointed along its path.
					setLookAtDirection(direction, 16.0f);
					autoLookAt();
					
					// Only the z Euler angle is replaced, so roll follows the stick while pitch
					// and yaw keep what autoLookAt set.
					Vector3 lEA = mover.transform.eulerAngles;
					lEA = new Vector3(lEA.x, lEA.y, tilt);
					mover.transform.eulerAngles = lEA;
					
					// The sideways offset is five times the input, clamped to plus or minus 2
					// units; an input of 0.3 gives 1.5.
					float offsetX = Mathf.Clamp((inputStickDir.x * 5.0f), -2.0f, 2.0f);
					Vector3 localPos = moverChild.transform.localPosition;
					localPos.x = offsetX;
					moverChild.transform.localPosition = localPos;
				}
			
				// lastPosition is updated even before checkRotation turns on, so the first
				// steering direction covers one frame of movement.
				lastPosition = mover.transform.position;
			}
		}
	}
	


	/// <summary>
	/// A new target clears lockAutoLookAt, so rotation toward it resumes on the next autoLookAt
	/// call.
	/// </summary>
	public void  setLookAtDirection (Vector3 lookAtDir ,float lSpeed){
		lookAtDirection = lookAtDir;
		lookAtSpeed = lSpeed;
		lockAutoLookAt = false;
	}



	/// <summary>
	/// Slerps the mover toward the target with world up. Once the current and target directions are
	/// nearly perpendicular or parallel (absolute dot below 0.0001 or above 0.9999), it locks until
	/// setLookAtDirection is called again.
	/// </summary>
	private void  autoLookAt (){
		if (!lockAutoLookAt)
			mover.transform.rotation = iSphericalRotation(new Vector3(0.0f ,1.0f, 0.0f), lookAtSpeed);

		float dot = Vector3.Dot(lookAtDirection, lookDirection);
		if (Mathf.Abs(dot) < (float)0.0001 || !(Mathf.Abs(dot) <= (float) 0.9999))
			lockAutoLookAt = true;
	}



	/// <summary>
	/// lookDirection moves a fraction deltaTime*rotSpeed of the way to the target on each call; at
	/// 60 fps and speed 16 that is about 0.27.
	/// </summary>
	private Quaternion  iSphericalRotation (Vector3 upVec ,float rotSpeed){
		lookDirection = Vector3.Slerp(lookDirection, lookAtDirection, Time.deltaTime*rotSpeed);
		return Quaternion.LookRotation(lookDirection, upVec);
	}
}
