/*
 * Moves the player's CharacterController through its different gameplay modes: free rolling,
 * carrying a grabbed object, sticking to a surface, trap dodges, being held by an enemy, swings,
 * boats, flights and the power slam. The per-frame methods share a small set of fields:
 * finalDirectionBuffer holds vertical speed in y and forward speed in z, directAcceleration is an
 * extra push, lookDirection is the current facing, and finalDirection is the velocity handed to
 * chController.Move, scaled by deltaTime. Trigger methods clear these buffers, set gameplayMode
 * and often parent the player, and release methods restore mode 1 and seed new launch speeds.
 * Several coroutines slow Time.timeScale and wait in scaled time before restoring normal play.
 */
using UnityEngine;
using System.Collections;

//==============================================================================================================================================
// player controller class
//==============================================================================================================================================

//PLAYER CONTROLLER ================================================================================
public partial class playerController : MonoBehaviour {
    
    //-------------------------------------------------------------------------------------------------------------------
    // movePlayer, movement of the player
    //-------------------------------------------------------------------------------------------------------------------
    private void movePlayer () {
        // On a gravity surface the player is turned so its up matches gravityRotNormal and is
        // placed 0.3 units above gravityPoint along that up each frame. The slope acceleration
        // that follows is -forward.y*2.5, so facing straight down gives +2.5 and straight up gives
        // -2.5.
        if (gravityMovement == true) {
			//modify player rotation
			Vector3 rVec = transform.forward;
			Vector3 bVec = gravityRotNormal;
			// OrthoNormalize normalises bVec and bends rVec to be perpendicular to it. It runs
			// only when the normal differs from last frame's, because an exact dot of 1 means the
			// normal is unchanged.
			if (Vector3.Dot(bVec,lastGravRotNorm) != 1) Vector3.OrthoNormalize(ref bVec, ref rVec);
			lastGravRotNorm = bVec;
	        // gravityRotVec tilts the forward target before the look rotation is built, so the
	        // player turns toward it as well.
	        rVec = rVec + gravityRotVec*1.5f;			
			Quaternion targetRotation = new Quaternion();
            targetRotation = Quaternion.LookRotation(rVec,gravityRotNormal);
			// gravityType 1 turns fast and type 2 slowly; any other type leaves the rotation as it
			// is. At 60 fps type 1 covers about 0.2 of the remaining angle per frame and type 2
			// about 0.09.
			if (gravityType == 1) transform.rotation = Quaternion.Slerp(transform.rotation,targetRotation, Time.deltaTime*12);
			if (gravityType == 2) transform.rotation = Quaternion.Slerp(transform.rotation,targetRotation, Time.deltaTime*5.5f);
			transform.position = gravityPoint + transform.up*0.3f;
			//acceleration on wall
			gravitySlopeAcceleration = -transform.forward.y*2.5f;
		}
		
		updatePlayerScale();
		
        float chRotate;
        chRotate = 0;

        // The grounded branch handles landing, jumping, steering and rolling; the else branch
        // handles air control, gravity and fall tracking.
        if (chController.isGrounded) {
			//updateSlopeAcceleration
			updateSlopeAcceleration();
			//deform
			deformBones = true;
			playerLand();
			playerJump();
			
			//set rollstate
			if (rollStateTimer > 0.15f) {
				// rollStateTimer grows only on grounded frames and is not reset here. After 0.15 s
				// of ground time the state becomes ROLLING, and resetAnim runs only on the frame
				// the state changes.
				if (playerState!=pState.ROLLING) resetAnim();
				playerState = pState.ROLLING;
			} else {
				rollStateTimer += Time.deltaTime;
			}
			
			//input
			if (!global.leftRotationAllowed && playerDirection.x<0) playerDirection.x = 0;
			// A blocked side zeroes that side's steering input before the turn rate is worked out.
			if (!global.rightRotationAllowed && playerDirection.x>0) playerDirection.x = 0;

			//player rotation
			chRotate = playerDirection.x * playerRotSpeed * global.tiltSen;
			// Speed-up lowers steering; for example a turn rate of 100 degrees per second becomes
			// about 60.6.
			if (speedUp==true) chRotate = chRotate/1.65f;
			VariablesConsole.instance.AddVariable("newRotation: " , chRotate);
			// chRotate is in degrees per second, so multiplying by deltaTime keeps the turn speed
			// independent of frame rate.
			if (global.rotateAllowed==true) transform.Rotate(0,chRotate*Time.deltaTime,0);
			
			//child rotation
			if (!lockChildRotation && global.rollAllowed==true)
				mainChild.transform.Rotate(Vector3.right*chController.velocity.magnitude * rotationSpeed * -Mathf.Sign (Vector3.Dot(chController.velocity, lookDirection))*Time.deltaTime);
			
			// While honeyTimer is non-zero the ground speeds are forced low (0.5 and 2.85). The
			// air branch uses higher values (1.2 and 4.0).
			if (honeyTimer!=0) {
				forwardSpeed = 0.5f;
				maxGroundSpeed = 2.85f;
			}			

			//reset baseVectors
			hlpDirection = Vector3.zero;
			// hlpDirection and hlpRotation are cleared on every grounded frame, so the extra
			// offset added to finalDirection and the auto-look countdown only act while airborne.
			hlpRotation = 0;
			

		} else {
			//no ground movement
			if(!speedUp) applyAirFriction();   
			// hlpRotation counts down in seconds; while it is still positive the player keeps
			// steering toward lookAtDirection.
			if (!(hlpRotation <= 0)) {
				autoLookAt();
				hlpRotation -= Time.deltaTime;
			}
			// Steering in the air is weaker (playerRotSpeed/1.25), ignores tiltSen and skips the
			// left/right permission checks used on the ground.
			chRotate = playerDirection.x * playerRotSpeed/1.25f;
			if (speedUp==true) chRotate = chRotate/1.65f;
			if (global.rotateAllowed==true) transform.Rotate(0,chRotate*Time.deltaTime,0);
			applyGravity(1);
			
			//child rotation in air
			if (gravityMovement==true && global.rollAllowed==true)
				mainChild.transform.Rotate(Vector3.right*chController.velocity.magnitude * rotationSpeed * -Mathf.Sign (Vector3.Dot(chController.velocity, lookDirection))*Time.deltaTime);
			
			// With ignoreBackwardJump set, a negative forward speed is clamped to 0 in the air, so
			// the player cannot drift backwards.
			if (ignoreBackwardJump == true && !(finalDirectionBuffer.z >= 0)) finalDirectionBuffer.z = 0;
			// maxYSpeed records the most negative vertical velocity of the fall; for example,
			// falling at -12 leaves it at -12 until touches are disallowed, which resets it to 0.
			if (allowTouches==true) {
				if (chController.velocity.y < maxYSpeed) maxYSpeed = chController.velocity.y;
			} else {
				maxYSpeed = 0;
			}
			if (honeyTimer!=0) {
				forwardSpeed = 1.2f;
				maxGroundSpeed = 4.0f;
			}
			// landTimer accumulates only in the air and is not reset here. After 0.5 s of air time
			// land becomes true.
			if (!(landTimer >= 0.5f)) {
				landTimer += Time.deltaTime;
			} else {
				land = true;	
			}
			
			
		}
		
		// smoothSpeedUp ramps up at 12 per second, so starting from 0 it reaches full strength in
		// about 0.083 s.
		if (!(smoothSpeedUp >= 1)) {
			smoothSpeedUp += 12*Time.deltaTime;
			smoothSpeedUp = Mathf.Clamp01(smoothSpeedUp);
		}
		
		if (speedUp==true) {
			// During speed-up the forward speed is replaced, not added to: speedUpValue scaled by
			// the ramp plus the slope acceleration from the gravity surface.
			finalDirectionBuffer.z = speedUpValue*smoothSpeedUp + gravitySlopeAcceleration;
			// A duration of 0 means the speed-up has no time limit. A positive duration counts
			// down and ends the speed-up once it reaches 0 or less. A negative duration ends it at
			// once.
			if (shortSpeedUpDuration!=0) {
				if (!(shortSpeedUpDuration <= 0)) shortSpeedUpDuration -= Time.deltaTime;
				if (!(shortSpeedUpDuration > 0)) {
					shortSpeedUpDuration = 0;
					speedUp = false;
				}
			}
		}

		//input moveforwardS
        updateForwardSpeed();
		
		enemyAutoRotate();
		
		// lookDirection is refreshed only after every rotation of this frame, so the movement
		// follows the final facing.
		lookDirection = transform.forward;
		
		//calculate final direction
		finalDirection.x = lookDirection.x;
		finalDirection.z = lookDirection.z;
		finalDirection.y = lookDirection.y;
		
		float finDir = finalDirectionBuffer.z;
		// smoothRoll fades forward speed back in at 2 per second after it has been zeroed. For
		// example, at 0.5 the forward speed is halved, and a full ramp from 0 takes 0.5 s.
		if (!(smoothRoll >= 1)) {
			smoothRoll += 2*Time.deltaTime;
			smoothRoll = Mathf.Clamp01(smoothRoll);
			finDir = finDir * smoothRoll;
		}
		
		// With moving disabled the facing-based motion is zero, but the vertical buffer,
		// directAcceleration and hlpDirection below are still added.
		if (global.moveAllowed) {
			finalDirection.x = finalDirection.x*finDir;		
			finalDirection.z = finalDirection.z*finDir;
			finalDirection.y = finalDirection.y*finDir;
		} else {
			finalDirection = Vector3.zero;
		}
		
		// Under a non-zero gravityType the vertical buffer is floored at -5.
		if (gravityType!=0 && !(finalDirectionBuffer.y > -5)) finalDirectionBuffer.y = -5;
		
		// The vertical buffer is only applied under normal gravity (type 0) and only while
		// sticking is not locked.
		if (!stickyMoveLocked && gravityType==0) finalDirection.y += finalDirectionBuffer.y;
		// A push larger than about 0.07 in magnitude (sqrMagnitude 0.005), with no honey, is worn
		// down when its horizontal part points against the current motion. Each frame it gains
		// lookDirection*finDir/3.5; for example, a forward speed of 7 adds 2 units per frame. This
		// changes the stored directAcceleration, not only this frame's velocity.
		if (!(directAcceleration.sqrMagnitude <= 0.005f) && honeyTimer==0) {
			Vector3 daAcc = directAcceleration; daAcc.y = 0;
			Vector3 daLook = finalDirection; daLook.y = 0;
			if (!(Vector3.Dot(daLook,daAcc) >= 0)) directAcceleration += lookDirection*finDir /3.5f;
		}
		finalDirection += directAcceleration;
		finalDirection += hlpDirection;
		
		
		// finalDirection is a velocity in units per second, so it is scaled by deltaTime before
		// Move. When rolling is disallowed, nothing moves.
		if (global.rollAllowed==true) chController.Move(finalDirection*Time.deltaTime);

	}
    //-------------------------------------------------------------------------------------------------------------------
	// playerGrabbing, movement of the player while grabbing a object or navigate
	//-------------------------------------------------------------------------------------------------------------------
    void playerGrabbingAutoRot() {
        // If the grabbed object is gone, grabbing ends: the player goes back to rolling in mode 1
        // and the enemy reference is cleared.
        if (grabbedObject == null) {
            playerState = pState.ROLLING;
            gameplayMode = 1;
            playAnimation ("freeze");
            if (grabbedEnemyScript != null) grabbedEnemyScript = null;
        } else {
            autoLookAt();
            playerAutoFalling();
            
            float dVec = Vector3.Dot (lookAtDirection,lookDirection);
            
            // Once the facing is within about 18 degrees of the target (dot 0.95), the rotation
            // snaps to it. The object is then parented to the player and mode 13 starts.
            if (dVec > 0.95f) {
                setPlayerRotation(lookAtDirection);
                // The local position and rotation are read after parenting, so they are relative
                // to the player.
                grabbedObject.transform.parent = transform;
                grabbedObjectPos = grabbedObject.transform.localPosition;
                grabbedObjectRot = grabbedObject.transform.localRotation;
                gameplayMode = 13;
                clearBuffers();
                if (grabbedEnemyScript != null) grabbedEnemyScript.grabEnemy();
                
            }
            
        }
    
    }
    
