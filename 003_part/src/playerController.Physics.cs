/*
 * Per-frame movement and effect logic for the player: drop-shadow placement, tilt and stick input,
 * speed-up and knock-back reactions, honey and hurt timers, slope and friction handling, jump and
 * landing squash, the power slam, gravity-surface probing and turning toward nearby enemies. Input
 * flows into playerInputDirection, updateForwardSpeed turns it into forward speed in
 * finalDirectionBuffer.z, applyGravity changes finalDirectionBuffer.y, and the airborne power-slam
 * branch combines both with directAcceleration into a CharacterController move. Most methods share
 * these buffers and the gameplayMode, speedUp and land flags, plus flags on the global object.
 * updateVars advances the timers each frame and ends crazy mode, action locks, the hurt blink and
 * gravity movement when they expire.
 */
using UnityEngine;
using System.Collections;

public partial class playerController : MonoBehaviour{
	
	/// <summary>
	/// Raycasts 100 units straight down against groundMask to place whichever plane
	/// currentBlobPlane holds. The plane is shown on a hit and hidden on a miss. Its size fades
	/// with height: at 1 unit above the floor fade = 1 - 1/2.5 = 0.6, so the scale is 0.69, and
	/// from 2.5 units up the scale is 0.
	/// </summary>
	private void setBlobPlanes (){
		if (currentBlobPlane) {
			RaycastHit hit = new RaycastHit();
			
			if (Physics.Raycast (transform.position, -Vector3.up, out hit, 100, groundMask)) {
				currentBlobPlane.renderer.enabled = true;
				
				// floorY is a field, so other code can read the last floor height found here.
				floorY = hit.point.y;
				
				float dist = (transform.position.y - floorY);
				float fade = Mathf.Clamp(1 - dist/2.5F, 0, 1);
				
				// Local x is zeroed before the world y is set and local z after it, so the plane
				// stays under the player in parent space while sitting at floor height.
				Vector3 lPos = currentBlobPlane.transform.localPosition;
				lPos.x = 0;
				currentBlobPlane.transform.localPosition = lPos;
				
				// Lifting the plane 0.03 plus blobPlaneAdd above the hit point keeps it from being
				// coplanar with the floor.
				float yPos = floorY + 0.03F + blobPlaneAdd;
				
				Vector3 pPos = currentBlobPlane.transform.position;
				pPos.y = yPos;
				currentBlobPlane.transform.position=pPos;
				
				lPos = currentBlobPlane.transform.localPosition;
				lPos.z = 0;
				currentBlobPlane.transform.localPosition = lPos;
				
				
				float valY = fade * 1.15F;
				Vector3 lScale = currentBlobPlane.transform.localScale;
				lScale.y = valY;
				currentBlobPlane.transform.localScale = lScale;
				
				
				float valX = fade * 1.15F;
				lScale = currentBlobPlane.transform.localScale;
				lScale.x = valX;
				currentBlobPlane.transform.localScale = lScale;
				
				// Pointing at position plus the hit normal aligns the plane's forward axis with
				// the surface normal, so it tilts on slopes.
				Vector3 pointAt = transform.position + hit.normal;
				currentBlobPlane.transform.LookAt(pointAt);
			}else{
				currentBlobPlane.renderer.enabled = false;
			}
		}
	}
	
	
	
	
	
	
	private void showBlobShadow(){
		blobShadow.renderer.enabled = true;
	}
	
	private void hideBlobShadow(){
		blobShadow.renderer.enabled = false;
	}
	
	
	/// <summary>
	/// Swapping currentBlobPlane makes setBlobPlanes position the aura instead of the shadow;
	/// hideCrazyAura swaps it back, and updateVars calls it when crazy mode expires.
	/// </summary>
	private void showCrazyAura(){
		currentBlobPlane = crazyAura;
		
		crazyAura.renderer.enabled = true;
		hideBlobShadow();
		
		global.gHud.showCrazy();
		
		crazyParticles.emit = true;
	}
	
