public partial class playerController : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Unity runs this handler as a coroutine because it returns IEnumerator, so the branches that
    /// yield can wait without blocking the frame. The tag is tested against one if/else chain, so
    /// only the first matching branch runs for a given collider.
    /// </summary>
    public virtual System.Collections.IEnumerator OnTriggerEnter(UnityEngine.Collider @object) {
        // Colliders in the player's own hierarchy are ignored, so the player's child colliders
        // never trigger pickups, kills or transformers on the player itself.
        if (@object.transform.IsChildOf(transform)) yield break;
        string triggerTag = @object.tag;
        // Both trampoline jumps run as separate coroutines, so this handler returns at once while
        // the jump plays out on its own.
        if (triggerTag == "trampolin") StartCoroutine_Auto(trampolinJump(@object)); else if (triggerTag == "megaTrampolin") StartCoroutine_Auto(megaTrampolinJump(@object)); else if (triggerTag == "enemyBS") {
            // A stomp counts only when the player's origin is more than 0.15 above the enemy
            // collider's origin. For example, 1.3 against 1.0 gives 0.3 and kills the enemy, while
            // 1.1 against 1.0 gives 0.1 and does nothing.
            float heightDif = transform.position.y - @object.transform.position.y;
            if (!(heightDif <= 0.15f)) {
                // The jumpKill message goes to the trigger's parent, so the enemy's receiver must
                // sit one level above this collider. The player is then bounced with 5.5 upward in
                // the direction buffer.
                @object.transform.parent.SendMessage("jumpKill");
                balloonAllowed = true;
                finalDirectionBuffer.y = 5.5f;
            }
        } else if (triggerTag == "buzzA") {
            // emitOnce is broadcast to the trigger and all of its children, so every emitter under
            // the buzz object fires once.
            buzzJumpA(@object);
            @object.BroadcastMessage("emitOnce", string.Empty);
        } else if (triggerTag == "buzzB") {
            buzzJumpB(@object);
            @object.BroadcastMessage("emitOnce", string.Empty);
        } else {
            // Entering a waterTramp trigger ends the handler here with no effect.
            if (triggerTag == "waterTramp") yield break;
            if (triggerTag == "grouper") @object.gameObject.BroadcastMessage("playerEntered"); else if (triggerTag == "destroyTrigger") {
                // The trigger object is deactivated after the message, so a destroyTrigger fires
                // at most once until something reactivates it.
                if (!playerIsDead) {
                    @object.gameObject.BroadcastMessage("destroyObject");
                    @object.gameObject.active = false;
                }
            } else if (triggerTag == "simpleTransformer") setPlayerTransform(@object.transform.parent.parent); else if (triggerTag == "speedUp") StartCoroutine_Auto(speedUpPlayer(@object.transform)); else if (triggerTag == "removeSpeedUp") removeSpeedUp(); else if (triggerTag == "jumper") jumpOf(); else if (triggerTag == "jumperHigh") jumpOfHigh(); else if (triggerTag == "ssUp") shortSpeedUp(); else if (triggerTag == "apple") {
                if (!playerIsDead) {
                    @global.levelG.addApple();
                    @object.gameObject.SendMessage("instObject", @object.transform);
                    sManager.playSound("appleBite");
                }
            } else if (triggerTag == "appleCrate") {
                if (!playerIsDead) {
                    @global.levelG.addAppleCrate();
                    StartCoroutine_Auto(this.fadeItem(@object, true));
                    sManager.playSound("appleBite");
                }
            } else if (triggerTag == "cPotion") {
                // Unlike apples, crates and gems, this branch and aCoin have no playerIsDead
                // check, so they are collected even after death.
                @global.activateCrazyPotionBooster();
                @global.gHud.showCrazyPotionButtonForced();
                StartCoroutine_Auto(this.fadeItem(@object, true));
                @global.sController.playSound("cPotion");
            } else if (triggerTag == "gemA") {
                if (!playerIsDead) {
                    // The tag passed here is the same string as triggerTag. The three gem branches
                    // differ only in the particle index (0, 1, 2); index 3 is used for the bonus
                    // coins below.
                    @global.levelG.addGemByType(@object.gameObject.tag);
                    StartCoroutine_Auto(this.fadeItem(@object, true));
                    @global.showGemPickupParticles(@object.transform.position, 0);
                }
            } else if (triggerTag == "gemB") {
                if (!playerIsDead) {
                    @global.levelG.addGemByType(@object.gameObject.tag);
                    StartCoroutine_Auto(this.fadeItem(@object, true));
                    @global.showGemPickupParticles(@object.transform.position, 1);
                }
            } else if (triggerTag == "gemC") {
                if (!playerIsDead) {
                    @global.levelG.addGemByType(@object.gameObject.tag);
                    StartCoroutine_Auto(this.fadeItem(@object, true));
                    @global.showGemPickupParticles(@object.transform.position, 2);
                }
            } else if (triggerTag == "aCoin") {
                // aCoin raises only the level's coinCount. It does not touch the persistent
                // ResourceManager value, the render counter or the HUD, as the bG branches do.
                @global.levelG.coinCount = @global.levelG.coinCount + 1;
                StartCoroutine_Auto(this.fadeItem(@object, true));
                @global.sController.playSound("coin");
            } else if (triggerTag == "bG_1") {
                // Each bonus coin is counted in three places: the persistent "coinCount" resource,
                // the level's coinCount, and the displayed coinCountRender. Its own bonusGem flag
                // is then set to 1.
                pririTo.Singleton<ResourceManager>.instance.addResourceValue("coinCount", 1);
                @global.levelG.coinCount = @global.levelG.coinCount + 1;
                @global.levelG.coinCountRender = @global.levelG.coinCountRender + 1;
                @global.levelG.bonusGem_1 = 1;
                StartCoroutine_Auto(this.fadeItem(@object, true));
                @global.sController.playSound("coin");
                @global.gHud.updateCoinCount();
                // The in-level collector value of 3 is reported only when the other two flags are
                // already 1. For pickup order 2, 3, 1, only the third pickup passes this check.
                // The same pattern is repeated in bG_2 and bG_3.
                if (@global.levelG.bonusGem_2 == 1 && @global.levelG.bonusGem_3 == 1) pririTo.Singleton<AchievementManager>.instance.setCurrentValue("coinCollectorInLevel", 3);
                @global.levelG.ach_totalCoinCount = @global.levelG.ach_totalCoinCount + 1;
                // The same running total is reported to all three coin achievements, so each one
                // reads whatever threshold it keeps from this single value.
                pririTo.Singleton<AchievementManager>.instance.setCurrentValue("collectTwentyFiveCoins", @global.levelG.ach_totalCoinCount);
                pririTo.Singleton<AchievementManager>.instance.setCurrentValue("collectFiftyCoins", @global.levelG.ach_totalCoinCount);
                pririTo.Singleton<AchievementManager>.instance.setCurrentValue("collectHundredCoins", @global.levelG.ach_totalCoinCount);
                gCodec.createNewTable();
                // The key joins the loaded level index with the coin's suffix. For example, level
                // 7 gives "7c1", and bG_2 and bG_3 write "7c2" and "7c3".
                gCodec.addValue(LevelIndexManager.loadedLevel.ToString() + "c1", 1);
                gCodec.save("sval");
                @global.showGemPickupParticles(@object.transform.position, 3);
            } else if (triggerTag == "bG_2") {
                pririTo.Singleton<ResourceManager>.instance.addResourceValue("coinCount", 1);
                @global.levelG.coinCount = @global.levelG.coinCount + 1;
                @global.levelG.coinCountRender = @global.levelG.coinCountRender + 1;
                @global.levelG.bonusGem_2 = 1;
                StartCoroutine_Auto(this.fadeItem(@object, true));
                @global.sController.playSound("coin");
                @global.gHud.updateCoinCount();
                if (@global.levelG.bonusGem_1 == 1 && @global.levelG.bonusGem_3 == 1) pririTo.Singleton<AchievementManager>.instance.setCurrentValue("coinCollectorInLevel", 3);
                @global.levelG.ach_totalCoinCount = @global.levelG.ach_totalCoinCount + 1;
                pririTo.Singleton<AchievementManager>.instance.setCurrentValue("collectTwentyFiveCoins", @global.levelG.ach_totalCoinCount);
                pririTo.Singleton<AchievementManager>.instance.setCurrentValue("collectFiftyCoins", @global.levelG.ach_totalCoinCount);
                pririTo.Singleton<AchievementManager>.instance.setCurrentValue("collectHundredCoins", @global.levelG.ach_totalCoinCount);
                gCodec.createNewTable();
                gCodec.addValue(LevelIndexManager.loadedLevel.ToString() + "c2", 1);
                gCodec.save("sval");
                @global.showGemPickupParticles(@object.transform.position, 3);
            } else if (triggerTag == "bG_3") {
                pririTo.Singleton<ResourceManager>.instance.addResourceValue("coinCount", 1);
                @global.levelG.coinCount = @global.levelG.coinCount + 1;
                @global.levelG.coinCountRender = @global.levelG.coinCountRender + 1;
                @global.levelG.bonusGem_3 = 1;
                StartCoroutine_Auto(this.fadeItem(@object, true));
                @global.sController.playSound("coin");
                @global.gHud.updateCoinCount();
                if (@global.levelG.bonusGem_1 == 1 && @global.levelG.bonusGem_2 == 1) pririTo.Singleton<AchievementManager>.instance.setCurrentValue("coinCollectorInLevel", 3);
                @global.levelG.ach_totalCoinCount = @global.levelG.ach_totalCoinCount + 1;
                pririTo.Singleton<AchievementManager>.instance.setCurrentValue("collectTwentyFiveCoins", @global.levelG.ach_totalCoinCount);
                pririTo.Singleton<AchievementManager>.instance.setCurrentValue("collectFiftyCoins", @global.levelG.ach_totalCoinCount);
                pririTo.Singleton<AchievementManager>.instance.setCurrentValue("collectHundredCoins", @global.levelG.ach_totalCoinCount);
                gCodec.createNewTable();
                gCodec.addValue(LevelIndexManager.loadedLevel.ToString() + "c3", 1);
                gCodec.save("sval");
                @global.showGemPickupParticles(@object.transform.position, 3);
            } else if (triggerTag == "killer") {
                // In gameplayMode 11, killer and attack triggers are ignored entirely.
                if (gameplayMode != 11) {
                    // The playerKillAble field is only ever set to true in this branch and is
                    // never cleared here. helmetImpact clears it, so a killer arriving while it is
                    // still true kills whatever the object's name is.
                    if (@object.name == "holeKiller") playerKillAble = true;
                    if (@object.name == "Stone") playerKillAble = true;
                    // waterKiller is lethal in every mode except -1.
                    if (@object.name == "waterKiller" && gameplayMode != -1) playerKillAble = true;
                    if (@object.name == "rollKiller") playerKillAble = true;
                    if (@object.name == "rollKillerDest") playerKillAble = true;
                    if (playerKillAble) {
                        // killPlayer runs as its own coroutine, and releaseGrabbedObject is then
                        // called at once without waiting for it. The attack branch uses
                        // lostGrabbedObject instead.
                        StartCoroutine_Auto(killPlayer(@object));
                        releaseGrabbedObject();
                    }
                }
            } else if (triggerTag == "attack") {
                if (gameplayMode != 11) {
                    attackPlayer(@object);
                    lostGrabbedObject();
                }
            } else if (triggerTag == "waterMover") {
                // forwardSpeed stays at 0.25 until OnTriggerExit calls resetPlayerValues for the
                // same tag. waterInteraction is sent with the player position on both entry and
                // exit.
                forwardSpeed = 0.25f;
                @object.BroadcastMessage("waterInteraction", transform.position);
            } else if (triggerTag == "nextLevel") {
                // The finish sequence pauses the game and clears movement state. It then resets
                // the rotations and scale, moves the camera closer, and waits 0.5 s before the
                // sound and another 1 s before the level's levelFinished coroutine, 1.5 s in
                // total.
                if (!playerIsDead) {
                    @object.transform.parent.BroadcastMessage("Play");
                    @object.transform.parent.BroadcastMessage("activate");
                    @global.pauseOn();
                    clearBuffers();
                    resetMainChildRotation();
                    resetPlayerRotation();
                    resetPlayerScale();
                    @global.mCamera.setZoomFactor(45f);
                    @global.mCamera.setAddPitch(5f);
                    playAnimation("levelFinished");
                    // blobDirt is hidden before the finish animation plays.
                    blobDirt.active = false;
                    yield return new UnityEngine.WaitForSeconds(0.5f);
                    sManager.playSound("yeah");
                    yield return new UnityEngine.WaitForSeconds(1f);
                    StartCoroutine_Auto(@global.levelG.levelFinished());
                }
            } else if (triggerTag == "animTrigger") {
                // Both trigger kinds hand the collider to tCom with an empty string. animTrigger
                // passes its GameObject, and textTrigger passes the Collider itself.
                if (!playerIsDead) @global.tCom.startAnim(string.Empty, @object.gameObject);
            } else if (triggerTag == "textTrigger") {
                if (!playerIsDead) @global.tCom.startText(string.Empty, @object);
            } else if (triggerTag == "levelItem") {
                // levelItem freezes input and switches to gameplayMode 8 before the item takes the
                // helmet transform. The plain item branch below sends the same message without
                // pausing.
                if (!playerIsDead) {
                    clearBuffers();
                    @global.inputPause = true;
                    gameplayMode = 8;
                    @object.gameObject.SendMessage("takeItem", currentHelmet.transform);
                }
            } else if (triggerTag == "recordingOn") UnityEngine.Object.Destroy(@object.gameObject); else if (triggerTag == "recordingOff") UnityEngine.Object.Destroy(@object.gameObject); else if (triggerTag == "recordingPauseOn") UnityEngine.Object.Destroy(@object.gameObject); else if (triggerTag == "recordingPauseOff") UnityEngine.Object.Destroy(@object.gameObject); else if (triggerTag == "item") {
                if (!playerIsDead) @object.gameObject.SendMessage("takeItem", currentHelmet.transform);
            } else if (triggerTag == "sTrap") {
                // The scare push is the current velocity times 6, capped at magnitude 5 (a squared
                // length over 25 means a length over 5). For example, a velocity of (2,0,1)
                // becomes (12,0,6), about 13.4, which is clamped to length 5 in the same
                // direction.
                directAcceleration = chController.velocity;
                directAcceleration *= 6f;
                if (!(directAcceleration.sqrMagnitude <= 25)) directAcceleration = UnityEngine.Vector3.ClampMagnitude(directAcceleration, 5f);
                fFriction = 1f;
                sManager.playSound("scare");
                // Friction stays at 1 for one second and is then reset, even if the player has
                // already left the trap, because this coroutine keeps running after the exit.
                yield return new UnityEngine.WaitForSeconds(1f);
                resetForwardFriction();
            } else if (triggerTag == "stickyTransformer") {
                // The player sticks only when stickyMoveLocked is off, honeyTimer is nonzero, and
                // the player is not already in gameplayMode 9. The mode check stops a second
                // sticky trigger from re-attaching the player.
                if (!stickyMoveLocked && honeyTimer != 0 && gameplayMode != 9) {
                    resetPlayerScale();
                    setPlayerTransform(@object.transform.parent);
                    aParent = @object.transform.parent.parent.gameObject;
                    aParentRotator = @object.gameObject;
                    UnityEngine.Quaternion newRotation;
                    newRotation = default(UnityEngine.Quaternion);
                    UnityEngine.Vector3 newLookVector;
                    newLookVector = default(UnityEngine.Vector3);
                    // The new up vector is the player's local position with z dropped, turned by
                    // the rotator's world rotation. It therefore points out from the rotator's
                    // axis toward the player.
                    UnityEngine.Vector3 normVector = transform.localPosition;
                    normVector.z = 0;
                    normVector = aParentRotator.transform.rotation * normVector;
                    UnityEngine.Vector3 lookVectorForward = aParentRotator.transform.TransformDirection(UnityEngine.Vector3.forward);
                    float dotForward = UnityEngine.Vector3.Dot(lookVectorForward, lookDirection);
                    // The forward direction is the rotator's forward or its reverse, whichever is
                    // closer to the current lookDirection. A dot of 0.3 keeps forward, while a dot
                    // of -0.6 or exactly 0 flips it.
                    if (!(dotForward <= 0)) newLookVector = lookVectorForward; else newLookVector = -lookVectorForward;
                    newRotation.SetLookRotation(newLookVector, normVector.normalized);
                    transform.rotation = newRotation;
                    clearBuffers();
                    // Mode 9 marks the stuck state. OnTriggerExit for this tag sets the mode back
                    // to 1 and re-allows the balloon after 0.15 s.
                    gameplayMode = 9;
                    balloonAllowed = false;
                }
            } else if (triggerTag == "mushRoom") {
                // The two mushroom achievements are checked separately, so one pickup adds to each
                // of them that is active. If neither is active, the object stays in the scene.
                if (pririTo.Singleton<AchievementManager>.instance.isAchievementActive("mushRoomCollector")) {
                    UnityEngine.Object.Destroy(@object.transform.parent.gameObject);
                    pririTo.Singleton<AchievementManager>.instance.addCount("mushRoomCollector");
                }
                if (pririTo.Singleton<AchievementManager>.instance.isAchievementActive("mushRoomCollector2")) {
                    UnityEngine.Object.Destroy(@object.transform.parent.gameObject);
                    pririTo.Singleton<AchievementManager>.instance.addCount("mushRoomCollector2");
                }
            } else if (triggerTag == "blueFlower") if (pririTo.Singleton<AchievementManager>.instance.isAchievementActive("flowerCollector")) {
                UnityEngine.Object.Destroy(@object.transform.parent.gameObject);
                pririTo.Singleton<AchievementManager>.instance.addCount("flowerCollector");
            }
        }
    }
    /// <summary>
    /// Runs on every physics step while the overlap lasts. It checks enabled itself, because Unity
    /// sends trigger messages even to disabled behaviours, and it does nothing while gamePause is
    /// set.
    /// </summary>
    public virtual void OnTriggerStay(UnityEngine.Collider @object) {
        if (!enabled) return;
        if (@object.transform.IsChildOf(transform)) return;
        if (!@global.gamePause) {
            UnityEngine.Vector3 pushVector;
            pushVector = default(UnityEngine.Vector3);
            string triggerTag = @object.tag;
            // The dangling else blocks pair up as follows. An attractor named sAttractor takes the
            // first block, any other attractor takes the second, and every other tag falls to the
            // last else.
            if (triggerTag == "attractor") if (@object.gameObject.name == "sAttractor") {
                // sAttractor pulls only while airborne, with strength 14. Other attractors pull
                // only during trampoline jumps (2, last flag true) or crate/SB jumps (2.5, last
                // flag false).
                if (!chController.isGrounded) setHlpDirection(@object, 14f, true, true);
            } else {
                if (playerState == pState.TRAMPJUMPED && !chController.isGrounded) setHlpDirection(@object, 2f, true, true);
                if (playerState == pState.CRATEJUMPED || playerState == pState.SBJUMPED) if (!chController.isGrounded) setHlpDirection(@object, 2.5f, true, false);
            } else {
                int layerMask;
                UnityEngine.RaycastHit hit;
                UnityEngine.Vector3 rayOrigin;
                // This branch acts only while grounded. Because it runs on every step of the
                // overlap, each grounded step inside the trigger repeats the sound, hurt and
                // helmet calls.
                if (triggerTag == "stompAttackOS") {
                    if (chController.isGrounded) {
                        if (gameplayMode == 1) {
                            // The push points horizontally away from the trigger, with its length
                            // taken from the trigger's z scale and its lift from its y scale. For
                            // example, player (2,0,0), trigger (0,0,0) and scale (1,3,4) give
                            // (4,3,0).
                            pushVector = transform.position - @object.transform.position;
                            pushVector.y = 0;
                            pushVector = pushVector.normalized;
                            pushVector *= @object.transform.localScale.z;
                            pushVector.y = @object.transform.localScale.y;
                            pushPlayer(pushVector);
                            balloonAllowed = true;
                        } else if (grabbedObject) releaseGrabbedObject();
                        sManager.playSound("bigPain");
                        if (helmetStatus == 0) hurtPlayer(true, false, 1.5f, 1.5f, false);
                        // helmetImpact does nothing when helmetStatus is 0, so without a helmet
                        // only hurtPlayer applies. With a helmet, only the impact applies.
                        helmetImpact(1);
                    }
                } else if (triggerTag == "mSpeedUp") {
                    // Both values are rewritten on every step inside the trigger, holding the
                    // forward buffer at 25 for the whole overlap.
                    finalDirectionBuffer.z = 25;
                    fFriction = 1.5f;
                } else if (triggerTag == "transformer") {
                    // Mask 1024 is bit 10, so the ray sees only layer 10. It starts at height 500
                    // straight above the player and reaches down to -500.
                    layerMask = 1024;
                    hit = default(UnityEngine.RaycastHit);
                    rayOrigin = transform.position;
                    rayOrigin.y = 500;
                    // The player is attached only when the surface below belongs to this trigger.
                    // That is, the hit's grandparent must have the same name as the trigger's
                    // parent, and each parent link is checked for null before its name is read.
                    if (UnityEngine.Physics.Raycast(rayOrigin, -UnityEngine.Vector3.up, out hit, 1000f, layerMask) && hit.transform.parent != null && hit.transform.parent.parent != null && hit.transform.parent.parent.name == @object.gameObject.transform.parent.name) {
                        // The stored name lets OnTriggerExit ignore exits from transformers the
                        // player is not currently attached to.
                        currentTransformerName = hit.transform.parent.parent.name;
                        setPlayerTransform(@object.transform);
                        if (honeyTimer != 0) gravityActive = false;
                    }
                } else if (triggerTag == "stickyTransformer") if (!stickyMoveLocked && !(honeyTimer > 0)) directAcceleration = @object.transform.parent.parent.right * -5.5f - UnityEngine.Vector3.up * 3f;
            }
        }
    }
    public virtual System.Collections.IEnumerator OnTriggerExit(UnityEngine.Collider @object) {
        // Exits that arrive while gamePause is set are not handled, so the matching release or
        // reset for that trigger does not run.
        if (!@global.gamePause) {
            string triggerTag = @object.tag;
            if (triggerTag == "simpleTransformer") {
                resetPlayerRotation();
                releasePlayerTransform();
            } else if (triggerTag == "transformer") {
                // Leaving an overlapping transformer other than the stored one keeps the current
                // attachment.
                if (currentTransformerName == @object.gameObject.transform.parent.name) {
                    resetPlayerRotation();
                    releasePlayerTransform();
                }
            } else if (triggerTag == "stickyTransformer") {
                // The sticky exit releases the transform before resetting rotation, which is the
                // reverse of the other transformer exits. The balloon is allowed again only after
                // a 0.15 s wait.
                releasePlayerTransform();
                resetPlayerRotation();
                gameplayMode = 1;
                yield return new UnityEngine.WaitForSeconds(0.15f);
                balloonAllowed = true;
            } else if (triggerTag == "waterMover") {
                resetPlayerValues();
                @object.BroadcastMessage("waterInteraction", transform.position);
            }
        }
    }
    public virtual void initTransporter(UnityEngine.Collider @object) {
        // The transporter is found by string name on the root of the collider's hierarchy. The
        // as-cast leaves aTransporter null when no such component exists.
        UnityEngine.GameObject rootObject = @object.transform.root.gameObject;
        aTransporter = rootObject.GetComponent("transporter") as transporter;
    }
    /// <summary>
    /// Input stays paused for the whole 0.75 s entry. The player first hops toward the transporter,
    /// and after 0.25 s snaps onto it, is attached to pObject, and turns to face opposite the
    /// camera target.
    /// </summary>
    public virtual System.Collections.IEnumerator stTriggered(UnityEngine.GameObject @object, UnityEngine.GameObject pObject, SpeedTransporter sTransporter) {
        @global.inputPause = true;
        clearBuffers();
        // The look point uses the player's own height, so LookAt turns the player only around the
        // vertical axis.
        UnityEngine.Vector3 lookVec = new UnityEngine.Vector3(@object.transform.position.x, transform.position.y, @object.transform.position.z);
        transform.LookAt(lookVec);
        resetMainChildRotation();
        UnityEngine.Vector3 distVec = @object.transform.position - transform.position;
        // The hop scales with distance. For example, 2 units away gives 10 up and 7 forward in the
        // direction buffer.
        finalDirectionBuffer.y = 5f * distVec.magnitude;
        finalDirectionBuffer.z = 3.5f * distVec.magnitude;
        // The transporter's colliders are disabled before the hop, and the camera is switched to
        // the transporter's values and target.
        sTransporter.disableColliders();
        @global.mCamera.setSpeedTransValues();
        @global.mCamera.setTarget(sTransporter.camTarget.transform);
        yield return new UnityEngine.WaitForSeconds(0.25f);
        gameplayMode = 6;
        playAnimation("freeze");
        transform.position = @object.transform.position;
        setPlayerTransform(pObject.transform);
        sTransporter.activateTransporter();
        setLookAtDirection(-sTransporter.camTarget.transform.forward, 12f);
        yield return new UnityEngine.WaitForSeconds(0.5f);
        @global.inputPause = false;
    }
    /// <summary>
    /// Normal exit from a speed transporter. The player takes the exit object's rotation, gets a
    /// small hop of 5.5 up and 2 forward, returns to mode 1, and the camera values and target are
    /// restored.
    /// </summary>
    public virtual void stRelease(UnityEngine.GameObject @object) {
        clearBuffers();
        transform.rotation = @object.transform.rotation;
        playerDirection.y = 5.5f;
        playerDirection.z = 2f;
        releasePlayerTransform();
        gameplayMode = 1;
        @global.mCamera.resetCamValues();
        @global.mCamera.setTarget(mainRotation.transform);
    }
    public virtual void stCrashed(UnityEngine.GameObject @object) {
        clearBuffers();
        transform.rotation = @object.transform.rotation;
        // The crash knocks the player back against the object's forward with strength 10 and up
        // with 12. Unlike stRelease, it does not call resetCamValues.
        directAcceleration = -@object.transform.forward * 10f;
        directAcceleration.y = 12f;
        releasePlayerTransform();
        gameplayMode = 1;
        @global.mCamera.setTarget(mainRotation.transform);
        @global.sController.playSound("transImpact");
    }
    /// <summary>
    /// Three outcomes are possible. With no helmet on the last health point outside crazy mode, a
    /// lethal animation plays. With no helmet otherwise, a pain bounce plays. With a helmet, the
    /// hit goes to the helmet.
    /// </summary>
    public virtual void playTrapAnim(UnityEngine.Collider @object) {
        UnityEngine.GameObject trapObject = @object.gameObject;
        trapKiller trap = trapObject.GetComponent(typeof(trapKiller)) as trapKiller;
        int killAnimation = trap.killAnimation;
        // Health at or below 1 means this hit is the last one, unless crazyModus is active.
        if (helmetStatus == 0) if (@global.levelG.health <= 1 && !@global.crazyModus) {
            float randomValue;
            if (killAnimation == -1) {
                randomValue = UnityEngine.Random.Range(0f, 1f);
                killAnimation = (int)UnityEngine.Mathf.Round(randomValue);
            }
            killAnimation = 1;
            // In variant 0 the player is moved onto the trap's x and z, keeping its height, and
            // both the visible model and staticPlayer are hidden.
            if (killAnimation == 0) {
                @object.gameObject.SendMessage("triggerObject");
                sManager.playSound("bigPain");
                float trapX = @object.transform.position.x;
                UnityEngine.Vector3 trapPosition = transform.position;
                trapPosition.x = trapX;
                transform.position = trapPosition;
                float trapZ = @object.transform.position.z;
                trapPosition = transform.position;
                trapPosition.z = trapZ;
                transform.position = trapPosition;
                clearBuffers();
                mainChildRenderer.enabled = false;
                staticPlayer.active = false;
                hurtPlayer(true, true, 1f, 2f, true);
            } else if (killAnimation == 1) {
                @object.gameObject.SendMessage("triggerObject");
                sManager.playSound("bigPain");
                clearBuffers();
                @global.inputPause = true;
                resetMainChildRotation();
                // In variant 1 the player is thrown along the trap's forward with strength 6 while
                // input is paused.
                directAcceleration = trapObject.transform.TransformDirection(UnityEngine.Vector3.forward) * 6f;
                hurtPlayer(true, true, 1.5f, 1.5f, false);
            }
        } else {
            @object.gameObject.SendMessage("triggerObject");
            sManager.playSound("pain");
            finalDirectionBuffer.y = 5.5f;
            hurtPlayer(true, false, 1.5f, 1.5f, false);
        } else {
            @object.gameObject.SendMessage("triggerObject");
            sManager.playSound("hImpact");
            finalDirectionBuffer.y = 4.5f;
            helmetImpact(1);
        }
    }
    /// <summary>
    /// A laser hit costs the helmet 3 points, against 1 for most other traps.
    /// </summary>
    public virtual void playLaserTrapAnim(UnityEngine.Collider @object) {
        if (helmetStatus == 0) {
            sManager.playSound("bigPain");
            clearBuffers();
            hurtPlayer(true, false, 1f, 2f, false);
        } else {
            sManager.playSound("hImpact");
            finalDirectionBuffer.y = 4.5f;
            helmetImpact(3);
        }
    }
    public virtual void playCrashAnim(UnityEngine.Collider @object, bool protectAble) {
        // Crashes apply only while speedUp is set. With protectAble true, any helmet prevents the
        // crash entirely and the helmet takes no damage.
        if (!speedUp) return;
        if (protectAble && helmetStatus != 0) return;
        float randomValue = UnityEngine.Random.Range(0f, 1f);
        float crashVariant = UnityEngine.Mathf.Round(randomValue);
        crashVariant = 0;
        if (crashVariant == 0) {
            sManager.playSound("bigPain");
            clearBuffers();
            resetPlayerScale();
            resetMainChildRotation();
            hurtPlayer(false, true, 1f, 2f, true);
        }
    }
    public virtual void playRohrAnim(UnityEngine.Collider @object) {
        if (helmetStatus == 0) {
            sManager.playSound("bigPain");
            clearBuffers();
            @global.inputPause = true;
            hurtPlayer(true, false, 1.5f, 1.5f, false);
        } else {
            sManager.playSound("hImpact");
            finalDirectionBuffer.y = 4.5f;
            helmetImpact(1);
        }
    }
    /// <summary>
    /// No helmet check is made here. The hit always pauses input and hurts the player.
    /// </summary>
    public virtual void playRotAnim(UnityEngine.Collider @object) {
        @global.inputPause = true;
        gameplayMode = 1;
        clearBuffers();
        // A stored nonzero impactVector is used once and then cleared. Otherwise the object's
        // forward is scaled by 20, 30 and 20; for example, (0.6,0.8,0) becomes (12,24,0).
        if (impactVector.x == 0 && impactVector.y == 0 && impactVector.z == 0) {
            UnityEngine.Vector3 hitDirection = @object.transform.TransformDirection(UnityEngine.Vector3.forward);
            hitDirection.x = hitDirection.x * 20;
            hitDirection.y = hitDirection.y * 30;
            hitDirection.z = hitDirection.z * 20;
            directAcceleration = hitDirection;
        } else {
            directAcceleration = impactVector;
            impactVector = UnityEngine.Vector3.zero;
        }
        sManager.playSound("bigPain");
        hurtPlayer(false, true, 1f, 1f, false);
    }
    public virtual void playTrimmAnim(UnityEngine.Collider @object) {
        // The trimmKiller component is read from the collider's parent, not from the collider
        // itself.
        UnityEngine.GameObject parentObject = @object.transform.parent.gameObject;
        if (helmetStatus == 0) {
            trimmKiller trimmer = parentObject.GetComponent(typeof(trimmKiller)) as trimmKiller;
            int deathVariant;
            deathVariant = default(int);
            if (@global.levelG.health <= 1 && !@global.crazyModus) {
                UnityEngine.Vector3 hitVector;
                hitVector = default(UnityEngine.Vector3);
                deathVariant = UnityEngine.Random.Range(0, 2);
                if (deathVariant == 0) {
                    // In variant 0 the player is parented to the collider so it moves with it,
                    // while the camera, input and game are paused.
                    transform.parent = @object.transform;
                    sManager.playSound("twist");
                    @global.mCamera.camActive = false;
                    @global.inputPause = true;
                    @global.gamePause = true;
                    hurtPlayer(true, true, 1f, 1f, false);
                } else if (deathVariant == 1) {
                    clearBuffers();
                    // In variant 1 the player is thrown 20 units along the trimmer's baseRotation
                    // forward, and camera follow is turned off.
                    hitVector = trimmer.baseRotation * UnityEngine.Vector3.forward * 20f;
                    directAcceleration = hitVector;
                    sManager.playSound("bigPain");
                    @global.mCamera.followActive = false;
                    @global.inputPause = true;
                    gameplayMode = 1;
                    hurtPlayer(true, true, 1f, 1f, false);
                } else if (deathVariant == 2) {
                    hitVector = transform.position - @object.transform.position;
                    clearBuffers();
                    hitVector.y = hitVector.y + 1.25f;
                    hitVector.x = hitVector.x * UnityEngine.Random.Range(15, 30);
                    hitVector.y = hitVector.y * UnityEngine.Random.Range(10, 12);
                    hitVector.z = hitVector.z * UnityEngine.Random.Range(15, 30);
                    directAcceleration = hitVector;
                    sManager.playSound("bigPain");
                    @global.mCamera.followActive = false;
                    @global.inputPause = true;
                    gameplayMode = 1;
                    hurtPlayer(true, true, 1f, 1f, false);
                }
            } else {
                // A non-lethal hit pushes the player away from the trigger using directionHit with
                // 4 and 4, with or without a helmet.
                directionHit(@object.transform, 4f, 4f);
                sManager.playSound("pain");
                hurtPlayer(true, false, 1f, 1f, false);
            }
        } else {
            directionHit(@object.transform, 4f, 4f);
            sManager.playSound("hImpact");
            helmetImpact(1);
        }
    }
    public virtual void playFlameAnim() {
        // No helmet check is made, so flames always hurt the player.
        hurtPlayer(true, false, 1f, 1.5f, true);
    }
    /// <summary>
    /// The helmet is removed whatever its remaining points. Unlike helmetImpact, this does not add
    /// to the helmetWaster count.
    /// </summary>
    public virtual void destroyHelmet() {
        if (helmetStatus > 0) {
            helmetStatus = 0;
            currentHelmet.active = false;
            @global.levelG.resetObjectsInstant();
            UnityEngine.Object.Instantiate(currentHelmetDest, currentHelmet.transform.position, currentHelmet.transform.rotation);
        }
    }
    /// <summary>
    /// The force is subtracted and the result clamped at 0. For example, status 2 and force 3 gives
    /// -1, then 0, and the helmet breaks; status 3 and force 1 leaves 2. Nothing happens when the
    /// helmet is already at 0.
    /// </summary>
    public virtual void helmetImpact(int impactForce) {
        if (helmetStatus > 0) {
            helmetStatus -= impactForce;
            if (helmetStatus <= 0) {
                helmetStatus = 0;
                currentHelmet.active = false;
                @global.levelG.resetObjectsInstant();
                UnityEngine.Object.Instantiate(currentHelmetDest, currentHelmet.transform.position, currentHelmet.transform.rotation);
                pririTo.Singleton<AchievementManager>.instance.addCount("helmetWaster");
            }
            // Every helmet hit, including the breaking one, clears playerKillAble and sets
            // hurtTimer to 0.6.
            playerKillAble = false;
            hurtTimer = 0.6f;
            // The level's helmetStatus, which is separate from the player's field, chooses the
            // stone effect (2) or the shock effect (3). They share a 1 s cooldown: an impact at
            // t=10 spawns an effect, t=10.8 does not, and t=11.2 does.
            if (@global.levelG.helmetStatus == 2 && !(UnityEngine.Time.time <= helmetBackAttackTime + 1f)) {
                UnityEngine.GameObject stoneImpact = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(helmetStoneImpactType, transform.position, UnityEngine.Quaternion.identity);
                stoneImpact.transform.parent = transform;
                helmetBackAttackTime = UnityEngine.Time.time;
            }
            if (@global.levelG.helmetStatus == 3 && !(UnityEngine.Time.time <= helmetBackAttackTime + 1f)) {
                UnityEngine.GameObject shockImpact = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(helmetShockImpactType, transform.position, UnityEngine.Quaternion.identity);
                shockImpact.transform.parent = transform;
                helmetBackAttackTime = UnityEngine.Time.time;
            }
        }
    }
    public virtual void addLife() {
        // One health costs 5 apples. For example, 7 apples with health 2 of 3 becomes 2 apples and
        // health 3. At full health nothing changes and the apples are kept.
        if (@global.levelG.appleCount >= 5) {
            if (@global.levelG.health < @global.levelG.maxHealth) {
                @global.levelG.health = @global.levelG.health + 1;
                @global.levelG.appleCount = @global.levelG.appleCount - 5;
                @global.gHud.setHudHeader(@global.levelG.health);
            }
        } else @global.tCom.startAnim("c,0", (UnityEngine.GameObject)null);
    }
    /// <summary>
    /// Without a helmet, the camera is stopped and the player is hurt. With a helmet, the helmet
    /// instead loses 3 points.
    /// </summary>
    public virtual void explodePlayerInstant() {
        if (helmetStatus == 0) {
            @global.mCamera.camActive = false;
            hurtPlayer(true, true, 1f, 1f, false);
        } else helmetImpact(3);
    }
}