    /// <summary>
    /// Steering while grabbing uses raw input scaled by 60, with the same turn rate on the ground
    /// and in the air. Gravity is applied only in the air.
    /// </summary>
    void playerGrabbing () {
		//modify player rotation
		playerDirection = playerInputDirection*60;
		
		float chRotate;
		chRotate = 0;
		
        if (chController.isGrounded) {
			chRotate = playerDirection.x * playerRotSpeed;
			if (global.rotateAllowed==true) transform.Rotate(0,chRotate*Time.deltaTime,0);
			land = false;
	   } else  {
			chRotate = playerDirection.x * playerRotSpeed;
			if (global.rotateAllowed==true) transform.Rotate(0,chRotate*Time.deltaTime,0);		
			applyGravity(1);
		}
		
        //calculate direction
		lookDirection = transform.forward;
        // Horizontal motion is zeroed and replaced by a tiny sideways offset whose sign alternates
        // every call, so consecutive frames roughly cancel each other out.
        finalDirection.z = 0;
        finalDirection.x = 0 ;
        if (moveAlt == true) {
            finalDirection -= transform.right * 0.0001f * Time.deltaTime;
            moveAlt = false;
        } else {
            finalDirection += transform.right*0.0001f * Time.deltaTime;
            moveAlt = true;
        }
        finalDirection.y += finalDirectionBuffer.y;
        chController.Move(finalDirection*Time.deltaTime);
    }
    