	private void hideCrazyAura(){
		currentBlobPlane = blobShadow;
		
		crazyAura.renderer.enabled = false;
		showBlobShadow();
		
		global.gHud.hideCrazy();
		
		crazyParticles.emit = false;
	}
	

	
	
	
	/// <summary>
	/// Returns zero while input is paused and does not touch the averaging buffer, so that history
	/// freezes. The editor reads the keyboard axes. Other platforms take z from stickSlideGas and x
	/// from accelerometer tilt times 1.65, clamped: tilt 0.4 gives 0.66, and tilt 0.7 gives 1.155,
	/// which clamps to 1.
	/// </summary>
	public virtual Vector3 getPlayerInput_SlideStick (){
		if(global.inputPause == true)
			return new Vector3(0,0,0);
			
		if(Application.platform == RuntimePlatform.OSXEditor){
			playerInputDirection.x = Input.GetAxis("Horizontal");
			playerInputDirection.z = Input.GetAxis("Vertical");
		}else{
			
			
			playerInputDirection.z = gasTouchValue; //get input 
			
			// Zeroing the stickSlideGas field itself keeps a blocked roll direction at zero for
			// any later reader.
			if(!global.forwardRollAllowed && stickSlideGas > 0)
				stickSlideGas = 0;
				
			if(!global.backwardRollAllowed && stickSlideGas < 0)
				stickSlideGas = 0;
			
			playerInputDirection.z = stickSlideGas;
			playerInputDirection.z = Mathf.Clamp(playerInputDirection.z, -1, 1);
			
			playerInputDirection.x = Input.acceleration.x * 1.65F;
			playerInputDirection.x = Mathf.Clamp(playerInputDirection.x, -1, 1);
		}
		
		
		//----------------------------------
		//input interpolation
		
		dirInterpolate[frameCounter] = playerInputDirection; //assign value to interpolate array storage
		// The current frame is already stored in the ring buffer, so x is cleared and rebuilt as
		// the buffer's average. Only x is smoothed; z is passed through raw. With four slots
		// holding 1, 1, 0, 0 the result is 0.5.
		playerInputDirection.x = 0;
		frameCounter ++;
		
		// Wraps the write index so the buffer always holds the most recent Length samples.
		if(frameCounter >= dirInterpolate.Length){
			frameCounter = 0;
		}
		
		//get input values from array
		for (int i = 0; i < dirInterpolate.Length; i++) {
			playerInputDirection.x += dirInterpolate[i].x;
		}
		
		playerInputDirection.x /= dirInterpolate.Length; //get average from array
		//-------------------------------------------
		
		return playerInputDirection;
	}
	
	
	/// <summary>
	/// speedUpSet blocks re-entry until removeSpeedUp clears it. The player is pinned to the object
	/// and held in gameplayMode 12 for one second, then released into mode 1 with speedUp on. The
	/// camera is parented to the player and made inactive; removeSpeedUp undoes these camera
	/// changes.
	/// </summary>
	public virtual IEnumerator speedUpPlayer (Transform objectTransform){
		if(!speedUpSet){
			speedUpSet = true;
			setLookAtDirection(objectTransform.forward, 30);
			global.mCamera.setLoopingValues();
			setPlayerTransform(objectTransform);
			gameplayMode = 12;
			
			yield return new WaitForSeconds (1);
			
			clearBuffers();
			releasePlayerTransform();
			gameplayMode = 1;
			speedUp = true;
			smoothSpeedUp = 0;
			global.mCamera.camActive = false;
			global.mCamera.setParent(transform);
			global.sController.playSound("slap");
			yield return new WaitForSeconds (0.15F);
			sManager.playSound("bigPain");
		}
	}
	public virtual void setSpeedUp (float speedValue){
		
	}
	
	private void removeSpeedUp (){
		speedUp = false;
			
		global.mCamera.resetCamValues();
		global.mCamera.clearParent();
		global.mCamera.camActive = true;
		
		speedUpSet = false;
	}
	
	
	
	
	
	/// <summary>
	/// Sets the vertical buffer directly to 12, replacing any current vertical speed; jumpOfHigh
	/// uses 12.25.
	/// </summary>
	private void jumpOf (){
		finalDirectionBuffer.y = 12;
		sManager.playSound ("trampYeah");
	}
	
	private void jumpOfHigh (){
		finalDirectionBuffer.y = 12.25F;
		sManager.playSound ("trampYeah");
	}
	
	
	
	
	/// <summary>
	/// Turns speedUp on and sets a 1.6-second duration value.
	/// </summary>
	private void shortSpeedUp (){
		speedUp = true;
		shortSpeedUpDuration = 1.6F;
	}

	
	
