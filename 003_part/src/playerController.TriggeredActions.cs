/*
 * Applies the player's reactions to hazards, attacks, pickups and jump pads, and runs the death
 * and respawn sequences. attackPlayer and killPlayer choose a reaction by the touching collider's
 * name. They write motion into the shared directAcceleration (horizontal push) and
 * finalDirectionBuffer (jump and forward speed), and route damage through hurtPlayer. hurtPlayer
 * then starts the respawnPlayer coroutine or endState depending on global.levelG.health. A nonzero
 * helmetStatus usually swaps damage for helmetImpact, and playerKillAble with hurtTimer forms the
 * short invulnerable window after a hit.
 */
using UnityEngine;
using pririTo;

public partial class playerController : MonoBehaviour
{

/// <summary>
/// A nonzero explodeDirection is used as given; otherwise the push points from the blast to the
/// player. Example: player at (1,0,0), blast at the origin and no direction gives diffVec (1,0,0),
/// magnitude 1, inside range; with no helmet the push becomes (35, 13.75, 0).
/// </summary>
public virtual void  explodePlayer (Vector3 explosionPosition, Vector3 explodeDirection, float helmetJumpStrength)
{
	// While not killable, as during the hurt window, the blast is ignored completely, even with a
	// helmet.
	if (!playerKillAble)
		return;

	Vector3 diffVec = transform.position - explosionPosition;

	bool hit = false;
	// Any nonzero component counts as an explicit direction.
	if (explodeDirection.x != 0 || explodeDirection.y != 0 || explodeDirection.z != 0)
		hit = true;

	Vector3 finalExplodeVec;
	if (hit)
		finalExplodeVec = explodeDirection;
	else
		finalExplodeVec = diffVec.normalized;


	//check collider range
	if (diffVec.magnitude >= 1.45f)
		return;
	
	// Reached only when the player is closer than 1.45 units to the blast centre.
	if (helmetStatus == 0)
	{

		clearBuffers();
			
		// Input is frozen and gameplayMode switched so the launch is not overridden by steering.
		global.inputPause = true;
		gameplayMode = 1;

		// Only the derived radial direction is scaled and lifted (x and z by 35, y offset by 0.55
		// then by 25); an explicit direction keeps its own length.
		if (!hit)
		{
			finalExplodeVec.x *= 35;
			finalExplodeVec.y += 0.55f;
			finalExplodeVec.y *= 25;
			finalExplodeVec.z *= 35;
		}

		directAcceleration = finalExplodeVec;
			
		
		
			
		// The camera detaches at random: a radial blast stops following 50% of the time and stops
		// the camera 70% of the time, while a directed blast stops following only 20% of the time.
		if (!hit)
		{
			if (!playerIsDead)
			{
				if (Random.Range(0.0f,1.0f) <= 0.5f)
					global.mCamera.followActive = false;

				if (Random.Range(0.0f,1.0f) <= 0.7f)
					global.mCamera.camActive = false;
			}
		}
		else
		{
			if (Random.Range(0.0f,1.0f) <= 0.2f)
				global.mCamera.followActive = false;
		}


		// With crazyImmun true, crazy mode cancels this damage; respawn true sends it through the
		// respawn path.
		hurtPlayer(true, true, 1.0f, 1.0f, false);

	}
	else
	{
			
			
			
		// With a helmet there is no damage. A positive helmetJumpStrength scales a jump (strength
		// 1 gives z 8.5 and y 9). Otherwise the horizontal blast push applies with a fixed 5.5
		// upward buffer.
		balloonAllowed = true;
			
		if(helmetJumpStrength > 0)
		{
			finalDirectionBuffer.z = 8.5f * helmetJumpStrength;
			finalDirectionBuffer.y = 9.0f * helmetJumpStrength;
		}
		else
		{
			finalDirectionBuffer.y = 5.5f;
			finalExplodeVec.y = 0;
			directAcceleration = finalExplodeVec;
		}
			
		helmetImpact(3);
			
	}
}

/// <summary>
/// Splits a push into horizontal acceleration and vertical buffer after damping. Example: (12,14,0)
/// with beltStatus 0 and a helmet becomes (8, 9.33, 0), so directAcceleration is (8,0,0) and
/// finalDirectionBuffer.y is 9.33.
/// </summary>
void pushPlayer(Vector3 pushDir)
{
	// A positive beltStatus divides the push by beltStatus*1.5, for example by 3 at status 2.
	if (global.levelG.beltStatus > 0)
		pushDir /= global.levelG.beltStatus * 1.5f;

	// Crazy mode halves the push and takes precedence over the helmet's 1.5 divisor, so the two
	// never stack.
	if (global.crazyModus == true)
		pushDir /= 2;
	else if (helmetStatus > 0)
		pushDir /= 1.5f;

	directAcceleration = pushDir;
	directAcceleration.y = 0;	
	finalDirectionBuffer.y = pushDir.y;



}

/// <summary>
/// Dispatches on the collider's name; a name with no matching case only sets balloonAllowed. Most
/// cases push through pushPlayer and then either hurt the player (no helmet) or play the helmet
/// sound.
/// </summary>
public virtual void  attackPlayer (Collider @object){
	Vector3 attackVector = new Vector3();
	balloonAllowed = true;
	
	switch (@object.name)
	{
			
		case "pushAttack":
			// Example: scale.z 2 and no rigidbody give horizontal 8 and y 3. This case pushes but
			// never calls hurtPlayer.
			attackVector = @object.transform.forward * 4;
			attackVector.y = 1.5f;
			attackVector *= @object.transform.localScale.z;
			if (@object.rigidbody)
				attackVector *= @object.rigidbody.mass;

			pushPlayer(attackVector);


			sManager.playSound("hit");
				
		break;


		case "hAttack":

			// The attacker's scale encodes the push: scale.z sets forward strength and scale.y
			// sets the lift, both multiplied by rigidbody mass if one exists.
			attackVector = @object.transform.forward * @object.transform.localScale.z;
			attackVector.y = @object.transform.localScale.y;

			if (@object.rigidbody)
				attackVector *= @object.rigidbody.mass;
				
			pushPlayer(attackVector);
				
			if (helmetStatus == 0)
			{
				hurtPlayer(true, false, 1.5f, 1.5f, false);
				sManager.playSound("bigPain");
			}
			else
				sManager.playSound("hImpact");

			// Called whether or not a helmet is worn.
			helmetImpact(1);
		break;

		case "boxAttack":
				
			attackVector = @object.transform.forward * 18;
			attackVector.y = 6.0f;

			pushPlayer(attackVector);

			if (helmetStatus == 0)
			{
					hurtPlayer(true, false, 1.5f, 1.5f, false);
					sManager.playSound("bigPain");
			}
			else
			{
				sManager.playSound("hImpact");
			}
				
					
			helmetImpact(1);
		
		break;		
			
		case "runnerAttack":
			
							
			// The push points away from the runner. Normalising before y is overwritten means
			// height difference shortens the horizontal part: offset (3,4,0) becomes (7.2, 9.6,
			// 0), then y is set to 14, leaving 7.2 horizontal.
			attackVector = transform.position - @object.transform.position;
			attackVector = attackVector.normalized * 12;
			attackVector.y = 14.0f;

			pushPlayer(attackVector);

			if (helmetStatus == 0)
			{
				hurtPlayer(true, false, 1.5f, 1.5f, false);
				sManager.playSound("bigPain");
			}
			else
				sManager.playSound("hImpact");

			helmetImpact(2);
				
		break;

		case "stompAttack":
			// Only a grounded player is pushed or hurt. y is zeroed before normalising, so the
			// horizontal length equals scale.z (times mass). helmetImpact still runs when
			// airborne.
			if (chController.isGrounded == true)
			{
				attackVector = transform.position - @object.transform.position;
				attackVector.y = 0;
				attackVector = attackVector.normalized;
				attackVector *= @object.transform.localScale.z;
				attackVector.y = @object.transform.localScale.y;

				if (@object.rigidbody)
					attackVector *= @object.rigidbody.mass;
				

				pushPlayer(attackVector);

				if (helmetStatus == 0)
				{
						hurtPlayer(true, false, 1.5f, 1.5f, false);
						sManager.playSound("bigPain");
				}
				else
				{
					sManager.playSound("hImpact");
				}
			}
			
			helmetImpact(1);
		break;
			
		case "bulletAttack":
		
			attackVector = @object.transform.forward;
	
			// Needs a parent with a rigidbody. The parent's speed is read here, before the helmet
			// branch below overwrites that velocity to bounce the bullet back at 4.5.
			attackVector *= @object.transform.parent.gameObject.rigidbody.velocity.magnitude;
			attackVector.y = 2.5f;
			if (helmetStatus > 0)
				@object.transform.parent.gameObject.rigidbody.velocity = -@object.transform.forward * 4.5f;
			
			pushPlayer(attackVector);

		break;

		case "rbSA":
				
			// Reacts only when the parent body moves faster than 1 unit per second (squared speed
			// above 1).
			if (@object.transform.parent.gameObject.rigidbody.velocity.sqrMagnitude > 1.0f)
			{
				attackVector = @object.transform.parent.gameObject.rigidbody.velocity * 3.0f;
				attackVector.y = 2.5f;
	
				pushPlayer(attackVector);		
				
				
				if (helmetStatus == 0)
				{
						hurtPlayer(true, false, 1.5f, 1.5f, false);
						sManager.playSound("bigPain");
				}
				else
				{
					sManager.playSound("hImpact");
				}
				
				helmetImpact(3);
			}
		break;
	}
}




/// <summary>
/// Iterator method, so nothing runs until it is started with StartCoroutine. Only the impactKiller
/// case yields; every other case completes in the first step.
/// </summary>
public virtual System.Collections.IEnumerator  killPlayer (Collider @object) {
	resetPlayerScale();
		
	switch (@object.name)
	{
		// Without a helmet this is a directional knock plus damage without respawn; with one it is
		// a small hop.
		case "nS":
			
			if (helmetStatus == 0)
			{
				sManager.playSound("bigPain");
				directionHit(@object.transform, 2.0f, 5.5f);

				hurtPlayer(true, false, 0.65f, 1.5f, false);
			}
			else
			{
				sManager.playSound("hImpact");
				finalDirectionBuffer.y = 2.5f;
				helmetImpact(2);
			}
				
		break;

		case "Stone":
				
			playRotAnim(@object);
						
		break;

		// crazyImmun is false, so crazy mode does not save the player from a fall. The betaPost is
		// skipped when already dead to avoid repeats.
		case "holeKiller":
			if (!playerIsDead)
				global.levelG.betaPost("deathFall");
				
			sManager.playSound("fall");
			hurtPlayer(false, true, 0.25f, 1.5f, false);
		break;

		case "flatKiller":
				
			sManager.playSound("bigPain");
			hurtPlayer(false, true, 0.65f, 1.5f, false);
		break;
			
		case "waterKiller":
			// waterKilled stops repeated triggers while sinking; respawnPlayer clears it.
			if (!waterKilled)
			{
				waterKilled = true;
				AchievementManager.instance.addCount("goSwimming");
				if (!playerIsDead)
					global.levelG.betaPost("deathFall");
				
				clearBuffers();	
				global.mCamera.setZoomFactor(75);	
					
				
				hurtPlayer(false, true, 0.0f, 1.0f, false);
			}

		break;

		case "waterMover":
			sManager.playSound("bigPain");
		
			clearBuffers();	
				
			// Killability is forced on so this damage lands even inside the hurt window.
			playerKillAble = true;	
			hurtPlayer(false, true, 0.25f, 0.25f, false);
		break;
			
		case "trapKiller":
			playTrapAnim(@object);
			AchievementManager.instance.addCount("trapCollector");
			AchievementManager.instance.addCount("trapCollector2");
		break;

		case "laserKiller":
				
			playLaserTrapAnim(@object);
				
		break;

		case "crashKiller":
				
			playCrashAnim(@object, false);
				
		break;

		case "crashKillerP":
				
			playCrashAnim(@object, true	);
				
		break;

		case "rohrKiller":

			playRohrAnim(@object);
					
		break;

		// Without a helmet the game and camera freeze, the player is bound to the spike transform,
		// and respawn starts after a 2-second camera delay.
		case "spikeKiller":
			if (helmetStatus == 0)
			{
				sManager.playSound("pain");
				clearBuffers();	
				setPlayerTransform(@object.transform);
				global.inputPause = true;
				global.gamePause = true;	
				global.mCamera.camActive = false;
				global.mCamera.followActive = false;	
				hurtPlayer(true, true, 2.0f, 1.0f, false);		
				
			}
			else
			{
				sManager.playSound("hImpact");
				finalDirectionBuffer.y = 4.5f;
				helmetImpact(1);
			}				
				
		break;

		// Knocks the player 6 units horizontally away from the killer with an 8 upward buffer,
		// without damage.
		case "slideKiller":
			gameplayMode = 1;
			releasePlayerTransform();

			Vector3 pushDir = transform.position - @object.transform.position;
			pushDir.y = 0;
			directAcceleration = pushDir.normalized;
			directAcceleration *= 6.0f;
			finalDirectionBuffer.y = 8.0f;	
		break;

		case "sSpikeKiller":
			clearBuffers();	
			
			// A positive dot product means the spike is in front of the player, who is bounced
			// backward at -3.5 and has ignoreBackwardJump cleared; a spike behind bounces the
			// player forward.
			Vector3 dir = @object.transform.position - transform.position;
			float dirDot = Vector3.Dot(dir, transform.forward);
			if (dirDot > 0)
			{
				finalDirectionBuffer.z = -3.5f;	
				ignoreBackwardJump = false;
			}
			else			
				finalDirectionBuffer.z = 3.5f;	
			
			finalDirectionBuffer.y = 6.5f;	
				
			

			if (helmetStatus == 0)
			{
				sManager.playSound("pain");
				hurtPlayer(true, false, 1.0f, 1.0f, false);		
				
			}
			else
			{
				sManager.playSound("hImpact");
				helmetImpact(1);
			}				
				
		break;


		case "trimmKiller":
				
			playTrimmAnim(@object);
					
		break;

		case "trimmKillerSky":
				
			playTrimmAnim(@object);
					
		break;

		case "trimmKillerWater":
		
			playTrimmAnim(@object);
					
		break;

		case "mechTrimmKiller":
		
			playTrimmAnim(@object);
					
		break;

		case "hSpikeKiller":
			sManager.playSound("pain");
			hurtPlayer(true, true, 0.25f, 1.5f, false);
				
		break;

		// The final true passes gamePause, so respawnPlayer also pauses the game.
		case "stompKiller":
			if (!playerIsDead)
			{
				sManager.playSound("bigPain");
				
				clearBuffers();	
				setPlayerTransform(@object.transform);
	
				global.mCamera.followActive = false;		
				hurtPlayer(false, true, 2.0f, 1.5f, true);
			}
				
		break;

		case "rotKiller":
				
			playRotAnim(@object);
				
		break;

		case "impactKiller":
			//Item free..
			@object.gameObject.active = false;

			// The item is disabled immediately so it cannot trigger a second time during the yield
			// below.
			global.inputPause = true;
			gameplayMode = 1;

			clearBuffers();
				
			// A stored impactVector is used once and then zeroed. Without one, the reversed
			// forward is scaled: forward (0,-0.6,0.8) gives (0, 30, -16).
			if (impactVector.x == 0 
			&& impactVector.y == 0 
			&& impactVector.z == 0)
			{
				Vector3 impactVec = -@object.transform.forward;
				impactVec.x = impactVec.x * 20;
				impactVec.y = impactVec.y * 50;
				impactVec.z = impactVec.z * 20;
				directAcceleration = impactVec;
			}
			else
			{
				directAcceleration = impactVector;
				impactVector = Vector3.zero;	
			}
				
			sManager.playSound("bigPain");
			global.gHud.hideArrows();
			global.gHud.showHudHeader();
				
			// The launch gets 0.1 seconds before camera follow stops and the helmet is removed.
			yield return new WaitForSeconds (0.1f);
						
			global.mCamera.followActive = false;

			destroyHelmet();
				
			hurtPlayer(false, true, 1.0f, 1.0f, false);
				
		break;
				
		case "rotSawKiller":
				
			playRotAnim(@object);
				
		break;

		case "squeezeKiller":
			if (!playerIsDead)
			{
				if (helmetStatus == 0)
				{
					sManager.playSound("bigPain");
					
					clearBuffers();	
					setPlayerTransform(@object.transform);
	
					global.mCamera.followActive = false;		
					hurtPlayer(false, true, 2.0f, 1.5f, true);
					
				}
				else
				{
					sManager.playSound("hImpact");
					helmetImpact(3);
				}

			}
				
		break;

		case "rollKiller":
			if (!playerIsDead)
			{	
				destroyHelmet();
				
				sManager.playSound("bigPain");
				
				clearBuffers();	
				gameplayMode = -1;
				
				// Chooses the transform to ride: a child named rotator, else a parent named
				// rotator, else the killer itself. Each else binds to the nearest if, which
				// matches the indentation.
				Transform rotObj = @object.transform.Find("rotator");
				if (rotObj == null)
					if (@object.transform.parent)
						if (@object.transform.parent.gameObject.name == "rotator")
							rotObj = @object.transform.parent;
						else
							rotObj = @object.transform;
					else
						rotObj = @object.transform;
				
				setPlayerTransform(rotObj);
	
				global.mCamera.followActive = false;
				hideBlobShadow();
							
				hurtPlayer(false, true, 2.0f, 1.5f, true);
			}

		break;
		
		case "wallKiller":
			
			if (!playerIsDead)
			{
				helmetImpact(3);
				
				sManager.playSound("bigPain");					
				
				global.mCamera.followActive = false;
				hideBlobShadow();
							
				hurtPlayer(false, true, 2.0f, 1.5f, false);
			}
				
		break;

		case "rollKillerDest":
			if (!playerIsDead)
			{	
				if (helmetStatus == 0)
				{
					sManager.playSound("bigPain");
					
					clearBuffers();	
					gameplayMode = -1;
										
					// With no child named rotator, Find returns null and the player is left with
					// no parent.
					transform.parent = @object.transform.Find("rotator");
												
					global.mCamera.followActive = false;
					hideBlobShadow();
					
					hurtPlayer(false, true, 2.0f, 1.5f, true);
				}
				else
				{
					// With a helmet the roller is told to destroy itself and the player takes no
					// damage.
					@object.BroadcastMessage("destroyRollKiller");
				}
			}

		break;

		case "stKiller":
			gameplayMode = 1;
			releasePlayerTransform();

			sManager.playSound("bigPain");
			// pushDir was declared in the slideKiller section; all switch sections share one
			// scope, and it is assigned here before use.
			pushDir = @object.transform.forward;
			pushDir.y = 0;
			directAcceleration = pushDir.normalized;
			directAcceleration *= 8.0f;
			finalDirectionBuffer.y = 4.5f;	
				
		break;
	}
}

/// <summary>
/// A helmet takes the hit through helmetImpact(3); without one the damage does not respawn the
/// player.
/// </summary>
public virtual void  helmetHurt (){
	if (helmetStatus == 0)
	{
		sManager.playSound("bigPain");
		hurtPlayer(false,false, 1.0f,1.0f,false);
	}
	else		
	{	
		sManager.playSound("pain");
	
		helmetImpact(3);

	}
}

/// <summary>
/// Grants the same 2.5-second invulnerable window as non-respawn damage in hurtPlayer.
/// </summary>
public virtual void  setHurtStatus (){
	hurtTimer = 2.5f;
	playerKillAble = false;
}

/// <summary>
/// Central damage entry. It does nothing in crazy mode when crazyImmun is set, and nothing while
/// dead or not killable. With respawn it runs the death sequence; without it, the player loses
/// health and gets an invulnerable window.
/// </summary>
void  hurtPlayer ( bool  crazyImmun,   bool  respawn,   float  camDelay,   float  respawnDelay,   bool  gamePause){

	if (crazyImmun == true && global.crazyModus == true)
		return;


	if (!playerIsDead && playerKillAble == true)
	{
		if (respawn == true)
		{
			
			// Health is subtracted for a respawning hit only when hurtTimer holds -1.
			if (hurtTimer == -1)
				StartCoroutine(global.levelG.subtractHealth());
			
			// StartCoroutine runs subtractHealth up to its first yield before returning, so this
			// check sees whatever that coroutine changed by then.
			if (global.levelG.health > 0)
				StartCoroutine(respawnPlayer(camDelay, respawnDelay, gamePause));
			else
				endState();
		
		}
		else
		{
			global.showHitParticle(transform.position + new Vector3(0, 0.5f, 0));
			StartCoroutine(global.levelG.subtractHealth());
		
			hurtTimer = 2.5f;
			playerKillAble = false;
				
			// Non-respawn damage never calls endState; reaching zero health here only freezes
			// input.
			if (global.levelG.health <= 0)
				global.inputPause = true;
		}			
	}
}

public virtual System.Collections.IEnumerator  respawnPlayerTutorial (){
	global.gHud.hideArrows();

	global.mCamera.resetCamValues();
		
	// Position is captured before moving, so respawnCam travels from the death spot to respawnPos.
	Vector3 lookAtPos = this.transform.position;
		
	global.mCamera.camActive = false;
	clearBuffers();
		
		
	global.gamePause = true;
	global.inputPause = true;

	global.mCamera.respawnCam(lookAtPos, respawnPos, respawnRot);
	yield return new WaitForSeconds(0.8f);
	this.transform.position = respawnPos;
	this.transform.rotation = respawnRot;
		
	releasePlayerTransform();
	resetPlayerValues();
	setBlobPlanes();
	resetPlayerScale();
	resetComboGameplay();
	resetMainChildRotation();
		
			
	global.mCamera.camActive = true;
	global.mCamera.followActive = true;
	global.mCamera.respawnActive = false;
		
	global.gHud.hideArrows();
}

public virtual System.Collections.IEnumerator  respawnPlayerSimple (){
	global.gHud.hideArrows();
		
	global.mCamera.resetCamValues();
		
	Vector3 lookAtPos = this.transform.position;
		
	global.mCamera.camActive = false;
	clearBuffers();
		
	global.gamePause = true;
	global.inputPause = true;
		
	// Holds 1 second on the death spot, runs the camera transition for 1 second, then moves the
	// player.
	yield return new WaitForSeconds (1.0f);
		
	global.mCamera.respawnCam(lookAtPos, respawnPos, respawnRot);
	yield return new WaitForSeconds(1.0f);
		
	transform.position = respawnPos;
	transform.rotation = respawnRot;
		
	releasePlayerTransform();
	
	resetPlayerValues();
	setBlobPlanes();
	resetPlayerScale();
	resetComboGameplay();
	resetMainChildRotation();
			
	global.mCamera.camActive = true;
	global.mCamera.followActive = true;
	global.mCamera.respawnActive = false;
		
	allowTouches = false;
		
	global.gHud.hideArrows();
		
	// Touches are disabled before letsRoll starts.
	StartCoroutine(letsRoll());
}

/// <summary>
/// Final death when health runs out. It does the same cleanup as respawnPlayer but keeps the player
/// in place and leaves the camera inactive.
/// </summary>
public virtual void  endState (){
	playerIsDead = true;

	removeSpeedUp();
	removeHoney();
		
	global.inputPause = true;
	global.crazyModus = false;
		
	global.gHud.hideArrows();
	
	helmetImpact(999);
	
	global.mCamera.camActive = false;

	releasePlayerTransform();
	setBlobPlanes();
	resetPlayerScale();
	resetComboGameplay();
	resetMainChildRotation();	
	resetAnimationMeshes();
}

/// <summary>
/// Timeline: cleanup, camDelay, camera stop, 1 second, respawnCam, respawnDelay, then reposition
/// and reset. Example: the explosion's values (1, 1) take about 3 seconds.
/// </summary>
public virtual System.Collections.IEnumerator  respawnPlayer (float camDelay, float respawnDelay, bool gamePause)
 {
	global.omitGameMenu = true;
	
	// playerIsDead blocks further hurtPlayer calls for the whole sequence.
	playerIsDead = true;

	removeSpeedUp();
	removeHoney();
	
	global.inputPause = true;
	if (gamePause == true)
		global.gamePause = true;
	
	global.crazyModus = false;
	
	global.gHud.hideArrows();
	
	helmetImpact(999);
	
	global.mCamera.resetCamValues();
	
	yield return new WaitForSeconds(camDelay);
		
	Vector3 lookAtPos = transform.position;
		
	global.mCamera.camActive = false;
	
	yield return new WaitForSeconds(1.0f);
	
	global.resetClippingDistance();
	
	global.mCamera.respawnCam(lookAtPos, respawnPos, respawnRot);

	// Unused assets are unloaded on RAM-bound devices while the camera transition hides it.
	if (lodInfo.isRamBound())
		Resources.UnloadUnusedAssets();
	yield return new WaitForSeconds(respawnDelay);
		
	transform.position = respawnPos;
	transform.rotation = respawnRot;
			
	releasePlayerTransform();


	resetPlayerValues();
	clearBuffers();
	setBlobPlanes();
	resetPlayerScale();
	resetComboGameplay();
	resetMainChildRotation();	
	resetAnimationMeshes();
	
	global.mCamera.camActive = true;
	global.mCamera.followActive = true;
	global.mCamera.respawnActive = false;
		
	// The game is paused here whatever the gamePause argument was.
	global.gamePause = true;

	allowTouches = false;

	waterKilled = false;
	// Level objects are reset in this order: resetObjectsBefore, activateObjectsBeforeReset,
	// render objects, then resetObjects.
	global.levelG.resetObjectsBefore();
	global.levelG.activateObjectsBeforeReset();
	global.dDistClipper.resetRenderObjects();
	global.levelG.resetObjects();
	global.gHud.hideArrows();
	
	StartCoroutine(letsRoll());
	
	// In arena fights the player respawns inside a hurt window.
	if (global.arenaFight == true)
		setHurtStatus();
}

/// <summary>
/// Launches upward (10) and forward by baloonZSpeed, zeroes the z rotation, shows the balloon for
/// 0.5 seconds, then pops it via clearBalloon.
/// </summary>
System.Collections.IEnumerator  createBalloonInstant (){
	finalDirectionBuffer.y = 10.0f;
	finalDirectionBuffer.z = baloonZSpeed;
	
	resetMainChildRotation();
	
	Quaternion rotSwap = transform.rotation;
	Vector3 eulerAnglesSwap= rotSwap.eulerAngles;
	eulerAnglesSwap.z = 0;
	rotSwap.eulerAngles = eulerAnglesSwap;
	transform.rotation = rotSwap;
		
	balloonInteractive.active = true;
	playAnimation("balloonFast");
	sManager.playSound("doubleJump");
	
	balloonActive = false;
		
	yield return new WaitForSeconds (0.5f);
	
	clearBalloon();
}

void  clearBalloon (){
	// The particles spawn 0.75 units above the player's origin.
	Instantiate(balloonParticles, transform.position + new Vector3(0,0.75f,0), Quaternion.identity);
	balloonInteractive.active = false;
}

/// <summary>
/// Sets helmetStatus to 1 + 2 × the level's helmet status (level status 2 gives 5; 0 gives 1). Only
/// the branch without a helmet turns the helmet model on. Nothing is done at zero health.
/// </summary>
public virtual void createHelmetInstant(){
	if (global.levelG.health <= 0)
	{
		return;
	}

	if (helmetStatus == 0)
	{
		if (global.levelG.helmetStatus == 0)
			helmetStatus = 1;
		else
			helmetStatus = 1 + global.levelG.helmetStatus * 2;

		currentHelmet.active = true;
	}
	else
	{
		if (global.levelG.helmetStatus == 0)
			helmetStatus = 1;
		else
			helmetStatus = 1 + global.levelG.helmetStatus * 2;
	}
			
}

/// <summary>
/// Pauses for a 1.5-second helmet animation, then applies the same status formula as
/// createHelmetInstant and resumes.
/// </summary>
System.Collections.IEnumerator  createHelmet (){
	if (global.levelG.health <= 0)
		yield break;
		
	global.pauseOn();
	gameplayMode = -1;
					
	sManager.playSound("yeah");
		
	resetMainChildRotation();
	currentHelmetAnim.active = true;
	playAnimation("helm");
		
	yield return new WaitForSeconds (1.5f);
		
	currentHelmetAnim.active = false;
	if (global.levelG.helmetStatus == 0)
		helmetStatus = 1;
	else
		helmetStatus = 1 + global.levelG.helmetStatus * 2;
	
	currentHelmet.active = true;
			
	gameplayMode = 1;
	global.pauseOff();
}

public virtual void removeBalloon(){
	mainChildBalloonRot.transform.localRotation = Quaternion.identity;
	
	balloonInteractive.active = false;
			
	gameplayMode = 1;
}

/// <summary>
/// Adds 10 to the requested duration. resetPlayerValues must run first, or it would overwrite the
/// slowed speed, slope and friction set next.
/// </summary>
public virtual void createHoney(float fValue){
	fValue += 10;
		
	//Reset first
	resetPlayerValues();
	
	
	maxGroundSpeed = 2.85f;
	slopeSpeed = 0.1f;
	fFriction = 12.0f;
	
	honeyTimer = fValue;
	honeyInteractive.active = true;

	global.gHud.timeRenderer.show();
	global.gHud.showClock();
}

/// <summary>
/// Moves every collider in magnetMask within magnetRadius toward the player each frame. attraction
/// = r² − d² + 0.5, clamped at 0; with radius 3 and distance 2 it is 5.5, scaled by magnetStrength
/// and deltaTime.
/// </summary>
void  doItemMagnet (){		
	Collider[] hitColliders = Physics.OverlapSphere(
		transform.position, 
		magnetRadius, 
		magnetMask);
	
	
	float attraction = 0;
	foreach(Collider currentObject in hitColliders)
	{

		Vector3 diffVec = transform.position - currentObject.transform.position;

		attraction = magnetRadius * magnetRadius - diffVec.sqrMagnitude + 0.5f;
		if (attraction < 0)
			attraction = 0;

		// Transforms are moved directly, bypassing any physics on the items.
		currentObject.transform.position = 
			currentObject.transform.position + diffVec.normalized * attraction * Time.deltaTime * magnetStrength;
	}
		
}

/// <summary>
/// Each timer counts down while positive. The first call at or below zero (including exactly 0)
/// plays a sound, shows the button and sets -1, so the notice fires once until the timer is
/// restarted.
/// </summary>
void  updateCoolDowns (){
	if (gumSlapCoolDownTimer > 0)
	{
		gumSlapCoolDownTimer -= Time.deltaTime;
	}
	else if (gumSlapCoolDownTimer != -1)
	{
		sManager.playSound("bing");
		global.gHud.showGumSlapButton();
		gumSlapCoolDownTimer = -1;
	}
		
	if (powerSlamCoolDownTimer > 0)
	{
		powerSlamCoolDownTimer -= Time.deltaTime;
	}
	else if (powerSlamCoolDownTimer != -1)
	{
		sManager.playSound("bing");
		global.gHud.showPowerSlamButton();
		powerSlamCoolDownTimer = -1;
	}
		
	if (crazyPotionCoolDownTimer > 0)
	{
		crazyPotionCoolDownTimer -= Time.deltaTime;
			
	}
	else if (crazyPotionCoolDownTimer != -1)
	{
		sManager.playSound("bing");
		global.gHud.showCrazyPotionButton();
		crazyPotionCoolDownTimer = -1;
	}
}

public virtual void bulletTime() {
}

/// <summary>
/// Forward speed depends on where the player lands relative to the pad centre along lookDirection.
/// Landing 0.4 behind it (dot -1) adds 0.4 × 1.5 = 0.6; landing ahead subtracts. The frame-time
/// correction is added on top.
/// </summary>
public virtual System.Collections.IEnumerator trampolinJump (Collider @object){
	// After the short wait this is cast to int, so baloonZSpeed becomes 9.
	float baloonZSpeedOld = 9.5f; //that keeps the balloon speed....
		
	Vector3 trampPos = @object.transform.position;
	trampPos.y = 0;
	Vector3 playerPos = transform.position;
	playerPos.y = 0;
		
	Vector3 diffVec = playerPos - trampPos;
	Vector3 diffVecNorm = diffVec.normalized;
		
	float magMult = Vector3.Dot(diffVecNorm, lookDirection);
	float magMultStrength = 1.5f;

	float speedCorrection = getSpeedCorrection(0.0f, 1.25f);
		
	float zSpeed = trampolinSpeedZ + diffVec.magnitude * -magMult * magMultStrength + speedCorrection;
				
	finalDirectionBuffer.y = trampolinSpeedY;
	finalDirectionBuffer.z = zSpeed;	


	sManager.playSound("tramp");
	playAnimation("trampJump");

	resetMainChildRotation();

	playerState = pState.TRAMPJUMPED;
	// lockBackwardSpeed and the TRAMPJUMPED state are set together with the jump.
	lockBackwardSpeed = 1.4f;		
	rollStateTimer = 0;
		
	yield return new WaitForSeconds(0.01f);
	
	balloonAllowed = true;
	baloonZSpeed = (int)baloonZSpeedOld;
}

/// <summary>
/// Same formula as trampolinJump, with a larger frame-time correction (up to 1.5), 2.5 more lift
/// and a longer backward lock of 1.6.
/// </summary>
System.Collections.IEnumerator waterTrampolinJump (GameObject @object){
	float baloonZSpeedOld = 9.5f; //that keeps the balloon speed....
	
	Vector3 trampPos = @object.transform.position;
	trampPos.y = 0;
	Vector3 playerPos = transform.position;
	playerPos.y = 0;

	Vector3 diffVec = playerPos - trampPos;
	Vector3 diffVecNorm = diffVec.normalized;

	float magMult = Vector3.Dot(diffVecNorm, lookDirection);
	float magMultStrength = 1.5f;

	float speedCorrection = getSpeedCorrection(0.0f, 1.5f);

	float zSpeed = trampolinSpeedZ + diffVec.magnitude * -magMult * magMultStrength + speedCorrection;

	finalDirectionBuffer.y = trampolinSpeedY + 2.5f;
	finalDirectionBuffer.z = zSpeed;	


	sManager.playSound("tramp");
	playAnimation("trampJump");

	resetMainChildRotation();

	playerState = pState.TRAMPJUMPED;
	lockBackwardSpeed = 1.6f;		
	rollStateTimer = 0;

	yield return new WaitForSeconds(0.01f);

	balloonAllowed = true;
	baloonZSpeed = (int)baloonZSpeedOld;
}

/// <summary>
/// Landing position weighs 4 per unit of offset. Lift is 1.2 × trampolinSpeedY, with no frame-time
/// correction and no state or backward-lock change.
/// </summary>
public virtual System.Collections.IEnumerator megaTrampolinJump ( Collider @object){
	float baloonZSpeedOld = 9.5f; //that keeps the balloon speed....		

	Vector3 trampPos = @object.gameObject.transform.position;
	trampPos.y = 0;
	Vector3 playerPos = transform.position;
	playerPos.y = 0;

	Vector3 diffVec = playerPos - trampPos;
	Vector3 diffVecNorm = diffVec.normalized;

	float magMult = Vector3.Dot(diffVecNorm, lookDirection);
		
	float zSpeed = this.megaTrampolinSpeedZ + diffVec.magnitude * -magMult * 4;
				
		
	finalDirectionBuffer.y = trampolinSpeedY * 1.2f;
	finalDirectionBuffer.z = zSpeed;
		
	sManager.playSound("tramp");
	playAnimation("trampJump");

	rollStateTimer = 0;
		
	yield return new WaitForSeconds(0.01f);
			
	balloonAllowed = true;
	baloonZSpeed = (int)baloonZSpeedOld;

}

/// <summary>
/// Small bounce with fixed lift 7; forward speed is 3 adjusted by landing offset × 2, using the
/// same sign rule as the trampolines.
/// </summary>
public virtual void buzzJumpA(Collider @object){
	Vector3 trampPos = @object.gameObject.transform.position;
	trampPos.y = 0;
	Vector3 playerPos = transform.position;
	playerPos.y = 0;

	Vector3 diffVec = playerPos - trampPos;
	Vector3 diffVecNorm = diffVec.normalized;

	float magMult = Vector3.Dot(diffVecNorm, lookDirection);
	float zSpeed = 3 + diffVec.magnitude * -magMult * 2;

	finalDirectionBuffer.y = 7;
	finalDirectionBuffer.z = zSpeed;

	global.sController.playSound("buzzA");
	playAnimation("trampJump");

	balloonAllowed = true;
}

/// <summary>
/// Bigger bounce with fixed lift 10; forward speed is 10 adjusted by landing offset × 2.5.
/// </summary>
public virtual void buzzJumpB(Collider  @object){
	Vector3 trampPos = @object.gameObject.transform.position;
	trampPos.y = 0;
	Vector3 playerPos = transform.position;
	playerPos.y = 0;

	Vector3 diffVec = playerPos - trampPos;
	Vector3 diffVecNorm = diffVec.normalized;

	float magMult = Vector3.Dot(diffVecNorm, lookDirection);
	float zSpeed = 10 + diffVec.magnitude * -magMult * 2.5f;

	finalDirectionBuffer.y = 10;
	finalDirectionBuffer.z = zSpeed;

	global.sController.playSound("buzzB");
	playAnimation("trampJump");

	balloonAllowed = true;
}

/// <summary>
/// Passes the current frame time with bounds 0.025 and 0.05 seconds (40 and 20 fps) and the
/// caller's min and max to rangeMapper. The jump methods add the result to forward speed.
/// </summary>
public virtual float getSpeedCorrection(float min, float max) {
	float deltaTime = Time.deltaTime;
	return pririTo.hlpManager.valueMapper.rangeMapper(deltaTime, 0.025f, 0.05f, min, max);
}

/// <summary>
/// Outside the editor the forward strength is raised by 20%. Lift shrinks when the player is ahead
/// of the object: jumpStrengthY 8, offset 0.5 ahead, multiplier 1 gives 8 − 2 = 6.
/// </summary>
public virtual System.Collections.IEnumerator objectJump ( GameObject @object, float jumpStrengthY,   float jumpStrengthZ,   float correctionMultiplier){
	float baloonZSpeedOld = 9.5f; //that keeps the balloon speed....
	if (!lodInfo.isFillRateBound())
	{
		global.showImpactParticle(transform.position);
	}

	if (!cGlobals.isPlatformEditor())
	{
		jumpStrengthZ *= 1.2f;
	}

	Vector3 cratePos = @object.transform.position;
	cratePos.y = 0;
	Vector3 playerPos = transform.position;
	playerPos.y = 0;
		
	Vector3 diffVec = playerPos - cratePos;
	Vector3 diffVecNorm = diffVec.normalized;
		
	float magMult = Vector3.Dot(diffVecNorm, lookDirection);
		
	magMult *= correctionMultiplier;
		
	float ySpeed = jumpStrengthY + diffVec.magnitude * -magMult * 4;
		
	float speedCorrection = getSpeedCorrection(0.0f, 0.8f);

	finalDirectionBuffer.y = ySpeed;
	finalDirectionBuffer.z = jumpStrengthZ + speedCorrection;
		
	lockBackwardSpeed = 0.6f;
		
	yield return new WaitForSeconds(0.01f);

	baloonZSpeed = (int)baloonZSpeedOld;
}

/// <summary>
/// Only the first helmet pickup plays the animation; helmetAnimPlayed makes later ones instant.
/// Unknown actions are ignored.
/// </summary>
public virtual void triggeredAction (string action, float fValue){
	switch (action)
	{
		case "addHelmet":
			if (helmetStatus == 0 && !helmetAnimPlayed)
			{
				StartCoroutine(createHelmet());
				helmetAnimPlayed = true;
			}
			else
				createHelmetInstant();
				
		break;

		case "doHoney":
			createHoney(fValue);

		break;
	}
}





}