    //-------------------------------------------------------------------------------------------------------------------
	// stickyMovement, player sticks to surface and can be released with a button in a specefic time
	//-------------------------------------------------------------------------------------------------------------------
    public virtual IEnumerator stickyMovement() {
        // Update starts this every frame in mode 9: one step of movement along the surface, or,
        // on Jump or a touch on the right half of the screen, the launch off the surface.
        bool release = Input.GetButtonDown("Jump");
        // A right-half touch launches along the surface normal only within about 32 degrees of
        // the parent's up (dot > 0.85); the jump button allows about 45 degrees (0.7).
        float upLimit = 0.7f;
        // The scan stops at the first touch on the right half of the screen (x at or beyond half
        // the width). That touch also raises the up-limit used for the launch direction.
        for (int touchIndex = 0; touchIndex < Input.touches.Length && !release; touchIndex++)
            if (!(Input.touches[touchIndex].position.x < global.screenWidth / 2)) {
                release = true;
                upLimit = 0.85f;
            }
        if (!release) {
            // The child rolls with speed, backwards when moving against the look direction.
            mainChild.transform.Rotate((Vector3.right * Mathf.Abs(finalDirectionBuffer.z) * rotationSpeed) * -Mathf.Sign(Vector3.Dot(chController.velocity, lookDirection)) * Time.deltaTime);
            // Friction and updateForwardSpeed set finalDirectionBuffer.z, which is then applied
            // only along the parent's forward axis.
            applyGroundFriction();
            updateForwardSpeed();
            // Motion is restricted to aParent's forward direction in world space, whatever the
            // player's own facing is.
            Vector3 forwardDirAbsolut = aParent.transform.TransformDirection(Vector3.forward);
            lookDirection = transform.rotation * Vector3.forward;
            // Looking along the surface gives full speed, sideways none, facing back reverses.
            float horizontalMovementPower = Vector3.Dot(forwardDirAbsolut, lookDirection);
            finalDirection = forwardDirAbsolut * (finalDirectionBuffer.z * horizontalMovementPower);
            chController.Move(finalDirection * Time.deltaTime);
            // The non-release path ends here, so each run of the coroutine covers a single frame
            // of movement.
            yield break;
        }
        releasePlayerTransform();
        clearBuffers();
        // The launch push has a strength of 10. It goes along the surface's up when the player's
        // up is close to it, and along the player's own up otherwise.
        if (Vector3.Dot(transform.up, aParent.transform.up) > upLimit)
            directAcceleration = aParent.transform.up * 10;
        else
            directAcceleration = transform.up * 10;
        resetPlayerRotation();
        gameplayMode = 1;
        // Locked so that the player cannot stick again straight after leaving the surface.
        stickyMoveLocked = true;
        // stickyMoveTimer restarts from 0 when the lock is set.
        stickyMoveTimer = 0;
        // Balloons become allowed again 0.15 s of scaled time after the launch.
        yield return new WaitForSeconds(0.15f);
        balloonAllowed = true;
    }
    