	/// <summary>
	/// Knocks the player backward at their current speed, but at least 3 units per second. Speed 5
	/// gives -5, while speed 1 gives -1, which is raised to -3. Input is paused for 0.25 seconds.
	/// </summary>
	public virtual IEnumerator hitBack (){
		clearBuffers();
		finalDirectionBuffer.z = -chController.velocity.magnitude;
		if(finalDirectionBuffer.z > -3.0F)
			finalDirectionBuffer.z = -3.0F;
		
		sManager.playSound ("pain");
			
		ignoreBackwardJump = false;
		
		global.inputPause = true;
		
		yield return new WaitForSeconds (0.25F);
		
		global.inputPause = false;
	}
	/// <summary>
	/// A fixed small backward hop that keeps current lateral forces, unlike hitBack, which clears
	/// the buffers.
	/// </summary>
	public virtual void lowHitBack (){
		finalDirectionBuffer.z = -2.0F;
		finalDirectionBuffer.y = 4.5F;
		ignoreBackwardJump = false;
	}
	/// <summary>
	/// Pushes the player horizontally away from trans, scaling both x and z by zStrength. The push
	/// goes into directAcceleration, which the friction methods then decay, and yStrength replaces
	/// the vertical speed.
	/// </summary>
	public virtual void directionHit (Transform trans, float zStrength, float yStrength){
		Vector3 hit = (transform.position - trans.position).normalized;
		
		clearBuffers();
		
		hit.x = hit.x * zStrength;
		hit.y = 0;
		hit.z = hit.z * zStrength;
		
		directAcceleration = hit;
		finalDirectionBuffer.y = yStrength;
	}
	
	/// <summary>
	/// A honeyTimer of 0 means no honey is active. The HUD shows the rounded remaining seconds: 2.4
	/// shows 2. A timer that overshot below zero, such as -0.1, shows 0 and triggers removeHoney.
	/// </summary>
	private void updateHoneyTimer (){
		if(honeyTimer != 0){
			honeyTimer -= Time.deltaTime;
			
			int val = (int)Mathf.Round(honeyTimer);
			
			if(val < 0)
				val = 0;
			
			global.gHud.timeRenderer.updateNumber(val.ToString());
			
			if(honeyTimer <= 0)
				removeHoney();
		}
	}
	
	
	//honey functions
	//---------------------------------
	public virtual void removeHoney (){
		// The nonzero check also accepts a negative timer left by updateHoneyTimer. Setting the
		// timer to 0 afterward makes repeated calls do nothing.
		if(honeyTimer != 0){
		
		
			resetPlayerValues();
			honeyInteractive.active = false;
			
			honeyTimer = 0;
			
			global.gHud.timeRenderer.hide();
			global.gHud.hideClock();
			
			releasePlayerTransform();
			resetPlayerRotation();
			gameplayMode = 1;
			
			balloonAllowed = true;
		}
	}
	//-------------------------------------
	
	
	
	
	
	
	
	//statut effects
	//------------------------------
	public virtual void resetHurtStatus (){
		// hurtTimer -1 marks the player as not hurt; updateVars only calls updateHurtStatus while
		// the timer is above -1.
		mainChildRenderer.sharedMaterial.color = new Color(1, 1, 1, 1);
		hurtTimer = -1;
		playerKillAble = true;
	}
	
