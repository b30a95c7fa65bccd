/*
 * Turns each frame's screen touches into player control state: a virtual stick, jump, punch and
 * grab flags, and HUD button presses. In the macOS editor the left mouse button is read as well.
 * The two touch readers split the screen at half its width into a move side and an action side,
 * mirrored when invCtrl is nonzero. They write shared fields such as action, normalHit,
 * deltaPosAdd, stickVector and stickSlideGas, and clear most of them once no finger remains.
 * comboAction reads those fields to choose a grab, combo, sweep, uppercut or plain punch, and each
 * attack method first calls throwObject so that a held object is thrown instead. The remaining
 * methods release held objects, let other components set movement vectors, react to controller
 * hits by tag and switch far objects to low-poly one at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class playerController : MonoBehaviour {
    /// <summary>
    /// Touch reader for the layout with a punch triangle (pB1..pB3, or a jump triangle pJ1..pJ3
    /// when inverted) on the action side and a vertical-only stick on the move side. Boosters fire
    /// as soon as a finger touches them, while the menu and achievement buttons only arm on touch
    /// and fire when every finger is lifted.
    /// </summary>
    public virtual void getScreenTouches_SlideBox()
	{
		bool touch = true;
		playerController tmp = this;
		
		// action and normalHit are cleared every call, so they are true only in frames where a
		// touch sets them again; comboAction reads them afterwards.
		this.action = false;
		normalHit = false;
		
		
		
		
		bool touched = default(bool);
		
		
		
		Vector2 finalDelta = new Vector2();
		
		
		Vector2 finalPosition = new Vector2();
		
		
		Vector2 finalNormPosition = new Vector2();
		
		
		
		
		// In the macOS editor a held left mouse button sets the punch flags, and the delta is
		// measured against lastTouchPos, which is set to the mouse position at the end of this
		// method.
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			if (Input.GetMouseButton(0))
			{
				touched = true;
				finalPosition.x = Input.mousePosition.x;
				finalPosition.y = Input.mousePosition.y;
				finalNormPosition.x = finalPosition.x / Screen.width;
				finalNormPosition.y = finalPosition.y / Screen.height;
				this.action = true;
				normalHit = true;
			}
			
			
			finalDelta = (Vector2)(Input.mousePosition - (Vector3)lastTouchPos);
		}
		
		
		
		// These flags must start false each frame so that they describe only the touches seen in
		// this call.
		moveTouched = false;
		jumpTouched = false;
		boxTouched = false;
		
		
		
		Touch moveTouch = new Touch();
		
		
		Touch boxJumpTouch = new Touch();
		
		
		
		// Only the first move-side touch in a frame drives the stick; later move-side touches in
		// the same frame skip the stick math.
		bool lastMoveTouch = false;
		
		float size = default(float);
		
		
		// Touches are handled in order, so moveTouch and boxJumpTouch end up holding the last
		// touch found on each side.
		for (int i = 0; i < ((Input.touches)).Length; i++)
		{
			finalPosition = Input.touches[i].position;
			finalDelta = Input.touches[i].deltaPosition;
			
			
			// A cooldown of -1 means ready; setting it to 60 stops the booster firing again here
			// until the timer is back at -1.
			if (global.crazyPotionBoosterActivated && crazyPotionArea.Contains(finalPosition) && crazyPotionCoolDownTimer == -1 && !global.crazyModus)
			{
				crazyPotionCoolDownTimer = 60;
				StartCoroutine(tmp.getCrazy(false));
			}
			
			
			if (global.powerSlamBoosterActivated && powerSlamArea.Contains(finalPosition) && powerSlamCoolDownTimer == -1)
			{
				powerSlamCoolDownTimer = 60;
				StartCoroutine(tmp.doPowerSlam());
			}
			if (global.balloonBoosterActivated && gumSlapArea.Contains(finalPosition) && gumSlapCoolDownTimer == -1)
			{
				tmp.launchBalloonExploder();
			}
			
			
			// Buttons arm only while touchReleased is true, which holds from the frame after all
			// fingers lift until the next touch is processed, so dragging onto a button later does
			// not arm it.
			if (menuArea.Contains(finalPosition) && touchReleased == touch)
			{
				menuAreaDown = true;
			}
			if (achArea.Contains(finalPosition) && touchReleased == touch)
			{
				achAreaDown = true;
			}
			
			
			// During the tutorial the achievement button can never arm, so its release action
			// below cannot run.
			if (global.tutorial == touch)
			{
				achAreaDown = false;
			}
			
			
			
			bool layMoveTouch = default(bool);
			
			float left = default(float);
			
			
			// With screenWidth 1080 the split is 540. With invCtrl 0, a touch at x = 540 goes to
			// the action side; with invCtrl nonzero, x = 540 also goes to the action side, because
			// only x > 540 counts as move.
			left = global.screenWidth / 2;
			if (global.invCtrl == 0)
			{
				
				if (!(finalPosition.x < left))
				{
					// Normal layout: inside the triangle punches and the rest of the right half
					// jumps. The inverted branch below swaps this, so its triangle jumps and the
					// rest punches.
					if (PointInTriangle(finalPosition, pB1, pB2, pB3))
					{
						boxTouched = true;
					}
					else
					{
						jumpTouched = true;
					}
					boxJumpTouch = Input.touches[i];
				}
				else
				{
					moveTouched = true;
					moveTouch = Input.touches[i];
				}
			}
			else
			{
				
				if (!(finalPosition.x > left))
				{
					if (PointInTriangle(finalPosition, pJ1, pJ2, pJ3))
					{
						jumpTouched = true;
					}
					else
					{
						boxTouched = true;
					}
					boxJumpTouch = Input.touches[i];
				}
				else
				{
					moveTouched = true;
					moveTouch = Input.touches[i];
				}
			}
			
			
			
			bool canDirect = default(bool);
			
			
			if (!crazyPotionAreaDown && !powerSlamAreaDown && !gumSlapAreaDown)
			{
				canDirect = true;
			}
			
			// While the menu button is held down, touches neither punch nor steer.
			if (!menuAreaDown)
			{
				
				
				if (boxTouched)
				{
					
					
					this.action = true;
					normalHit = true;
				}
				
				// lastMoveTouch is set at once, so any further move-side fingers in this frame are
				// ignored.
				if (moveTouched && !lastMoveTouch)
				{
					lastMoveTouch = true;
					
					
					
					finalNormPosition.x = finalPosition.x / Screen.width;
					finalNormPosition.y = finalPosition.y / Screen.height;
					
					
					
					bool stikmove = default(bool);
					
					// A move touch that begins while an object is held throws it, and this touch
					// skips the stick for this frame.
					if (moveTouch.phase == TouchPhase.Began)
					{
						if (tmp.throwObject())
						{
							stikmove = true;
						}
					}
					
					if (!stikmove)
					{
						// The stick only steers in gameplayMode 1 or 9. Any other mode, such as 14
						// set while grabbing, leaves the previous stick values untouched.
						if (gameplayMode == 1 || gameplayMode == 9)
						{
							this.action = true;
							
							deltaPosAdd += moveTouch.deltaPosition;
							
							
							
							
							// On Began the root is placed at the finger's normalized position. x
							// is zeroed both here and on stickVector, so only vertical drag
							// matters.
							if (moveTouch.phase == TouchPhase.Began)
							{
								stickRootPoint = finalNormPosition;
								stickRootPoint.x = 0;
							}
							else
							{
								
								
								
								stickVector = finalNormPosition - stickRootPoint;
								stickVector.x = 0;
								
								
								
								size = (stickVector).magnitude;
								
								
								
								float offset;
								
								
								offset = default(float);
								
								// If the drag is longer than stickLength, the root is dragged
								// after the finger by stickVector * (size - stickLength). Example:
								// with stickLength 0.1 and stickVector (0, 0.3), the offset is 0.2
								// and the root moves (0, 0.06). The gap shrinks over the following
								// frames.
								if (!(size <= stickLength))
								{
									
									
									offset = size - stickLength;
									
									
									stickRootPoint += (stickVector * offset);
								}
							}
							
							
							
							
							// size is declared outside the loop and is still 0 on a Began frame,
							// so the gas there is 0.
							float stickVectorLength = Mathf.Clamp(size, 0, stickLength);
							
							
							
							
							// The clamped length is passed to rangeMapper with the ranges
							// 0..stickLength and 0..1. The sign of the vertical offset then sets
							// the direction, so dragging down gives negative gas.
							stickSlideGas = pririTo.hlpManager.valueMapper.rangeMapper(stickVectorLength, 0, stickLength, 0, 1);
							
							
							
							
							stickSlideGas *= Mathf.Sign(stickVector.y);
							
							
							
							
							global.gHud.showStickIndicator();
							
							
							
							global.gHud.dragStickIndicator(finalNormPosition, stickVector.y, stickSlideGas);
						}
					}
				}
			}
			
			// lastTouchPos keeps the last processed touch. Once all fingers lift, it decides which
			// armed button was released on.
			lastTouchPos = finalPosition;
			
			
			
			
			
			// Clearing touchReleased stops any button from arming until every finger has been
			// lifted again.
			touchReleased = false;
			if (layMoveTouch == touch)
			{
				touchReleasedBox = false;
			}
			else
			{
				touchReleasedStick = false;
			}
			
			
			
			
		}
		
		
		
		// With no move-side finger the stick indicator is hidden and grabLocked is cleared, so
		// comboAction can accept a new grab swipe.
		if (!moveTouched)
		{
			
			
			
			global.gHud.hideStickIndicator();
			grabLocked = false;
		}
		
		
		
		// A punch, or a jump with no move finger, stops the stick from sliding the player.
		if (boxTouched)
		{
			
			stickVector = Vector2.zero;
			stickSlideGas = 0;
		}
		
		
		
		if (!moveTouched && jumpTouched)
		{
			
			stickVector = Vector2.zero;
			stickSlideGas = 0;
		}
		
		
		// A jump touch that begins while an object is held throws the object instead of jumping.
		if (jumpTouched && boxJumpTouch.phase == TouchPhase.Began)
		{
			
			
			if (!tmp.throwObject())
			{
				initJump();
			}
		}
		
		
		
		
		// Release handling. An armed button fires only if the last touch position is still inside
		// it.
		if (Input.touchCount == 0)
		{
			balloonHold = false;
			balloonCharge = 0;
			
			
			bool menuPress = false;
			
			
			if (menuArea.Contains(lastTouchPos) && menuAreaDown == touch)
			{
				
				// The menu opens only if more than one second has passed since
				// global.lastMenuTime. With lastMenuTime 10.0, a release at 10.8 is ignored and
				// one at 11.2 opens it.
				if (!(Time.time <= global.lastMenuTime + 1))
				{
					
					
					
					global.openInGameMenu();
					
					
					
					
					menuPress = true;
				}
			}
			
			
			if (achArea.Contains(lastTouchPos) && achAreaDown == touch)
			{
				if (!global.arenaFight && !global.tutorial && global.levelG.showAchIconInHud)
				{
					StartCoroutine(global.openAchievementList());
				}
			}
			
			
			
			deltaPosAdd = Vector2.zero;
			
			
			
			
			touchReleasedJump = true;
			
			
			
			
			
			// Returns the touch state to what a fresh touch expects. touchReleased = true lets the
			// next touch arm buttons again.
			inSlideMoveMode = false;
			autoPunchTimer = 0;
			menuAreaDown = false;
			achAreaDown = false;
			powerSlamAreaDown = false;
			gumSlapAreaDown = false;
			crazyPotionAreaDown = false;
			touchReleased = true;
			doubleTouchReleased = true;
			jumpAreaDown = false;
			touchReleasedBox = true;
			hitAreaDown = false;
			crazyPotionCharge = 0;
			stickVector = Vector2.zero;
			touchReleasedStick = true;
			stickSlideGas = 0;
			grabLocked = false;
			
			
			
			
			
		}
		
		
		
		
		
		
		// Keeping lastTouchPos on the mouse makes the next editor frame's finalDelta the per-frame
		// mouse movement.
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			lastTouchPos = Input.mousePosition;
		}
		
		
	}
	
	
	/// <summary>
	/// Touch reader for the layout with one action zone and a 2D stick. Holding the zone without
	/// dragging jumps after 0.08 s, a drag beyond a threshold enters slide move mode, and releasing
	/// jumps if no timed jump happened. Unlike the other reader, boosters arm on touch and fire on
	/// release.
	/// </summary>
	public virtual void getScreenTouches_Slide()
	{
		bool touch = true;
		playerController tmp = this;
		
		this.action = false;
		
		
		
		
		bool touched = default(bool);
		
		
		
		Vector2 finalDelta = new Vector2();
		
		
		Vector2 finalPosition = new Vector2();
		
		
		Vector2 finalNormPosition = new Vector2();
		
		
		
		
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			if (Input.GetMouseButton(0))
			{
				touched = true;
				finalPosition.x = Input.mousePosition.x;
				finalPosition.y = Input.mousePosition.y;
				finalNormPosition.x = finalPosition.x / Screen.width;
				finalNormPosition.y = finalPosition.y / Screen.height;
				this.action = true;
				normalHit = true;
			}
			
			
			finalDelta = (Vector2)(Input.mousePosition - (Vector3)lastTouchPos);
		}
		
		else if (Input.touchCount > 0)
		{
			touched = true;
			finalDelta = Input.touches[0].deltaPosition;
			finalPosition = Input.touches[0].position;
			finalNormPosition.x = finalPosition.x / Screen.width;
			finalNormPosition.y = finalPosition.y / Screen.height;
		}
		
		
		
		moveTouched = false;
		boxJumpTouched = false;
		
		
		
		Touch moveTouch = new Touch();
		
		
		Touch boxJumpTouch = new Touch();
		
		
		
		
		for (int i = 0; i < ((Input.touches)).Length; i++)
		{
			finalPosition = Input.touches[i].position;
			finalDelta = Input.touches[i].deltaPosition;
			
			// Boosters only arm here. They fire in the release block, and only if the last touch
			// position is still inside their area.
			if (global.crazyPotionBoosterActivated && crazyPotionArea.Contains(finalPosition) && touchReleased == touch)
			{
				crazyPotionAreaDown = true;
			}
			
			
			if (global.powerSlamBoosterActivated && powerSlamArea.Contains(finalPosition) && touchReleased == touch)
			{
				powerSlamAreaDown = true;
			}
			if (global.balloonBoosterActivated && gumSlapArea.Contains(finalPosition) && touchReleased == touch)
			{
				gumSlapAreaDown = true;
			}
			
			
			if (menuArea.Contains(finalPosition) && touchReleased == touch)
			{
				menuAreaDown = true;
			}
			if (achArea.Contains(finalPosition) && touchReleased == touch)
			{
				achAreaDown = true;
			}
			
			
			if (global.tutorial == touch)
			{
				achAreaDown = false;
			}
			
			
			
			bool layMoveTouch = default(bool);
			
			float left = default(float);
			
			
			left = global.screenWidth / 2;
			if (global.invCtrl == 0)
			{
				
				if (!(finalPosition.x < left))
				{
					boxJumpTouched = true;
					boxJumpTouch = Input.touches[i];
				}
				else
				{
					moveTouched = true;
					moveTouch = Input.touches[i];
				}
			}
			else
			{
				
				if (!(finalPosition.x > left))
				{
					boxJumpTouched = true;
					boxJumpTouch = Input.touches[i];
				}
				else
				{
					moveTouched = true;
					moveTouch = Input.touches[i];
				}
			}
			
			
			
			bool canDirect = default(bool);
			
			
			if (!crazyPotionAreaDown && !powerSlamAreaDown && !gumSlapAreaDown)
			{
				canDirect = true;
			}
			
			if (!menuAreaDown)
			{
				
				
				if (boxJumpTouched)
				{
					
					
					if (canDirect)
					{
						
						
						
						// The drag is summed across frames and measured against screen height.
						// With a height of 1920 the threshold is 0.035 * 1920 = 67.2 px, so a
						// total drag of 70 px sets inSlideMoveMode and action.
						deltaPosAdd += boxJumpTouch.deltaPosition;
						
						
						float tmpFloat;
						
						
						tmpFloat = deltaPosAdd.magnitude / Screen.height;
						if (!(tmpFloat < 0.035f))
						{
							
							
							inSlideMoveMode = true;
							this.action = true;
						}
						
						
						
						
						
						// Hold time and frame count build up while the zone is held. The timed
						// jump below reads boxJumpTouchTime.
						boxJumpTouchTime += Time.deltaTime;
						touchFrames++;
					}
				}
				if (moveTouched)
				{
					// 2D stick in normalized screen units. The root is fixed on Began and pulled
					// after the finger once the offset exceeds 0.5. Example: stickVector (0.6, 0)
					// has an excess of 0.1, so the root moves by (0.06, 0).
					if (moveTouch.phase == TouchPhase.Began)
					{
						stickRootPoint = finalNormPosition;
					}
					else
					{
						
						
						
						stickVector = finalNormPosition - stickRootPoint;
						if (!(stickVector.magnitude <= 0.5f))
						{
							
							
							float tmpFloat;
							
							
							tmpFloat = stickVector.magnitude - 0.5f;
							
							
							stickRootPoint += (stickVector * tmpFloat);
						}
						
						
						
						
						
					}
				}
				
				
			}
			
			lastTouchPos = finalPosition;
			
			
			
			touchReleased = false;
			if (layMoveTouch == touch)
			{
				touchReleasedBox = false;
			}
			else
			{
				touchReleasedStick = false;
			}
			
			
			
			
		}
		
		
		
		
		// Make jump after first touch if the player didnt move
		if (!(boxJumpTouchTime < 0.08f) && !inSlideMoveMode && !timeJumped)
		{
			// timeJumped allows one timed jump per hold, and the release branch below skips its
			// own jump once it is set.
			initJump();
			timeJumped = true;
		}
		
		
		// A release always resets the per-hold values. If no timed jump ran, it jumps now, which
		// covers quick taps and also holds that entered slide mode.
		if (boxJumpTouch.phase == TouchPhase.Ended)
		{
			
			
			if (!timeJumped)
			{
				initJump();
			}
			
			
			
			inSlideMoveMode = false;
			deltaPosAdd = Vector2.zero;
			boxJumpTouchTime = 0;
			touchFrames = 0;
			timeJumped = false;
		}
		
		
		
		
		
		if (Input.touchCount == 0)
		{
			balloonHold = false;
			balloonCharge = 0;
			
			
			bool menuPress = false;
			
			
			if (menuArea.Contains(lastTouchPos) && menuAreaDown == touch)
			{
				
				if (!(Time.time <= global.lastMenuTime + 1))
				{
					
					
					
					global.openInGameMenu();
					
					
					
					
					menuPress = true;
				}
			}
			
			
			if (achArea.Contains(lastTouchPos) && achAreaDown == touch)
			{
				if (!global.arenaFight && !global.tutorial && global.levelG.showAchIconInHud)
				{
					StartCoroutine(global.openAchievementList());
				}
			}
			
			// The booster buttons fire on release, subject to the same cooldown and crazy-mode
			// checks that the other reader applies on touch.
			if (crazyPotionArea.Contains(lastTouchPos) && crazyPotionAreaDown == touch)
			{
				if (crazyPotionCoolDownTimer == -1)
				{
					if (!global.crazyModus)
					{
						crazyPotionCoolDownTimer = 60;
						StartCoroutine(tmp.getCrazy(false));
					}
				}
			}
			
			
			if (powerSlamArea.Contains(lastTouchPos) && powerSlamAreaDown == touch)
			{
				if (powerSlamCoolDownTimer == -1)
				{
					powerSlamCoolDownTimer = 60;
					StartCoroutine(tmp.doPowerSlam());
				}
			}
			if (gumSlapArea.Contains(lastTouchPos) && gumSlapAreaDown == touch)
			{
				if (gumSlapCoolDownTimer == -1)
				{
					tmp.launchBalloonExploder();
				}
			}
			
			
			
			deltaPosAdd = Vector2.zero;
			
			
			
			
			touchReleasedJump = true;
			
			
			
			
			
			inSlideMoveMode = false;
			autoPunchTimer = 0;
			menuAreaDown = false;
			achAreaDown = false;
			powerSlamAreaDown = false;
			gumSlapAreaDown = false;
			crazyPotionAreaDown = false;
			touchReleased = true;
			doubleTouchReleased = true;
			jumpAreaDown = false;
			touchReleasedBox = true;
			hitAreaDown = false;
			crazyPotionCharge = 0;
			stickVector = Vector2.zero;
			touchReleasedStick = true;
			
			
			
			
			
		}
		
		
		
		
		
		
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			lastTouchPos = Input.mousePosition;
		}
		
		
	}
	
	
	/// <summary>
	/// Drops whatever is held and returns the player to ROLLING, gameplayMode 1 and the "freeze"
	/// animation. A held enemy is handed back through resetParent; any other object is only
	/// unparented.
	/// </summary>
	public virtual void releaseGrabbedObject()
	{
		
		playerState = pState.ROLLING;
		gameplayMode = 1;
		playAnimation("freeze");
		if (grabbedObject != null)
		{
			
			
			
			
			if (grabbedEnemyScript != null)
			{
				
				
				grabbedEnemyScript.resetParent();
				grabbedEnemyScript = null;
				grabbedObject = null;
			}
			else
			{
				
				
				grabbedObject.transform.parent = null;
				
				
				grabbedObject = null;
			}
		}
		
		
	}
	
	

	/// <summary>
	/// Same as releaseGrabbedObject, except that a held enemy also gets activateBrain after being
	/// reparented.
	/// </summary>
	public virtual void lostGrabbedObject()
	{
		
		playerState = pState.ROLLING;
		gameplayMode = 1;
		playAnimation("freeze");
		if (grabbedObject != null)
		{
			
			
			
			if (grabbedEnemyScript != null)
			{
				
				
				grabbedEnemyScript.resetParent();
				
				
				
				
				grabbedEnemyScript.activateBrain();
				grabbedEnemyScript = null;
				grabbedObject = null;
			}
			else
			{
				
				
				grabbedObject.transform.parent = null;
				
				
				grabbedObject = null;
			}
		}
		
		
	}
	
	

	/// <summary>
	/// Forgets the held enemy without reparenting it and resets the player state as the release
	/// methods do.
	/// </summary>
	public virtual void releaseGrabbedEnemy()
	{
		
		grabbedEnemyScript = null;
		
		
		
		grabbedObject = null;
		playerState = pState.ROLLING;
		gameplayMode = 1;
		playAnimation("freeze");
		
		
	}
	
	/// <summary>
	/// Uppercut along the player's facing with an upward y of 1.5. The first call plays the
	/// right-hand animation and calls after that alternate sides. It locks actions, using
	/// actionLockedDuration 0.5, and clears the punch flags. It does nothing while an object is
	/// being thrown or while slide or uppercut is disallowed.
	/// </summary>
	void doUpperCutStraight()
	{
		bool tr = true;
		playerController tmp = this;
		
		if (tmp.throwObject())
		{
			return;
		}
		
		
		
		if (global.slideAllowed == tr && global.upperCutAllowed == tr)
		{
			tmp.setComboGameplay();
			actionLockedDuration = 0.5f;
			if (global.crazyModus == tr)
			{
				hedgyEnergyBallR.SetActive(true);
				hedgyEnergyBallL.SetActive(true);
			}
			
			
			
			global.currentPunchDir = transform.forward;
			global.currentPunchDir.y = 1.5f;
			upperCutAttack.SetActive(true);
			
			
			if (!boxAlt)
			{
				playAnimation("upperCutRight");
				boxAlt = true;
				sManager.playSound("upperCut");
			}
			else
			{
				playAnimation("upperCutLeft");
				boxAlt = false;
				sManager.playSound("upperCut");
			}
			
			
			
			actionLocked = true;
			actionLockedTimer = 0;
			normalHit = false;
			this.action = false;
		}
	}
	
	
	void doUpperCut()
	{
		bool tr = true;
		playerController tmp = this;
		
		if (tmp.throwObject())
		{
			return;
		}
		
		
		
		if (global.slideAllowed == tr && global.upperCutAllowed == tr)
		{
			tmp.setComboGameplay();
			actionLockedDuration = 0.5f;
			if (global.crazyModus == tr)
			{
				hedgyEnergyBallR.SetActive(true);
				hedgyEnergyBallL.SetActive(true);
			}
			
			
			
			// The swipe is read as local x/z and turned into world space. Example: deltaPosAdd
			// (30, 40) with the player facing world forward gives a direction of (0.6, 0, 0.8),
			// after which y is set to 1.
			Vector3 tmpPunchDir = new Vector3(deltaPosAdd.x, 0, deltaPosAdd.y);
			
			tmpPunchDir = transform.rotation * tmpPunchDir;
			
			
			
			global.currentPunchDir = tmpPunchDir.normalized;
			global.currentPunchDir.y = Mathf.Clamp(1f, 1, 2);
			upperCutAttack.SetActive(true);
			
			
			if (!boxAlt)
			{
				playAnimation("upperCutRight");
				boxAlt = true;
				sManager.playSound("upperCut");
			}
			else
			{
				playAnimation("upperCutLeft");
				boxAlt = false;
				sManager.playSound("upperCut");
			}
		}
	}
	
	/// <summary>
	/// Grabs the collider in grabMask within grabRadius that lies most in lookDirection. finalDot
	/// starts at -2, below any possible dot product, so the first collider always becomes the
	/// candidate. If the array is empty, nothing happens.
	/// </summary>
	void grabObject()
	{
		playerController tmp = this;
		
		Collider[] chekCollider = Physics.OverlapSphere(transform.position, grabRadius, grabMask);
		
		
		
		
		
		if ((chekCollider).Length != 0)
		{
			Vector3 finalHitDirection = default(Vector3);
			
			float finalDot = -2f;
			
			Collider finalCol = null;
			
			foreach (Collider e in chekCollider)
			{
				Vector3 hitDirection = (e.transform.position - transform.position).normalized;
				float currentDot = Vector3.Dot(hitDirection, lookDirection);
				
				
				
				// A tie keeps the earlier collider, because only a strictly larger dot product
				// replaces it.
				if (!(currentDot <= finalDot))
				{
					finalDot = currentDot;
					finalHitDirection = hitDirection;
					finalCol = e;
				}
			}
			
			float heightCompH = transform.position.y - finalCol.transform.position.y;
			
			// Only targets at nearly the same height are grabbed. A player at y 1.0 and an object
			// at 0.8 (difference 0.2) grab; an object at 0.6 (difference 0.4) is ignored.
			if (!(Mathf.Abs(heightCompH) >= 0.3f))
			{
				
				
				finalHitDirection.y = 0;
				setLookAtDirection(finalHitDirection.normalized, 16f);
				gameplayMode = 14;
				tmp.setComboGameplay();
				
				// An enemy is grabbed only if isGrabAble returns true; otherwise the mode goes
				// back to 1. For other objects the collider's parent object is held.
				if (finalCol.gameObject.tag == "enemy")
				{
					
					
					grabbedObject = finalCol.gameObject;
					grabbedEnemyScript = (enemyBase)grabbedObject.GetComponent(typeof(enemyBase));
					
					if (!grabbedEnemyScript.isGrabAble())
					{
						gameplayMode = 1;
						
					}
					else
					{
						playAnimation("grap");
						playerState = pState.GRABBING;
					}
				}
				else
				{
					grabbedObject = finalCol.transform.parent.gameObject;
					
					playAnimation("grap");
					playerState = pState.GRABBING;
				}
			}
		}
		
		
	}
	
	/// <summary>
	/// A negative dotHitSide means the target lies to the player's left, which plays sweepLeftA
	/// with sweepAttackR. Zero or positive uses the right-side animation with sweepAttackL. It
	/// locks actions for the 0.15 duration.
	/// </summary>
	void doSweepAttackDirectional(Vector3 hitDirection, float dotHitSide)
	{
		bool tr = true;
		playerController tmp = this;
		
		if (tmp.throwObject())
		{
			return;
		}
		
		
		if (global.slideAllowed == tr)
		{
			tmp.setComboGameplay();
			actionLockedDuration = 0.15f;
			global.currentPunchDir = hitDirection.normalized;
			if (global.crazyModus == tr)
			{
				hedgyEnergyBallR.SetActive(true);
				hedgyEnergyBallL.SetActive(true);
			}
			
			
			
			if (!(dotHitSide >= 0))
			{
				playAnimation("sweepLeftA");
				sweepAttackR.SetActive(true);
				if (global.crazyModus == tr)
				{
					sManager.playSound("crazyPunch");
				}
				else
				{
					sManager.playSound("punch");
				}
			}
			else
			{
				playAnimation("sweepRightA");
				sweepAttackL.SetActive(true);
				if (global.crazyModus == tr)
				{
					sManager.playSound("crazyPunch");
				}
				else
				{
					sManager.playSound("punch");
				}
			}
			
			
			
			actionLocked = true;
			actionLockedTimer = 0;
			normalHit = false;
			this.action = false;
		}
	}
	
	
	/// <summary>
	/// The punch direction is the swipe with slideThreshold added to its forward part, rotated into
	/// world space. The sign of the swipe's x chooses the side, with zero counting as right.
	/// </summary>
	void doSweepAttack(float slideThreshold)
	{
		bool tr = true;
		playerController tmp = this;
		
		if (tmp.throwObject())
		{
			return;
		}
		
		
		if (global.slideAllowed == tr)
		{
			tmp.setComboGameplay();
			actionLockedDuration = 0.15f;
			
			
			
			Vector3 tmpPunchDir = new Vector3(deltaPosAdd.x, 0, deltaPosAdd.y + slideThreshold);
			
			tmpPunchDir = transform.rotation * tmpPunchDir;
			
			
			
			global.currentPunchDir = tmpPunchDir.normalized;
			if (global.crazyModus == tr)
			{
				hedgyEnergyBallR.SetActive(true);
				hedgyEnergyBallL.SetActive(true);
			}
			
			
			
			if (!(deltaPosAdd.x >= 0))
			{
				playAnimation("sweepLeftA");
				sweepAttackR.SetActive(true);
				if (global.crazyModus == tr)
				{
					sManager.playSound("crazyPunch");
				}
				else
				{
					sManager.playSound("punch");
				}
			}
			else
			{
				playAnimation("sweepRightA");
				sweepAttackL.SetActive(true);
				if (global.crazyModus == tr)
				{
					sManager.playSound("crazyPunch");
				}
				else
				{
					sManager.playSound("punch");
				}
			}
		}
	}
	
	
	/// <summary>
	/// Returns true only when gameplayMode is not 1 and an object is held. In that case the object
	/// is thrown along the player's forward direction, released, and jump is cleared. In mode 1 it
	/// always returns false and does nothing.
	/// </summary>
	bool throwObject()
	{
		
		int tmpIsTrue = default(int);
		
		if (!(gameplayMode == 1))
		{
			if (grabbedObject != null)
			{
				global.currentPunchDir = transform.forward;
				if (grabbedEnemyScript != null)
				{
					grabbedEnemyScript.addThrowForce();
				}
				else
				{
					grabbedObject.SendMessage("setHitImmun", SendMessageOptions.DontRequireReceiver);
					grabbedObject.SendMessage("addThrowForce");
				}
				releaseGrabbedObject();
				playAnimation("boxRight");
				enemyAutoRotateTime = Time.time;
				
				
				jump = false;
				
				smoothRoll = 0.25f;
				
				tmpIsTrue = 1;
			}
			else
			{
				tmpIsTrue = 0;
			}
		}
		return tmpIsTrue != 0;
	}
	
	/// <summary>
	/// Chooses an attack in priority order. An uppercut needs movesStatus &gt; 2 and an
	/// almostDeadMask collider just in front. A sweep needs movesStatus &gt; 1, an enemy within 0.8
	/// units and an obstacle in the sphere ahead. Otherwise it does a normal punch. Nothing runs
	/// while actionLocked is set.
	/// </summary>
	void doComboAttack()
	{
		playerController tmp = this;
		
		if (actionLocked)
		{
			return;
		}
		
		if (global.levelG.movesStatus > 2)
		{
			
			
			
			
			Collider[] chekCollider = Physics.OverlapSphere(transform.position + transform.forward * 0.25f, 0.25f, almostDeadMask);
			
			if ((chekCollider).Length != 0)
			{
				
				tmp.doUpperCutStraight();
				return;
				
			}
		}
		
		
		if (global.levelG.movesStatus > 1)
		{
			Collider[] chekCollider = Physics.OverlapSphere(transform.position, 0.8f, enemyMask);
			
			if ((chekCollider).Length != 0)
			{
				
				
				
				Collider[] chekCollider2 = Physics.OverlapSphere(transform.position + transform.forward * 1.25f, 1f, obstacleMask);
				
				if ((chekCollider2).Length != 0)
				{
					
					int finalHitRayIndex = 0;
					
					// With two or more obstacles, calls alternate between the first two: a
					// lastCollIndex of 1 picks 0, and any other value picks 1. With one obstacle
					// index 0 is used.
					if ((chekCollider2).Length >= 2)
					{
						if (lastCollIndex == 1)
						{
							finalHitRayIndex = 0;
						}
						else
						{
							finalHitRayIndex = 1;
						}
					}
					
					
					Transform obsTransform = chekCollider2[finalHitRayIndex].transform;
					
					Vector3 selfMidPos = transform.position + transform.forward * 0.25f;
					
					
					Vector3 hitDirection = (obsTransform.position - selfMidPos).normalized;
					
					float dotHitSide = Vector3.Dot(transform.right, hitDirection);
					
					
					
					tmp.doSweepAttackDirectional(hitDirection, dotHitSide);
					lastCollIndex = finalHitRayIndex;
					return;
					
				}
				
				
				
			}
		}
		
		
		
		
		tmp.doNormalAttack();
	}
	
	/// <summary>
	/// Punches forward in gameplayMode 1 when boxing is allowed. In crazy mode the side for the
	/// next punch is then chosen at random (above 0.5 means left). Action lock and flag clearing
	/// run even when no punch was played, which also resets the swipe sum.
	/// </summary>
	void doNormalAttack()
	{
		bool tr = true;
		playerController tmp = this;
		
		if (tmp.throwObject())
		{
			return;
		}
		global.currentPunchDir = transform.forward;
		if (gameplayMode == 1)
		{
			
			if (global.boxAllowed == tr)
			{
				actionLockedDuration = 0.125f;
				finalDirectionBuffer.z = 1;
				if (global.crazyModus == tr)
				{
					if (!boxAlt)
					{
						playAnimation("boxRight");
						boxAlt = true;
						hedgyEnergyBallR.SetActive(true);
						sManager.playSound("crazyPunch");
					}
					else
					{
						playAnimation("boxLeft");
						boxAlt = false;
						hedgyEnergyBallL.SetActive(true);
						sManager.playSound("crazyPunch");
					}
					
					
					
					punchAttack.SetActive(true);
					if (!(UnityEngine.Random.value <= 0.5f))
					{
						boxAlt = true;
					}
					else
					{
						boxAlt = false;
					}
				}
				else
				{
					
					
					
					
					if (!boxAlt)
					{
						playAnimation("boxRight");
						boxAlt = true;
						sManager.playSound("punch");
					}
					else
					{
						playAnimation("boxLeft");
						boxAlt = false;
						sManager.playSound("punch");
					}
					
					
					
					punchAttack.SetActive(true);
				}
				
				tmp.setComboGameplay();
			}
		}
		
		
		
		
		
		
		
		actionLocked = true;
		actionLockedTimer = 0;
		normalHit = false;
		slideHit = false;
		this.action = false;
		deltaPosAdd = Vector2.zero;
	}
	
	
	/// <summary>
	/// Runs only while action is set and actions are unlocked. The swipe threshold is screenHeight
	/// / 10 in integer maths, divided by 4 on Android. Example: a height of 1920 gives 192, or 48
	/// on Android.
	/// </summary>
	void comboAction()
	{
		bool tr = true;
		playerController tmp = this;
		
		if (this.action == tr)
		{
			
			
			if (!actionLocked)
			{
				
				int tmpCompWidth = global.screenHeight / 10;
				if (Application.platform == RuntimePlatform.Android)
				{
					tmpCompWidth /= 4;
				}
				
				
				
				
				rollStateTimer = 0;
				if (!slideHit)
				{
					if (Mathf.Abs(deltaPosAdd.x) >= tmpCompWidth || !(Mathf.Abs(deltaPosAdd.y) < tmpCompWidth))
					{
						
						
						
						
						
						
						
						Vector3 pointVec;
						
						pointVec = default(Vector3);
						
						
						
						
						// Dot with straight up below -0.785 means the swipe points within about 38
						// degrees of straight down. That gesture grabs in mode 1, or releases what
						// is held in any other mode.
						float tmpAngle = Vector2.Dot(deltaPosAdd.normalized, new Vector2(0, 1));
						
						
						
						
						if (!(tmpAngle >= -0.785f) && !grabLocked && global.levelG.movesStatus > 0 && global.grabAllowed == tr)
						{
							if (gameplayMode == 1)
							{
								
								
								
								// grabLocked stays set until the move finger lifts, so one held
								// swipe cannot grab repeatedly.
								tmp.grabObject();
								grabLocked = true;
								tmp.lockSlideAction();
							}
							else
							{
								
								
								if (grabbedEnemyScript != null)
								{
									
									
									grabbedEnemyScript.activateBrain();
								}
								
								
								releaseGrabbedObject();
							}
						}
					}
				}
				
				// The combo attack only starts when the character controller is grounded.
				if (normalHit == tr)
				{
					if (chController.isGrounded == tr)
					{
						tmp.doComboAttack();
					}
				}
				
				
			}
		}
	}
	
	/// <summary>
	/// Locks actions and restarts the lock timer, so whatever later clears actionLocked, comparing
	/// actionLockedTimer with a duration, begins counting from zero.
	/// </summary>
	void lockSlideAction()
	{
		
		
		
		actionLocked = true;
		
		
		
		actionLockedTimer = 0;
		
		autoPunchTimer = 0;
		this.action = false;
	}
	
	
	
	
	/// <summary>
	/// These setters let other components scale, add to or replace the player's movement vectors
	/// and direction buffer.
	/// </summary>
	public virtual void mulPlayerDirection(float mul)
	{
		
		
		playerDirection *= mul;
	}
	
	

	public virtual void addPlayerDirection(Vector3 dir)
	{
		
		
		playerDirection += dir;
	}
	
	

	public virtual void setPlayerDirection(Vector3 dir)
	{
		playerDirection = dir;
	}
	
	

	public virtual void setDirectionBufferY(float dirY)
	{
		
		
		finalDirectionBuffer.y = dirY;
	}
	
	
	public virtual void setDirectionBufferZ(float dirZ)
	{
		
		
		finalDirectionBuffer.z = dirZ;
	}
	
	
	public virtual void setDirectAcceleration(Vector3 dir)
	{
		directAcceleration = dir;
	}
	
	
	/// <summary>
	/// Builds a side-step toward obj. The sideways component dotR is scaled by strength and applied
	/// only when obj is ahead, since dotF becomes 0 or 1. Example: a target 2 right and 3 ahead
	/// with strength 0.5 gives transform.right * 1.0.
	/// </summary>
	public virtual void setHlpDirection(Collider obj, float strength, bool rotate, bool zAttract)
	{
		bool tr = true;
		
		
		
		Vector3 targetDir = (obj.transform.position - transform.position);
		Vector3 targetDirXZ = targetDir;
		targetDirXZ.y = 0;
		
		float dotR = Vector3.Dot(targetDirXZ, transform.right);
		
		float dotF = Vector3.Dot(targetDirXZ, transform.forward);
		
		
		if (!(dotF > 0))
		{
			
			
			dotF = 0;
		}
		else
		{
			
			
			dotF = 1;
		}
		
		
		hlpDirection = (transform.right * dotR * dotF * strength);
		
		
		if (zAttract == tr)
		{
			// Forward pull only applies within 5 units (squared distance under 25) while falling.
			// Example: velocity.y -5 and normDir.y -0.1 give tmpZ = 1.02 times the horizontal
			// offset.
			if (!(targetDir.sqrMagnitude >= 25f))
			{
				if (!(chController.velocity.y >= 0))
				{
					Vector3 normDir = targetDir.normalized;
					
					
					float tmpZ = (chController.velocity.y + normDir.y) * -0.2f;
					
					
					
					
					hlpDirection += (targetDirXZ * tmpZ * dotF);
				}
			}
		}
		
		
		
		
		if (rotate == tr)
		{
			if (dotF != 0)
			{
				
				
				// The player turns to match the target's facing, flipped when it points away from
				// the player, so the turn never exceeds 90 degrees.
				Vector3 lookDir = obj.transform.forward;
				
				
				
				
				if (!(Vector3.Dot(lookDir, transform.forward) >= 0))
				{
					lookDir *= (-1);
				}
				
				
				
				
				
				setLookAtDirection(lookDir, 0.8f);
				
				
				
				
				hlpRotation = 0.55f;
			}
		}
	}
	
	

	/// <summary>
	/// Reacts to character-controller hits by tag. Each jumper branch waits 0.01 s before allowing
	/// the balloon again. colliderInfo is kept only while input is not paused.
	/// </summary>
	public virtual IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
	{
		bool tr = true;
		
		
		
		// baloonZSpeed takes the int cast of this value, which truncates 9.5 to 9.
		float jumpZAccel = 9.5f;
		
		if (!global.inputPause)
		{
			colliderInfo = hit;
		}
		
		if (hit.gameObject.tag == "crate")
		{
			
			
			float heightDif = transform.position.y - hit.gameObject.transform.position.y;
			
			
			
			
			// Only a landing from above on a crate, with a height difference over 0.4 and land
			// set, counts. The bounce needs a fall faster than 3.5, and land is cleared either
			// way, so one landing is handled once.
			if (!(heightDif <= 0.4f) && land == tr)
			{
				
				
				if (!(chController.velocity.y >= -3.5f))
				{
					StartCoroutine(objectJump(hit.gameObject, 5.5f, 1, 0));
					hit.gameObject.BroadcastMessage("triggerObject");
				}
				
				
				
				
				land = false;
			}
		}
		else
		
		if (hit.gameObject.tag == "waterTramp")
		{
			
			
			StartCoroutine(waterTrampolinJump(hit.gameObject));
			
			yield return new WaitForSeconds(0.01f);
			
			balloonAllowed = true;
		}
		else
		
		if (hit.gameObject.tag == "crateExploder")
		{
			
			
			
			hit.gameObject.BroadcastMessage("triggerObject");
		}
		else
		
		if (hit.gameObject.tag == "crateJumper")
		{
			hit.gameObject.BroadcastMessage("destroyObject");
			playerState = pState.CRATEJUMPED;
			
			resetMainChildRotation();
			playAnimation("cJump");
			
			
			
			rollStateTimer = 0;
			
			
			yield return new WaitForSeconds(0.01f);
			
			balloonAllowed = true;
			
			
			
			baloonZSpeed = (int)jumpZAccel;
		}
		else
		
		if (hit.gameObject.tag == "sbJumper")
		{
			
			
			
			hit.gameObject.BroadcastMessage("destroyObject");
			playerState = pState.SBJUMPED;
			
			resetMainChildRotation();
			playAnimation("cJump");
			
			
			
			rollStateTimer = 0;
			
			
			yield return new WaitForSeconds(0.01f);
			
			balloonAllowed = true;
			
			
			
			baloonZSpeed = (int)jumpZAccel;
		}
	}
	
	/// <summary>
	/// Checks one object per call in round-robin order. Objects farther than 8 units switch to low
	/// poly, others to high poly. With three objects the index runs 0, 1, 2, 0. An empty array does
	/// nothing.
	/// </summary>
	public virtual void distanceLod()
	{
		
		if (distanceLodIndex < (distanceLodObjects).Length)
		{
			
			
			if (!((distanceLodObjects[distanceLodIndex].transform.position - transform.position).magnitude <= 8f))
			{
				distanceLodObjects[distanceLodIndex].SendMessage("showLowPoly");
			}
			else
			{
				distanceLodObjects[distanceLodIndex].SendMessage("showHighPoly");
			}
			
			distanceLodIndex++;
			
			if (distanceLodIndex >= (distanceLodObjects).Length)
			{
				distanceLodIndex = 0;
			}
		}
	}
	
	
	/// <summary>
	/// Switches every non-null LOD object back to high poly without changing the round-robin index.
	/// </summary>
	public virtual void resetDistanceLod()
	{
		int i = 0;
		
		for (i = 0; i < (distanceLodObjects).Length; i++)
		{
			if (distanceLodObjects[i] != null)
			{
				distanceLodObjects[i].SendMessage("showHighPoly");
			}
		}
		
	}
	
	
}