    /// <summary>
    /// During a dodge, horizontal motion comes only from directAcceleration, which loses deltaTime
    /// of itself each frame. At 60 fps about 36% of the push remains after one second.
    /// </summary>
    public virtual void dodgeMovement() {
            //calculate direction
			applyAirFriction();
			applyGravity(1);
			finalDirection.x = 0;
			finalDirection.z = 0;
			finalDirection.y = finalDirectionBuffer.y;
			finalDirection += directAcceleration;
			directAcceleration -= directAcceleration * Time.deltaTime;
			chController.Move(finalDirection*Time.deltaTime);
    }
    
    //-------------------------------------------------------------------------------------------------------------------
	// trapSolved, set trapSolved mode
	//-------------------------------------------------------------------------------------------------------------------
    IEnumerator trapSolved() {
        // Normal play resumes after a trap: input is unpaused, the camera is reset, and smoothRoll
        // is reset so the forward speed fades back in over 0.5 s. The player can be killed again
        // only after a further 0.5 s grace period.
        global.omitGameMenu = false;
        clearBuffers();
        global.mCamera.resetCamValues();
        gameplayMode = 1;     
        global.inputPause = false;
        maxYSpeed = 0;  
        global.gHud.showHudHeader();
		smoothRoll = 0;
		yield return new WaitForSeconds(0.5f);
		playerKillAble = true;           
    }

    //-------------------------------------------------------------------------------------------------------------------
	// dodgeSideward, player dodges the trap success side
	//-------------------------------------------------------------------------------------------------------------------
    public virtual IEnumerator dodgeSideward (int jumpDir) {
        global.gHud.hideArrows();          
        // Slow motion equals diffLevel clamped to 0.5–0.7; for example, diffLevel 1 gives 0.7 and
        // 0.3 gives 0.5.
        Time.timeScale = 1*Mathf.Clamp(global.levelG.diffLevel,0.5f,0.7f);
        if (jumpDir < 0) {
            playAnimation("dodgeJumpLeft");
        } else {
            playAnimation("dodgeJumpRight");
        }
        clearBuffers();
        
        //calculate direction
		Vector3 jumpVec = transform.TransformDirection(Vector3.right*jumpDir);	
		// jumpVec is the player's right scaled by jumpDir, flattened and multiplied by 8, so a
		// jumpDir of -1 pushes 8 units to the left.
		jumpVec.y = 0;
		jumpVec *= 8.0f;				
		directAcceleration = jumpVec;
		// The sideways dodge also launches upward at 8 and stops forward speed.
		finalDirectionBuffer.y = 8.0f;
        finalDirectionBuffer.z = 0;
        
        gameplayMode = 2;
        
        // WaitForSeconds runs in scaled time, so at a time scale of 0.5 this wait lasts 1.1 real
        // seconds. The time scale is restored afterwards.
        yield return new WaitForSeconds (0.55f);
        Time.timeScale = 1.0f;
        // The trap is marked solved only if the player survived and the mode was not set back to 4
        // by a new trap during the wait.
        if ((!playerIsDead) && (gameplayMode != 4)) {
            StartCoroutine(trapSolved());
            smoothRoll = 0;
        }
    }
    
    public virtual IEnumerator dodgeFrontal() {
        global.gHud.hideArrows();          
        // Unlike the sideways dodge, the frontal dodge does not clear buffers. It jumps higher
        // (16) with a smaller forward push (5) and afterwards restores a forward speed of 10.
        Time.timeScale = 1*Mathf.Clamp(global.levelG.diffLevel,0.5f,0.7f);
        playAnimation("trampJump");
       
       //calculate direction
		Vector3 jumpVec = transform.forward;
		jumpVec.y = 0;
		jumpVec *= 5f;
		directAcceleration = jumpVec;
		finalDirectionBuffer.y = 16.0f;
        
        gameplayMode = 2;
        
        yield return new WaitForSeconds (0.55f);
        Time.timeScale = 1.0f;
        if ((!playerIsDead) && (gameplayMode != 4)) {
            StartCoroutine(trapSolved());
            smoothRoll = 0;
            finalDirectionBuffer.z = 10;
        }
    }
    
    /// <summary>
    /// The down-slide has no vertical launch, only a forward push of 10. The player cannot be
    /// killed during it, and the wait is shorter (0.25 s scaled).
    /// </summary>
    public virtual IEnumerator dodgeDownSlide() {
        clearBuffers();
        
        global.gHud.hideArrows();          
        Time.timeScale = 1*Mathf.Clamp(global.levelG.diffLevel,0.5f,0.7f);
        
       //calculate direction
		Vector3 jumpVec = transform.forward;
		jumpVec.y = 0;
		jumpVec *= 10f;
		directAcceleration = jumpVec;
		
        
        gameplayMode = 2;
        playerKillAble = false;
        
        yield return new WaitForSeconds (0.25f);
        Time.timeScale = 1.0f;
        if ((!playerIsDead) && (gameplayMode != 4)) {
            StartCoroutine(trapSolved());
            finalDirectionBuffer.z = 10;
        }
    }