	/// <summary>
	/// Blinks between red and white every 0.25 seconds while the timer counts down from 2.25; above
	/// 2.25 the color is left as it is. For example, a timer of 1.1 falls in the below-1.25 band
	/// and shows red. Because sharedMaterial is changed, every renderer using that material changes
	/// color too.
	/// </summary>
	private void updateHurtStatus() {
		if(hurtTimer > 0){
			hurtTimer -= Time.deltaTime;
			
			if(hurtTimer < 0.25F)
				mainChildRenderer.sharedMaterial.color = new Color(0.8F, 0.2F, 0.2F, 1);
			else if(hurtTimer < 0.5F)
				mainChildRenderer.sharedMaterial.color = new Color(1, 1, 1, 1);
			else if(hurtTimer < 0.75F)
				mainChildRenderer.sharedMaterial.color = new Color(0.8F, 0.2F, 0.2F, 1);
			else if(hurtTimer < 1)
				mainChildRenderer.sharedMaterial.color = new Color(1, 1, 1, 1);
			else if(hurtTimer < 1.25F)
				mainChildRenderer.sharedMaterial.color = new Color(0.8F, 0.2F, 0.2F, 1);
			else if(hurtTimer < 1.5F)
				mainChildRenderer.sharedMaterial.color = new Color(1, 1, 1, 1);
			else if(hurtTimer < 1.75F)
				mainChildRenderer.sharedMaterial.color = new Color(0.8F, 0.2F, 0.2F, 1);
			else if(hurtTimer < 2)
				mainChildRenderer.sharedMaterial.color = new Color(1, 1, 1, 1);
			else if(hurtTimer < 2.25F)
				mainChildRenderer.sharedMaterial.color = new Color(0.8F, 0.2F, 0.2F, 1);
		}else{
			// Runs on the first frame the timer is at or below zero: it restores white and makes
			// the player killable again.
			hurtTimer = -1;
			mainChildRenderer.sharedMaterial.color = new Color(1, 1, 1, 1);
			playerKillAble = true;
		}
	}
	//----------------------
	
	public virtual void updateSlopeAcceleration() {
		// A surface normal with y below 0.98 (tilted about 11.5° or more) counts as a slope. The
		// force is the dot product of the horizontal normal with lookDirection, so it is positive
		// when facing downhill. A normal of (0.2, 0.98, 0), a look direction of (1, 0, 0) and
		// slopeSpeed 10 give a force of 2. Forces within ±0.1 are ignored, and flat ground falls
		// back to ground friction.
		if(colliderInfo!=null) {
				
				if(colliderInfo.normal.y < 0.98F) {
		
					float slopeForce = Vector3.Dot(new Vector3(colliderInfo.normal.x, 0, colliderInfo.normal.z), lookDirection) * slopeSpeed;
					
					if(slopeForce > 0.1F || slopeForce < -0.1F){
						if(!speedUp)
							finalDirectionBuffer.z += slopeForce * Time.deltaTime;
					}
					
					//friction slopes
					if(!speedUp)
						finalDirectionBuffer.z -= fFriction * finalDirectionBuffer.z * Time.deltaTime;
					
					lastSlopeForce = slopeForce;
				}else if(!speedUp){
					applyGroundFriction();
				}
		}
	}
	
	
	//extras
	//----------------------
	
	//blob dirt functions
	public virtual void activateBlobDirt (){
		// Drops the dirt decal 0.1 below the player with a random alpha from 0.5 to 1 and a random
		// whole-degree yaw from 0 to 359. The scale is reset to 1 so updateBlobDirt's growth
		// starts over.
		doJumpDirt = true;
		
		blobDirt.active = true;
		blobDirt.transform.position = transform.position;
		Vector3 dPos = blobDirt.transform.position;
		dPos.y -= 0.1F;
		blobDirt.transform.position = dPos;
		Color dColor = blobDirt.renderer.material.color;
		dColor.a = Random.Range(0.5F, 1F);
		blobDirt.renderer.material.color = dColor;
		blobDirt.transform.localScale = new Vector3(1,1,1);
		
		int dir = Random.Range(0, 360);
		Quaternion rot = blobDirt.transform.rotation;
		Vector3 euler = rot.eulerAngles;
		euler.y = dir;
		rot.eulerAngles = euler;
		blobDirt.transform.rotation = rot;
	}
	