    //-------------------------------------------------------------------------------------------------------------------
	// dodgePlayer, is responsible for managing the main gameplay ingame ackcount to the trigger state
	//-------------------------------------------------------------------------------------------------------------------
    public virtual void dodgePlayer() {    
        //slowmo effect
        if (!(Time.timeScale >= 1.0f))
        Time.timeScale += Time.deltaTime*1.5f; else Time.timeScale = 1.0f;
           
            // dodgeType picks which input solves the current trap. The "|" operator evaluates both
            // sides, and the arrow getters are always called.
            switch (dodgeType) {
                case "l":
                    if (global.gHud.getArrowLeft(true) | Input.GetButtonDown ("Jump")) StartCoroutine(dodgeSideward(-1));
                    break;

                case "r":
                    if (global.gHud.getArrowRight(true) | Input.GetButtonDown ("Jump")) StartCoroutine(dodgeSideward(1));
                    break;

                // In the two-way case the Jump button satisfies the first test, so Jump always
                // dodges to the left.
                case "lr":
                if (global.gHud.getArrowLeft(true) | Input.GetButtonDown ("Jump")) {
                    StartCoroutine(dodgeSideward(-1));
                } else if (global.gHud.getArrowRight(true) | Input.GetButtonDown ("Jump")) {
                    StartCoroutine(dodgeSideward(1));
                }
                break;

            // One right-forward tap arms the frontal dodge. It starts only while the player is
            // within 8 units of the impact collider, and stays armed until that happens.
            case "fs":
                if (Application.platform == RuntimePlatform.OSXEditor) {
                    if (global.gHud.getArrowRightForward(true)) {
                        global.gHud.hideRightForwardArrow();
                        dodgeFrontalNow = true;
                    }
                } else {
                    if (global.gHud.getArrowRightForward(true)) {
                        global.gHud.hideRightForwardArrow();
                        dodgeFrontalNow = true;
                    }            
                }
                if (dodgeFrontalNow) {
                    float distanceToTrap = (impactColliderTrans.position - transform.position).magnitude;
                    if (!(distanceToTrap >= 8f)) StartCoroutine(dodgeFrontal());
                }
                break;                

            // The frontal dodge needs two taps in total, on either forward arrow, before the
            // distance check is made.
            case "f":
                if (Application.platform == RuntimePlatform.OSXEditor) {
                    if (global.gHud.getArrowRightForward(true)) {
                        global.gHud.hideRightForwardArrow();
                        dodgeFrontalCount += 1;
                        if (dodgeFrontalCount >= 2) dodgeFrontalNow = true;
                    }
                    if (global.gHud.getArrowLeftForward(true)) {
                        global.gHud.hideLeftForwardArrow();
                        dodgeFrontalCount += 1;
                        if (dodgeFrontalCount >= 2) dodgeFrontalNow = true;
                    }
                } else {
                    if (global.gHud.getArrowRightForward(true)) {
                        global.gHud.hideRightForwardArrow();
                        dodgeFrontalCount += 1;
                        if (dodgeFrontalCount >= 2) dodgeFrontalNow = true;
                    }
                    if (global.gHud.getArrowLeftForward(true)) {
                        global.gHud.hideLeftForwardArrow();
                        dodgeFrontalCount += 1;
                        if (dodgeFrontalCount >= 2) dodgeFrontalNow = true;
                    }            
                }
                if (dodgeFrontalNow) {
                    float distanceToTrap = (impactColliderTrans.position - transform.position).magnitude;
                    if (!(distanceToTrap >= 8f)) StartCoroutine(dodgeFrontal());
                }
                break;               
                
            // The down-slide needs two taps in total on either forward arrow and starts without
            // any distance check.
            case "ds":
                if (Application.platform == RuntimePlatform.OSXEditor) {
                    if (global.gHud.getArrowRightForward(true)) {
                        global.gHud.hideRightForwardArrow();
                        dodgeFrontalCount += 1;
                        if (dodgeFrontalCount >= 2) StartCoroutine(dodgeDownSlide());
                    }
                    if (global.gHud.getArrowLeftForward(true)) {
                        global.gHud.hideLeftForwardArrow();
                        dodgeFrontalCount += 1;
                        if (dodgeFrontalCount >= 2) StartCoroutine(dodgeDownSlide());
                    }
                } else {
                    if (global.gHud.getArrowRightForward(true)) {
                        global.gHud.hideRightForwardArrow();
                        dodgeFrontalCount += 1;
                        if (dodgeFrontalCount >= 2) StartCoroutine(dodgeDownSlide());
                    }
                    if (global.gHud.getArrowLeftForward(true)) {
                        global.gHud.hideLeftForwardArrow();
                        dodgeFrontalCount += 1;
                        if (dodgeFrontalCount >= 2) StartCoroutine(dodgeDownSlide());
                    }            
                }           
                break;
                    
                // The "rt" and "lt" types take the same input as "r" and "l".
                case "rt":
                    if (global.gHud.getArrowRight(true) | Input.GetButtonDown ("Jump")) StartCoroutine(dodgeSideward(1));
                    break;

                case "lt":
                    if (global.gHud.getArrowLeft(true) | Input.GetButtonDown ("Jump")) StartCoroutine(dodgeSideward(-1));
                    break;                   
            }
		
        // Steering toward lookAtDirection and gentle falling run on every dodge frame, whatever
        // the input.
        autoLookAt();
        playerAutoFalling();
    }

    //-------------------------------------------------------------------------------------------------------------------
	// trapTriggered, the transmitter function for trap to player trigger collision
	//-------------------------------------------------------------------------------------------------------------------
    public virtual void trapTriggered(Transform trapTransform, Transform icTrans, string dType) {
        global.omitGameMenu = true;
        resetHurtStatus();
                    
        currentTrap = trapTransform.gameObject;
        
       //calculate direction
        setLookAtDirection(trapTransform.forward,12);
     
        clearBuffers();
        resetMainChildRotation();
        dodgeType = dType;
        
        dodgeFrontalCount = 0;
        dodgeFrontalNow = false;
        if (!(icTrans == null)) impactColliderTrans = icTrans;
        
        global.mCamera.setLowValues();

        global.inputPause=true;
        gameplayMode = 4;
        playAnimation("panic");
        sManager.playSound("scare");
		global.gHud.hideHudHeader();
    }

	//-------------------------------------------------------------------------------------------------------------------
	// grabTriggered, the transmitter function for grab to player trigger collision
	//-------------------------------------------------------------------------------------------------------------------
    public virtual IEnumerator grabTriggered(Transform trans, GameObject enemy) {
        enemyGrabbing = enemy;
        grab = true;
        global.inputPause = true;
        clearBuffers();
        yield return new WaitForSeconds(0.4f);
        setGameplayMode(7);
        setPlayerTransform(trans);
        resetPlayerLocalRotation();
        resetMainChildRotation();
        
        setGameplayMode(11);
        global.gHud.showStrike();
        grabCount  = 0;
        grabHit = 0;
        grabTimer = 0;
        global.gHud.hideHudHeader();
    }

    /// <summary>
    /// grabRelease, grabAbort and grabOver share the same reset. They differ only in what the enemy
    /// is told: grabDefeat, nothing, or activateBrain.
    /// </summary>
    private void grabRelease() {
        setGameplayMode(1);
        clearBuffers();
        releasePlayerTransform();
        resetMainChildRotation();
        resetPlayerRotation();
        global.inputPause = false;
        global.gHud.hideArrows();
        enemyGrabbing.SendMessage("grabDefeat");
        grab = false;
        grabCount  = 0;
        grabHit = 0;
        grabTimer = 0;
        global.gHud.showHudHeader();
    }
    
    public virtual void grabAbort() {
        setGameplayMode(1);
        clearBuffers();
        releasePlayerTransform();
        resetMainChildRotation();
        resetPlayerRotation();
        global.inputPause = false;
        global.gHud.hideArrows();
        grab = false;
        grabCount  = 0;
        grabHit = 0;
        grabTimer = 0;
        global.gHud.showHudHeader();
    }

    private void grabOver() {
        setGameplayMode(1);
        clearBuffers();
        releasePlayerTransform();
        resetMainChildRotation();
        resetPlayerRotation();
        global.inputPause = false;
        global.gHud.hideArrows();
        enemyGrabbing.SendMessage("activateBrain");
        grab = false;
        grabCount  = 0;
        grabHit = 0;
        grabTimer = 0;
        global.gHud.showHudHeader();
    }

    /// <summary>
    /// Each held frame the player is pulled to the parent's origin. Every 1.25 s it takes a hit,
    /// and 8 hits (about 10 s) or health of 1 or less ends the grab through grabOver. Six strike
    /// taps free the player through grabRelease.
    /// </summary>
    private void playerGrabbed() {
        if (global.levelG.health <= 1) grabOver();
        autoAlignXZ(5.0f);
        // The near-zero Move still runs the CharacterController each frame, so its collision state
        // stays current while the player is held in place.
        chController.Move (new Vector3(0,0,0.0001f));

        if (grabTimer > 1.25f) {
            hurtPlayer(false, false, 1, 1, true);
            sManager.playSound("bigPain");
            grabHit += 1;
            if (grabHit >= 8) grabOver();
            grabTimer = 0;
        }

        if (global.gHud.getStrike(true)) {
            global.gHud.randStrikePos();
            grabCount += 1;
        }

        if (grabCount >= 6) grabRelease();
        grabTimer += Time.deltaTime;
    }
    
    //-------------------------------------------------------------------------------------------------------------------
	// swingTriggered, the transmitter function for cave swing to player trigger collision
	//-------------------------------------------------------------------------------------------------------------------
    public virtual void swingTriggered(Transform lookTransform, Transform sitPos) {
		// A dead player ignores the swing. Otherwise it enters mode -1, unkillable and with input
		// paused.
		if (playerIsDead == true) return;
        setLookAtDirection(lookTransform.forward,8);
		
        setPlayerTransform(sitPos);
        global.inputPause=true;
        gameplayMode = -1;
		playerKillAble = false;
        clearBuffers();
        resetMainChildRotation();
        sManager.playSound("swing");
    }
    