	/// <summary>
	/// Grows x and z by 16 per second and fades alpha by 1 per second. Starting from scale 1, x
	/// passes 3 after about 0.125 seconds, so the decal is disabled after losing only about 0.125
	/// alpha.
	/// </summary>
	public virtual void updateBlobDirt (){
		if(doJumpDirt == true){
			Vector3 dScale = blobDirt.transform.localScale;
			dScale.x += 16 * Time.deltaTime;
			dScale.z += 16 * Time.deltaTime;
			blobDirt.transform.localScale = dScale;
			
			Color dColor = blobDirt.renderer.material.color;
			dColor.a -= 1 * Time.deltaTime;
			blobDirt.renderer.material.color = dColor;
			
			if(blobDirt.transform.localScale.x > 3){
				blobDirt.active = false;
				doJumpDirt = false;
			}
			
		}
	}
	//--------------------

	
	public virtual void playerLand() {
		// Consumes the land flag that playerJump sets. It is skipped during an input pause or
		// speed-up, so landing effects wait until those end. It also clears lateral pushes and
		// starts the squash in updatePlayerScale.
		if(land == true && !global.inputPause && !speedUp){
			directAcceleration = Vector3.zero;
			scaleYNow = -1;
			
			land = false;
			
			landTimer = 0;
			balloonAllowed = false;
			
			lockBackwardSpeed = 0;
			rollStateTimer = 0;
			
			activateBlobDirt();
			
			
			baloonZSpeed = 4;
		}
	}
	//--------------------------------
	
	
	
	//acions
	//jump----------------------------
	public virtual void playerJump() {
		// Consumes the jump flag. Forward speed is replaced by 2 in the editor or when stick z is
		// below 0.10, and by 0 otherwise. It then sets land so playerLand reacts on the next
		// landing.
		if(jump == true && !global.inputPause){
			
			ignoreBackwardJump = true;
			
			float fwSpeed = 0.0F;
			if(Application.platform == RuntimePlatform.OSXEditor){
				fwSpeed= 2;
			}else{
				if(playerInputDirection.z < 0.10F)
					fwSpeed= 2;
			}
			finalDirectionBuffer.z = fwSpeed;
			
			
			finalDirectionBuffer.y = jumpSpeed;
			
			
			playAnimation("jump");
			sManager.playSound("jump");
			
			resetPlayerRotation();
			resetMainChildRotation();
			
			land = true;
			
			jump = false;
		}
	}
	//--------------------------------------------
	
	
	public virtual void updatePlayerScale() {
		// A three-state squash: -1 shrinks y at 20 per second to 0.2, 1 regrows it at 8 per second
		// to 1, and 0 is idle. From scale 1 that takes about 0.04 seconds down and 0.1 seconds up.
		if(scaleYNow != 0){
			if(scaleYNow == -1){
				Vector3 cScale = mainChild.transform.localScale;
				cScale.y -= 20 * Time.deltaTime;
				mainChild.transform.localScale = cScale;
				
				if(mainChild.transform.localScale.y < 0.2F){
					cScale = mainChild.transform.localScale;
					cScale.y = 0.2F;
					mainChild.transform.localScale = cScale;
					scaleYNow = 1;
				}
			}
			
			if(scaleYNow == 1){
				Vector3 cScale = mainChild.transform.localScale;
				cScale.y += 8 * Time.deltaTime;
				mainChild.transform.localScale = cScale;
				
				if(mainChild.transform.localScale.y > 1){
					cScale = mainChild.transform.localScale;
					cScale.y = 1;
					mainChild.transform.localScale = cScale;
					scaleYNow = 0;
				}
			}
		}
	}
	
	
	//powerSlamAttack
	private void powerSlamAttack() {
		// On the ground, this enables the slam hitbox, locks actions for 0.125 seconds, bounces up
		// at 5.5 and pushes every rigidbody within 4.5 units outward. In the air, it steers at the
		// normal rotation speed divided by 1.25, doubles gravity and builds its own move.
		if(chController.isGrounded == true){
			playerKillAble = true;
			
			powerSlam.active = true;
			gameplayMode = 1;
			
			resetAnim();
			setComboGameplay();
			
			actionLocked = true;
			
			actionLockedTimer = 0;
			actionLockedDuration = 0.125F;
			
			finalDirectionBuffer.y = 5.5F;
			
			
			Instantiate(powerSlamImpactType, transform.position, Quaternion.identity);
			
			Collider[] colliderArr = Physics.OverlapSphere (transform.position, 4.5F);
			
			foreach (Collider uaa in colliderArr){
				// Skips null entries in the overlap results.
				if(!uaa)
					continue;
				if(uaa.rigidbody){
					uaa.rigidbody.AddExplosionForce(4500, transform.position, 4.5F, 1);
				}
			}
			
		}
		else{
			if(!speedUp)
				applyAirFriction();
			
			float rotSpeed = playerDirection.x * playerRotSpeed/1.25F;
			
			if(global.rotateAllowed == true)
				transform.Rotate(0, rotSpeed * Time.deltaTime, 0);
			
			applyGravity(2);
			updateForwardSpeed();
			
			// The velocity is lookDirection scaled by forward speed, with the vertical buffer
			// added on top.
			lookDirection = transform.forward;
			
			finalDirection.x = lookDirection.x;
			finalDirection.z = lookDirection.z;
			finalDirection.y = lookDirection.y;
			
			
			float forwardDir = finalDirectionBuffer.z;
			
			finalDirection.x *= forwardDir;
			finalDirection.z *= forwardDir;
			finalDirection.y *= forwardDir;
			
			finalDirection.y += finalDirectionBuffer.y;
			
			// When a push opposes the current horizontal motion and no honey is active, forward
			// motion erodes the push each frame. With forwardDir 7, lookDirection times 2 is
			// added.
			if(directAcceleration.sqrMagnitude > 0.005F && honeyTimer == 0){
				Vector3 hVec = directAcceleration;
				hVec.y = 0;
				Vector3 fVec = finalDirection;
				fVec.y = 0;
				
				if(Vector3.Dot(fVec, hVec) < 0)
					directAcceleration += lookDirection * forwardDir/3.5F;
			}
			
			finalDirection += directAcceleration;
			
			finalDirection += hlpDirection;
			
			// finalDirection is in units per second, hence the deltaTime scaling.
			if(global.rollAllowed == true)
				chController.Move(finalDirection * Time.deltaTime);
		}
	}
	//------------------------------
	
	
	