    public virtual IEnumerator swingRelease() {
        playerKillAble = true;
        sManager.playSound("yupsi");
        releasePlayerTransform();
        // Leaving the swing launches forward at 9 and upward at 8. Balloons are allowed again
        // after 0.1 s.
        finalDirectionBuffer.z = 9;
        finalDirectionBuffer.y = 8;
        
        gameplayMode = 1;
        global.inputPause=false;
        yield return new WaitForSeconds(0.1f);
        balloonAllowed = true;
    }

    //-------------------------------------------------------------------------------------------------------------------
	// swingPlayer, is responsible for managing cave swing gameplay
	//-------------------------------------------------------------------------------------------------------------------
    public virtual void swingPlayer() {
        autoLookAt();
        autoAlignXZ(5.0f);
        // balloonAllowed is forced off on every swing frame, so only swingRelease turns it back
        // on.
        balloonAllowed = false;
        chController.Move (new Vector3(0,0,0.0001f));
    }

    //-------------------------------------------------------------------------------------------------------------------
	// playerWaiting, is responsible for managing player during a small waiting
	//-------------------------------------------------------------------------------------------------------------------
    public virtual void playerWaiting () {
		autoLookAt();
        // These alignment modes differ mainly in how fast autoAlignXZ pulls the player to the
        // parent's origin and whether steering and falling also run.
        autoAlignXZ(4.5f);
        chController.Move (new Vector3(0,0,0.0001f));
    }

    //-------------------------------------------------------------------------------------------------------------------
	// playerAutoAlign, is responsible for automatic align player during idle oder scripted motions
	//-------------------------------------------------------------------------------------------------------------------
    public virtual void playerAutoAlign() {
        autoLookAt();
        autoAlignXZ(3.0f);
        playerAutoFalling();
    }

    //-------------------------------------------------------------------------------------------------------------------
	// splineSlider, auto alignment for splineSlider
	//-------------------------------------------------------------------------------------------------------------------
    public virtual void splineSlider() {
        autoLookAt();
        autoAlignXZ(6.0f);    
        playerAutoFalling();
    }
    
    public virtual void splineSliderNoAutoRot() {
        autoAlignXZ(2.0f);
    
    }
    
    public virtual void playerAutoRotate() {
        autoLookAt();
        playerAutoFalling();
    }

    //-------------------------------------------------------------------------------------------------------------------
	// playerAutoFalling, player falling down smoothly if grounded 
	//-------------------------------------------------------------------------------------------------------------------
    public virtual void playerAutoFalling() {
        // Airborne, the player sinks at a fixed 4 units per second instead of using the gravity
        // buffer. Grounded, it gets only a negligible forward nudge.
        if (!chController.isGrounded)
            chController.Move(new Vector3(0,-4.0f*Time.deltaTime,0));
        else {
            chController.Move(new Vector3(0,0,0.0001f));
        }
    }
    
    //-------------------------------------------------------------------------------------------------------------------
    // boatTriggerd, boat trigger function
    //-------------------------------------------------------------------------------------------------------------------
    public virtual void boatTriggered(Transform triggerTransform, Transform parentTransform) {
        // Boarding parents the player to the boat, switches to mode 6 and applies low, far camera
        // values.
        setLookAtDirection(triggerTransform.forward,16);
        setPlayerTransform(parentTransform);
        gameplayMode = 6;
        clearBuffers();
        resetMainChildRotation();
        global.mCamera.setLowFarValues();
    }
    
    public virtual IEnumerator boatRelease(Vector3 moveDir) {
        gameplayMode = 1;
        releasePlayerTransform();
        global.mCamera.resetCamValues();
        // The rotation's z euler angle is set to 0, which removes any roll left from the parent
        // while keeping yaw and pitch.
        float targetRotation = 0;
        Quaternion tempVector = transform.rotation;
        Vector3 convertedEuler = tempVector.eulerAngles;
        convertedEuler.z = targetRotation;
        tempVector.eulerAngles = convertedEuler;
        transform.rotation = tempVector;
        clearBuffers();
        // Leaving the boat launches forward at 8 and upward at 10. Input unpauses and height
        // damping is disabled after 0.5 s.
        finalDirectionBuffer.z = 8;
        finalDirectionBuffer.y = 10;
        yield return new WaitForSeconds(0.5f);
        global.inputPause = false;
        global.mCamera.disableHeightDamping();

    }

    //-------------------------------------------------------------------------------------------------------------------
    // flightTriggerd, flight trigger function
    //-------------------------------------------------------------------------------------------------------------------
	public virtual IEnumerator flightTriggered(Transform @object, Transform parentTransform) {
		global.inputPause = true;
		clearBuffers();
        //look at
		Vector3 lookVec = new Vector3(@object.transform.position.x,transform.position.y,@object.transform.position.z);	
		transform.LookAt(lookVec);
		resetMainChildRotation();

        //set calcs
		Vector3 distVec = @object.transform.position - transform.position;	
		// Launch speeds scale with distance; for example, a target 4 units away gives an upward
		// speed of 20 and a forward speed of 14.
		finalDirectionBuffer.y = 5 * distVec.magnitude;
		finalDirectionBuffer.z = 3.5f * distVec.magnitude;
		yield return new WaitForSeconds(0.25f);
		// After 0.25 s the player is snapped onto the target and parented, and activateFlight is
		// sent to the target and its ancestors.
		transform.position = @object.transform.position;
		setLookAtDirection(@object.forward,16);
		gameplayMode = 6;
		global.inputPause = false;
		setPlayerTransform(parentTransform);
		removeHoney();
		global.mCamera.setFlightValues();
		@object.SendMessageUpwards("activateFlight");
	}
	
    public virtual void flightRelease(Vector3 moveDir) {
        gameplayMode = 1;
        releasePlayerTransform();
        global.mCamera.resetCamValues();
        float targetRotation = 0;
        Quaternion tempVector = transform.rotation;
        Vector3 convertedEuler = tempVector.eulerAngles;
        convertedEuler.z = targetRotation;
        tempVector.eulerAngles = convertedEuler;
        transform.rotation = tempVector;
        clearBuffers();
        // Like leaving a boat, but with a gentler launch (forward 4, up 8), a pain sound and input
        // unpaused at once.
        finalDirectionBuffer.z = 4;
        finalDirectionBuffer.y = 8;
        sManager.playSound("pain");
        global.inputPause = false;
    }
    
    private IEnumerator doPowerSlam () {
        sManager.playSound("powerSlam");
        playerKillAble = false;
        resetMainChildRotation();
        resetPlayerRotation();
        global.gHud.hidePowerSlamButton();
        // The slam starts with an upward hop of 8. After 0.25 s mode 15 begins, and a 0.25 time
        // scale for 0.15 scaled seconds makes a slow-motion moment of 0.6 real seconds.
        finalDirectionBuffer.y = 8;
        yield return new WaitForSeconds(0.25f);
        playAnimation("powerSlam");
        gameplayMode = 15;
        if (balloonInteractive.active == true) clearBalloon();
        Time.timeScale = 0.25f;
        yield return new WaitForSeconds(0.15f);
        Time.timeScale = 1.0f;
    }
    
    private void launchBalloonExploder () {
        global.gHud.hideGumSlapButton();
        balloonExploderA.active = false;
        finalDirectionBuffer.y = 4.5f;
        global.sController.playSound("balloonExploder");
        gameplayMode = 1;
        int balloonStat = global.levelG.balloonStatus;
        // balloonStatus is clamped to a valid array index; for example, status 5 with four prefabs
        // uses index 3.
        balloonStat = Mathf.Clamp(balloonStat,0,balloonRockets.Length-1);
        
        // The rocket spawns a quarter unit ahead of the player and an eighth of a unit up, with
        // the player's rotation.
        GameObject rocket = Instantiate(balloonRockets[balloonStat],transform.position+transform.forward/4+transform.up/8,transform.rotation) as GameObject;
        rocket.name = "bR" + balloonStat;
        // The cooldown defaults to 20 and is set to 45 for status 2 and 85 for status 3.
        gumSlapCoolDownTimer=20;
        if (balloonStat == 1) gumSlapCoolDownTimer=20;
        if (balloonStat == 2) gumSlapCoolDownTimer=45;
        if (balloonStat == 3) gumSlapCoolDownTimer=85;
    
    }

    //-------------------------------------------------------------------------------------------------------------------
	// autoAlignXZ, common auto alignment function
	//-------------------------------------------------------------------------------------------------------------------
    private void autoAlignXZ(float speed) {
        // Local x and z shrink toward the parent's origin by speed*deltaTime of their value per
        // frame, while y is left alone. For example, speed 5 at 60 fps removes about 8.3% each
        // frame.
        Vector3 alignPos = transform.localPosition;
        alignPos.x = transform.localPosition.x - transform.localPosition.x * Time.deltaTime * speed;
        transform.localPosition = alignPos;
        alignPos = transform.localPosition;
        alignPos.z = transform.localPosition.z - transform.localPosition.z * Time.deltaTime * speed;
        transform.localPosition = alignPos;
    }

    //-------------------------------------------------------------------------------------------------------------------
	// autoLookAt, the soft transition to an cool animation or game depended view
	//-------------------------------------------------------------------------------------------------------------------
    private void autoLookAt() {	

		if (!global.rotateAllowed) return;
		// Each frame the facing slerps toward lookAtDirection while the lock is off.
		if (!lockAutoLookAt)  transform.rotation = iSphericalRotation(Vector3.up,lookAtSpeed);
        float dVec = Vector3.Dot(lookAtDirection,lookDirection);
		// The lock is set once the facing is almost parallel or anti-parallel to the target, or
		// almost perpendicular to it. Nothing in these methods clears it again.
		if ((Mathf.Abs(dVec) < 0.0001f) || (Mathf.Abs(dVec) > 0.9999f)) lockAutoLookAt = true;
    }
    
    private Quaternion iSphericalRotation(Vector3 upVec, float rotSpeed) {
		// This changes the lookDirection field itself, so the next call continues from the new
		// facing.
		lookDirection = Vector3.Slerp(lookDirection,lookAtDirection,Time.deltaTime*rotSpeed);
		return Quaternion.LookRotation(lookDirection,upVec);
    }
    
    public virtual IEnumerator fadeItem(Collider @object, bool destroyCollider) {
		fadeItem script = null;
		// The fadeItem component is looked up by its type name and enabled. activateFade is called
		// after a short wait of 0.01 s.
		script = @object.gameObject.GetComponent("fadeItem") as fadeItem;
		script.enabled = true;
		yield return new WaitForSeconds(0.01f);
		script.activateFade();
    }
    
}