	//------------------------------
	//movement functions
	//------------------
	public virtual void applyGravity (float mult){
		// mult scales gravity; the airborne power slam passes 2.
		finalDirectionBuffer.y += -playerGravity * Time.deltaTime * mult;
	}
	
	/// <summary>
	/// Both frictions are proportional decays. At dt 0.02, air friction keeps 98% of
	/// directAcceleration, and ground friction's factor of 4 keeps 92%.
	/// </summary>
	public virtual void applyAirFriction() {
		finalDirectionBuffer.z -= fFrictionAir * finalDirectionBuffer.z * Time.deltaTime;
		directAcceleration -= directAcceleration * Time.deltaTime;
	}
	
	public virtual void applyGroundFriction() {
		finalDirectionBuffer.z -= fFriction * finalDirectionBuffer.z * Time.deltaTime; 
		directAcceleration -= (directAcceleration * 4) * Time.deltaTime;
	}
	
	public virtual void updateForwardSpeed() {		
		pririTo.Singleton<VariablesConsole>.instance.AddVariable("updateForwardSpeed runs: ", Time.time);
		
		// Scaling by 60 turns the -1 to 1 stick range into an acceleration input.
		playerDirection = playerInputDirection * 60;
		
		// While lockBackwardSpeed counts down, the input is forced fully forward.
		if(lockBackwardSpeed > 0){
			playerDirection.z = 1;
			
			lockBackwardSpeed -= Time.deltaTime;
		}
		
		// Unity's Mathf.Sign returns 1 for zero, so a standing player pushing forward takes the
		// accelerate branch. Acceleration only applies below the ground or air cap, and the clamp
		// does not reduce speeds that were already above it.
		if(Mathf.Sign(finalDirectionBuffer.z) == Mathf.Sign(playerDirection.z)) {
		
			if(chController.isGrounded == true) {
				
				if(Mathf.Abs(finalDirectionBuffer.z) < maxGroundSpeed) {
					finalDirectionBuffer.z += playerDirection.z * forwardSpeed * Time.deltaTime;
					
					finalDirectionBuffer.z = Mathf.Clamp(finalDirectionBuffer.z, -maxSpeedBack, maxGroundSpeed);
					
					pririTo.Singleton<VariablesConsole>.instance.AddVariable("finalDirectionBuffer.z: ", finalDirectionBuffer.z);
				}
			}else{
				if(Mathf.Abs(finalDirectionBuffer.z) < maxAirSpeed) {
					finalDirectionBuffer.z += playerDirection.z * forwardSpeed * Time.deltaTime;
					
					finalDirectionBuffer.z = Mathf.Clamp(finalDirectionBuffer.z, -maxSpeedBack, maxAirSpeed);
					pririTo.Singleton<VariablesConsole>.instance.AddVariable("finalDirectionBuffer.z: ", finalDirectionBuffer.z);
				}
			}
		}else{
			// Input against the current motion is added without forwardSpeed, at 60 × input per
			// second.
			finalDirectionBuffer.z += playerDirection.z * Time.deltaTime;
		}
		
	}
	//----------------------------------------
	
	
	
	//ownFunctions for game
	//-----------------------------------------------------------------
	public virtual void castGravityRays (){
		bool drawRay = true;
		int layerMaskRay = 1 << 9;
		
		RaycastHit fallRay = new RaycastHit();
		Vector3 fallRayDir = - transform.up; 
		
		RaycastHit gravRay = new RaycastHit();
		Vector3 gravRayDir = Vector3.zero;
		
		Vector3 gravityRotationDir = Vector3.zero;
		
		if (Physics.Raycast (transform.position, fallRayDir, out fallRay, 5, layerMaskRay)) {
			int colliderId = 0;
			
			if(fallRay.collider.gameObject.name == "gravColl_1")
				colliderId = 1;
			
			
			if(fallRay.collider.gameObject.name == "gravColl_2")
				colliderId = 2;
			
			
			if(colliderId == 1)
				gravRayDir = - transform.up + transform.forward * 1;
			
			if(colliderId == 2)
				gravRayDir = - transform.up + transform.forward * 3;
			
			if (Physics.Raycast (transform.position, gravRayDir, out gravRay, 5, layerMaskRay)) {
				
				MeshCollider col = gravRay.collider as MeshCollider;
	            Mesh mesh = col.sharedMesh;
	            Vector3[] verts = mesh.vertices;
	            int[] tris = mesh.triangles;
	
	            Vector3 p0 = verts[tris[gravRay.triangleIndex*3 + 0]];
	            Vector3 p1 = verts[tris[gravRay.triangleIndex*3 + 1]];
	            Vector3 p2 = verts[tris[gravRay.triangleIndex*3 + 2]];
	
	            Transform objectTransform = gravRay.collider.transform;
	            p0 = objectTransform.TransformPoint(p0);
	            p1 = objectTransform.TransformPoint(p1);
	            p2 = objectTransform.TransformPoint(p2);
	            
	            
	            // Takes the first triangle edge not longer than 1.5 units, trying p0-p1, then
	            // p0-p2, then p1-p2. The edge is flipped if needed so it points along the player's
	            // forward direction.
	            gravityRotationDir = p0 - p1;
	            
	            if(gravityRotationDir.magnitude > 1.5F)
	            	gravityRotationDir = p0 - p2;
	        
				if(gravityRotationDir.magnitude > 1.5F)
					gravityRotationDir = p1 - p2;
					
				gravityRotationDir = gravityRotationDir.normalized;
				
				if(Vector3.Dot(gravityRotationDir, transform.forward) < 0){
					gravityRotationDir *= -1;
				}
	            
	            
				setGravityValues(fallRay.normal, gravRay.normal, 0, fallRay.point, gravityRotationDir, colliderId);
				
				lastRotNorm = gravRay.normal;
				
			}else{
				setGravityValues(fallRay.normal, lastRotNorm, 0, fallRay.point, gravityRotationDir, colliderId);
			}
			
			// allowExit makes the exit branch below run only once after leaving a gravity surface.
			allowExit = true;
		} else {
			if(allowExit == drawRay){
				bool inRayCast = true;
				
				if(inRayCast == true){
					clearGravityMovement();
					exitGravityMovement = false;
					deactivateGravityMovement();
					allowExit = false;
				}
			}
		}
	}
	//------------------------------------
	
	
	//enemy auto rotate
	private void enemyAutoRotate (){
		// Skipped in slide mode. While action and normalHit are both true, it is throttled to 0.1
		// seconds after enemyAutoRotateTime is set. It picks the enemy within 0.75 units most
		// aligned with lookDirection; the -2 start value is below any dot product, so cType is
		// always set.
		bool drawRay = true;
		
		if(inSlideMoveMode) return;
		
		if(action == drawRay && normalHit == drawRay){
			if(enemyAutoRotateTime != 0){
				if(enemyAutoRotateTime + 0.1F > Time.time){
					return;
				}else{
					enemyAutoRotateTime = 0;
				}
			}
			
			
			Collider[] colliderArr = Physics.OverlapSphere (transform.position, 0.75F, enemyMask);
			
			if(colliderArr.Length != 0) {
				
				Vector3 bestDir = new Vector3();
				float angle = -2.0F;
				
				
				Collider cType = null;
				
				for (int uaa = 0; uaa < colliderArr.Length; uaa ++){
					Vector3 cDir = (colliderArr[uaa].transform.position - transform.position).normalized;
					
					float cAngle = Vector3.Dot(cDir, lookDirection);
					
					if(cAngle > angle){
						angle = cAngle;
						bestDir = cDir;
						
						cType = colliderArr[uaa];
					}
				}
				
				float agapY = transform.position.y - cType.transform.position.y;
				
				// It only turns when the best enemy is not already roughly ahead (dot below 0.75)
				// and is near the same height. The turn duration is 0.65 × (1 - dot): dot 0 gives
				// 0.65 seconds, and dot -1 gives 1.3 seconds.
				if(angle < 0.75F && Mathf.Abs(agapY) < 0.45F){
					enemyAutoRotateDuration = 0.65F * (1 - angle);
					
					
					
					bestDir.y = 0;
					setLookAtDirection(bestDir, 3);
				}
				
				
			}else{
				enemyAutoRotateDuration = 0;
				return;
			}
		}
		
		
		// Outside an action, the turn stops once no enemy is within 0.65 units. Otherwise
		// autoLookAt runs each frame until the duration runs out.
		if(enemyAutoRotateDuration > 0){
			if(!action){
				Collider[] colliderArr = Physics.OverlapSphere (transform.position, 0.65F, enemyMask);
				if(colliderArr.Length == 0){
					enemyAutoRotateDuration = 0;
					return;
				}
			}
			
			autoLookAt();
			
			enemyAutoRotateDuration -= Time.deltaTime;
		}
		
	}
	
	
	//update Vars
	private void updateVars (){
		bool drawRay = true;
		
		// Advances all timed states once per frame; castGravityRays runs last and only while
		// gravity movement is on.
		updateHoneyTimer ();
		
		if(global.crazyModus == drawRay){
			if(crazyModusTimer >= crazyModusDuration){
				crazyModusTimer = 0;
				global.crazyModus = false;
				
				hideCrazyAura();
			}else{
				crazyModusTimer += Time.deltaTime;
			}
		}
		
		
		//action Locked
		if(actionLocked == drawRay){
			// The timer is advanced after these checks, so hitboxes go off on the first frame that
			// sees more than 0.085 seconds accumulated. With the power slam's 0.125-second lock,
			// the combo resets a few frames later.
			if(actionLockedTimer > 0.085F){
				if(punchAttack.active)
					punchAttack.active = false; 
				if(powerAttack.active)
					powerAttack.active = false;
				if(sweepAttackR.active)
					sweepAttackR.active = false;
				if(sweepAttackL.active)
					sweepAttackL.active = false;
				if(upperCutAttack.active)
					upperCutAttack.active = false;
				
				if(powerSlam.active)
					powerSlam.active = false;
			}
		
			if(actionLockedTimer >= actionLockedDuration){
				actionLocked = false;
				
				resetComboGameplay();
			}
			
			actionLockedTimer += Time.deltaTime;  
		}
		
		//ability
		//----------------
		if(blockAbility == drawRay){
			if(blockTimer > 0){
				blockTimer -= Time.deltaTime;
				
				if(blockTimer <= 0)
					blockTimer = 0;
			}
		}
		//-------------------------
		
		
		
		//sticky
		//---------------
		if(stickyMoveLocked == drawRay){
			stickyMoveTimer += Time.deltaTime;
			
			if(stickyMoveTimer > 0.100F)
				stickyMoveLocked = false;
		}
		//----------------------
		
		//hurt
		//----------------
		if(hurtTimer > -1){
			updateHurtStatus();
		}
		//------------------
		
		if(doGravityMovement == drawRay)
			castGravityRays();
	}
}
