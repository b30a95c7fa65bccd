/*
 * Reacts to the player's trigger volumes: OnTriggerEnter dispatches on the other collider's tag to
 * jumps, kills, pickups, achievement updates, level completion and transporter attachment.
 * OnTriggerExit undoes the attachment and water effects when the player leaves those volumes.
 * enterTransformModeSimple is a timed sequence that locks input, launches the player toward a
 * transporter object and then parents the player to it. All three share the controller's state,
 * mainly gameplayMode, the direction buffers, balloonAllowed and playerIsDead, and talk to the
 * rest of the game through @global and singleton managers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]

public partial class playerController : MonoBehaviour {
    /// <summary>
    /// Unity runs this message as a coroutine because it returns IEnumerator, so cases that yield
    /// (nextLevel, sTrap) can wait without blocking other cases or frames.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider col)
    {
        // IsChildOf is also true for the transform itself, so triggers on the player or any of its
        // children are ignored entirely.
        if (!col.transform.IsChildOf(transform))
        {
            switch (col.tag)
            {
                case "trampolin":
                    StartCoroutine(trampolinJump(col));
                    break;
                case "megaTrampolin":
                    StartCoroutine(megaTrampolinJump(col));
                    break;
                case "enemyBS":
                    {
                        // The enemy only dies when stomped from above, e.g. player y 2.3 and enemy
                        // y 2.0 gives 0.3, which passes the 0.15 threshold; a side hit gives a
                        // smaller or negative value and is ignored here.
                        float heightKill = transform.position.y - col.transform.position.y;
                        if (heightKill > 0.15f)
                        {
                            // The message goes to the enemy's parent, not the trigger object, so
                            // the trigger is expected to sit under the enemy root.
                            col.transform.parent.SendMessage("jumpKill");
                            balloonAllowed = true;
                            // Setting the vertical buffer bounces the player up after the stomp,
                            // and balloonAllowed is re-enabled for that airborne phase.
                            finalDirectionBuffer.y = 5.5f;
                        }
                    }
                    break;
                case "buzzA":
                    buzzJumpA(col);
                    // The string argument is empty; the receiving components only need the call
                    // itself to emit once.
                    col.BroadcastMessage("emitOnce", "");
                    break;
                case "buzzB":
                    buzzJumpB(col);
                    col.BroadcastMessage("emitOnce", "");
                    break;
                case "waterTramp":
                    {
                    }
                    break;
                //grouper
                case "grouper":
                    {
                        col.gameObject.BroadcastMessage("playerEntered");
                    }
                    break;
                case "destroyTrigger":
                    {
                        // A dead player cannot trigger destruction; after broadcasting, the
                        // trigger object is deactivated so it stops firing.
                        if (playerIsDead == false)
                        {
                            col.gameObject.BroadcastMessage("destroyObject");
                            col.gameObject.active = false;
                        }
                    }
                    break;

                //transporters
                case "simpleTransformer":
                    {
                        // The player is attached to the grandparent of the trigger, so this
                        // trigger must be nested two levels below the moving transform;
                        // OnTriggerExit releases it again.
                        setPlayerTransform(col.transform.parent.parent);
                    }
                    break;

                //speedTransporter
                case "speedUp":
                    {
                        StartCoroutine(speedUpPlayer(col.transform));
                    }
                    break;
                case "removeSpeedUp":
                    {
                        removeSpeedUp();
                    }
                    break;

                case "jumper":
                    {
                        jumpOf();
                    }
                    break;
                case "jumperHigh":
                    {
                        jumpOfHigh();
                    }
                    break;
                case "ssUp":
                    {
                        shortSpeedUp();
                    }
                    break;
                case "apple":
                    {
                        if (!playerIsDead)
                        {
                            // The apple pickup is blocked while dead; the apple object receives
                            // its own transform through instObject.
                            @global.levelG.addApple();
                            col.gameObject.SendMessage("instObject", col.transform);
                            sManager.playSound("appleBite");
                        }
                    }
                    break;
                case "appleCrate":
                    {
                        if (!playerIsDead)
                        {
                            @global.levelG.addAppleCrate();
                            StartCoroutine(fadeItem(col, true));
                            sManager.playSound("appleBite");
                        }
                    }
                    break;
                case "cPotion":
                    {
                        // Unlike the apple and gem cases, this pickup has no playerIsDead check
                        // and always activates the booster and forces the HUD button visible.
                        @global.activateCrazyPotionBooster();
                        @global.gHud.showCrazyPotionButtonForced();
                        StartCoroutine(fadeItem(col,true));
                        @global.sController.playSound("cPotion");
                        break;

                    }
                //gems   
                case "gemA":
                    {
                        if (playerIsDead == false)
                        {
                            // The collider's tag (gemA, gemB or gemC) is passed as the gem type,
                            // and the particle index 0, 1 or 2 mirrors that tag; the three gem
                            // cases differ only in that index.
                            @global.levelG.addGemByType(col.gameObject.tag);

                            StartCoroutine(fadeItem(col,true));
                            @global.showGemPickupParticles(col.transform.position, 0);
                        }
                    }
                    break;
                case "gemB":
                    {
                        if (playerIsDead == false)
                        {
                            @global.levelG.addGemByType(col.gameObject.tag);

                            StartCoroutine(fadeItem(col,true));
                            @global.showGemPickupParticles(col.transform.position, 1);
                        }
                    }
                    break;
                case "gemC":
                    {
                        if (playerIsDead == false)
                        {
                            @global.levelG.addGemByType(col.gameObject.tag);

                            StartCoroutine(fadeItem(col,true));
                            @global.showGemPickupParticles(col.transform.position, 2);
                        }
                    }
                    break;
                //coins
                case "aCoin":
                    {
                        // Plain coins only bump the level counter; they do not update
                        // coinCountRender, the resource manager or the HUD as the bonus gems do.
                        @global.levelG.coinCount += 1;

                        StartCoroutine(fadeItem(col,true));
                        @global.sController.playSound("coin");
                    }
                    break;
                //bonusGem
                case "bG_1":
                    {
                        // Each bonus gem counts as one coin in three places: the persistent
                        // resource value, the level count and the rendered count, and sets its own
                        // bonusGem flag to 1.
                        pririTo.Singleton<ResourceManager>.instance.addResourceValue("coinCount", 1);
                        @global.levelG.coinCount += 1;
                        @global.levelG.coinCountRender += 1;
                        @global.levelG.bonusGem_1 = 1;

                        StartCoroutine(fadeItem(col,true));
                        @global.sController.playSound("coin");
                        @global.gHud.updateCoinCount();
                        // The level achievement is set only when this gem completes the set, i.e.
                        // the other two flags were already 1; collecting them in any order reaches
                        // it on the third.
                        if (@global.levelG.bonusGem_2 == 1 && @global.levelG.bonusGem_3 == 1)
                            pririTo.Singleton<AchievementManager>.instance.setCurrentValue("coinCollectorInLevel", 3);



                        @global.levelG.ach_totalCoinCount += 1;
                        // The same running total feeds all three coin-count achievements, so the
                        // achievement manager is expected to compare it against each goal.
                        pririTo.Singleton<AchievementManager>.instance.setCurrentValue("collectTwentyFiveCoins", @global.levelG.ach_totalCoinCount);
                        pririTo.Singleton<AchievementManager>.instance.setCurrentValue("collectFiftyCoins", @global.levelG.ach_totalCoinCount);
                        pririTo.Singleton<AchievementManager>.instance.setCurrentValue("collectHundredCoins", @global.levelG.ach_totalCoinCount);

                        //ach cache
                        gCodec.createNewTable();
                        // The saved key is the loaded level followed by the gem's suffix, e.g. a
                        // loadedLevel of 4 gives "4c1"; a new table is created, this one value
                        // added, and the table saved under "sval".
                        gCodec.addValue((LevelIndexManager.loadedLevel + "c1"), 1);
                        gCodec.save("sval");

                        // Particle index 3 is shared by all three bonus gems.
                        @global.showGemPickupParticles(col.transform.position, 3);

                    }
                    break;

                case "bG_2":
                    {
                        // Same steps as bG_1, with flag and key suffix 2; the completion check
                        // tests flags 1 and 3.
                        pririTo.Singleton<ResourceManager>.instance.addResourceValue("coinCount", 1);
                        @global.levelG.coinCount += 1;
                        @global.levelG.coinCountRender += 1;
                        @global.levelG.bonusGem_2 = 1;

                        StartCoroutine(fadeItem(col,true));
                        @global.sController.playSound("coin");
                        @global.gHud.updateCoinCount();
                        if (@global.levelG.bonusGem_1 == 1 && @global.levelG.bonusGem_3 == 1)
                            pririTo.Singleton<AchievementManager>.instance.setCurrentValue("coinCollectorInLevel", 3);

                        @global.levelG.ach_totalCoinCount += 1;
                        pririTo.Singleton<AchievementManager>.instance.setCurrentValue("collectTwentyFiveCoins", @global.levelG.ach_totalCoinCount);
                        pririTo.Singleton<AchievementManager>.instance.setCurrentValue("collectFiftyCoins", @global.levelG.ach_totalCoinCount);
                        pririTo.Singleton<AchievementManager>.instance.setCurrentValue("collectHundredCoins", @global.levelG.ach_totalCoinCount);

                        //ach cache
                        gCodec.createNewTable();
                        gCodec.addValue((LevelIndexManager.loadedLevel + "c2"), 1);
                        gCodec.save("sval");

                        @global.showGemPickupParticles(col.transform.position, 3);
                    }
                    break;

                case "bG_3":
                    {
                        // Same steps as bG_1, with flag and key suffix 3; the completion check
                        // tests flags 1 and 2.
                        pririTo.Singleton<ResourceManager>.instance.addResourceValue("coinCount", 1);
                        @global.levelG.coinCount += 1;
                        @global.levelG.coinCountRender += 1;
                        @global.levelG.bonusGem_3 = 1;

                        StartCoroutine(fadeItem(col,true));
                        @global.sController.playSound("coin");
                        @global.gHud.updateCoinCount();
                        if (@global.levelG.bonusGem_1 == 1 && @global.levelG.bonusGem_2 == 1)
                            pririTo.Singleton<AchievementManager>.instance.setCurrentValue("coinCollectorInLevel", 3);



                        @global.levelG.ach_totalCoinCount += 1;
                        pririTo.Singleton<AchievementManager>.instance.setCurrentValue("collectTwentyFiveCoins", @global.levelG.ach_totalCoinCount);
                        pririTo.Singleton<AchievementManager>.instance.setCurrentValue("collectFiftyCoins", @global.levelG.ach_totalCoinCount);
                        pririTo.Singleton<AchievementManager>.instance.setCurrentValue("collectHundredCoins", @global.levelG.ach_totalCoinCount);

                        //ach cache
                        gCodec.createNewTable();
                        gCodec.addValue((LevelIndexManager.loadedLevel + "c3"), 1);
                        gCodec.save("sval");

                        @global.showGemPickupParticles(col.transform.position, 3);
                    }

                    break;

                    
                case "killer":
                    {
                        // Killers are ignored until the game has left the ReadyForStart mode.
                        if (gameplayMode != (int)GameplayModes.ReadyForStart)
                        {
                            // Only these collider names set playerKillAble; waterKiller is skipped
                            // while in GroundMode, so the player can touch water on the ground
                            // without dying.
                            if (col.name == "holeKiller")
                                playerKillAble = true;

                            if (col.name == "Stone")
                                playerKillAble = true;
                            if (col.name == "waterKiller" && gameplayMode != (int)GameplayModes.GroundMode)
                                playerKillAble = true;

                            if (col.name == "rollKiller")
                            {
                                playerKillAble = true;
                            }

                            if (col.name == "rollKillerDest")
                            {
                                playerKillAble = true;
                            }

                            // playerKillAble is only set to true in this method, so whatever value
                            // it already held is also tested here.
                            if (playerKillAble == true)
                            {
                                StartCoroutine(killPlayer(col));
                                // Any grabbed object is released once the kill coroutine has been
                                // started.
                                releaseGrabbedObject();
                            }
                        }

                    }
                    break;
                case "attack":
                    {
                        if (gameplayMode != (int)GameplayModes.ReadyForStart)
                        {
                            // An attack hit loses the grabbed object through lostGrabbedObject,
                            // unlike a kill, which calls releaseGrabbedObject.
                            attackPlayer(col);
                            lostGrabbedObject();
                        }
                    }
                    break;
                //waterMover
                case "waterMover":
                    {
                        // The forward speed is lowered while inside the water mover; OnTriggerExit
                        // restores values through resetPlayerValues.
                        forwardSpeed = 0.25f;
                        col.BroadcastMessage("waterInteraction", transform.position);
                    }
                    break;
                case "nextLevel":
                    {
                        if (!playerIsDead)
                        {
                            col.transform.parent.BroadcastMessage("Play");
                            col.transform.parent.BroadcastMessage("activate");
                            // The game is paused and the player's buffers, rotation and scale are
                            // reset before the finish animation, so no leftover motion carries
                            // into it.
                            @global.pauseOn();
                            clearBuffers();
                            resetMainChildRotation();
                            resetPlayerRotation();
                            resetPlayerScale();
                            @global.mCamera.setZoomFactor(45);
                            @global.mCamera.setAddPitch(5);
                            playAnimation("levelFinished");
                            blobDirt.active = false;
                            // Timed sequence: 0.5 s after the finish animation starts the sound
                            // plays, and 1 s later the level's finish coroutine is started, 1.5 s
                            // after the trigger.
                            yield return new WaitForSeconds(0.5f);
                            sManager.playSound("yeah");
                            yield return new WaitForSeconds(1);
                            StartCoroutine(@global.levelG.levelFinished());
                        }
                    }
                    break;
                case "animTrigger":
                    {
                        if (!playerIsDead)
                            @global.tCom.startAnim("", col.gameObject);
                    }
                    break;
                case "textTrigger":
                    {
                        if (!playerIsDead)
                            @global.tCom.startText("", col);
                    }
                    break;
                case "levelItem":
                    {
                        if (!playerIsDead)
                        {
                            clearBuffers();
                            @global.inputPause = true;
                            // Input is paused and the mode switched to LevelItem before the item
                            // receives the helmet transform, so the player cannot move while the
                            // item is taken.
                            gameplayMode = (int)GameplayModes.LevelItem;
                            col.gameObject.SendMessage("takeItem", currentHelmet.transform);
                        }
                    }
                    break;
                case "recordingOn":
                    {
                        // The four recording tags only remove their trigger object, so each fires
                        // once.
                        Destroy(col.gameObject);
                    }
                    break;

                case "recordingOff":
                    {
                        Destroy(col.gameObject);
                    }
                    break;

                case "recordingPauseOn":
                    {
                        Destroy(col.gameObject);
                    }
                    break;

                case "recordingPauseOff":
                    {
                        Destroy(col.gameObject);
                    }
                    break;

                case "item":
                    {
                        if (!playerIsDead)
                            col.gameObject.SendMessage("takeItem", currentHelmet.transform);
                    }
                    break;
                case "sTrap":
                    {
                        // The current velocity is scaled by 6 and capped at length 5: sqrMagnitude
                        // above 25 means length above 5, e.g. velocity (1,0,0.5) becomes (6,0,3),
                        // squared length 45, clamped to length 5.
                        directAcceleration = chController.velocity;
                        directAcceleration *= 6;
                        if (directAcceleration.sqrMagnitude > 25)
                            directAcceleration = Vector3.ClampMagnitude(directAcceleration, 5);

                        // Friction is set to 1 for one second, after which resetForwardFriction
                        // restores it; the scare sound plays at the start.
                        fFriction = 1;
                        sManager.playSound("scare");

                        yield return new WaitForSeconds(1);
                        resetForwardFriction();
                    }
                    break;
                case "stickyTransformer":
                    {
                        // Attachment needs the sticky lock off, a non-zero honeyTimer and a mode
                        // other than SpeedTransBasic; since this case sets that mode, a second
                        // sticky trigger cannot re-attach until OnTriggerExit resets it.
                        if (stickyMoveLocked == false && honeyTimer != 0 && gameplayMode != (int)GameplayModes.SpeedTransBasic)
                        {
                            resetPlayerScale();
                            setPlayerTransform(col.transform.parent);
                            // aParent is the rotator's grandparent and aParentRotator the trigger
                            // itself, while the player is parented to the trigger's parent.
                            aParent = col.transform.parent.parent.gameObject;
                            aParentRotator = col.gameObject;

                            Quaternion tQ = new Quaternion();
                            Vector3 lookDirectionLocal = new Vector3();
                            // The player's local offset with z removed, rotated into world space,
                            // becomes the up vector, so the player stands outward from the
                            // rotator's axis.
                            Vector3 tempPosition = transform.localPosition;
                            tempPosition.z = 0;
                            tempPosition = aParentRotator.transform.rotation * tempPosition;

                            Vector3 rDirection = aParentRotator.transform.TransformDirection(Vector3.forward);
                            // The forward direction is whichever of the rotator's forward or its
                            // reverse lies within 90 degrees of lookDirection, e.g. a dot of -0.4
                            // picks the reversed axis, so attaching never turns the player around.
                            float dot = Vector3.Dot(rDirection, lookDirection);
                            if (dot > 0)
                                lookDirectionLocal = rDirection;
                            else
                                lookDirectionLocal = -rDirection;

                            tQ.SetLookRotation(lookDirectionLocal, tempPosition.normalized);
                            transform.rotation = tQ;
                            clearBuffers();
                            gameplayMode = (int)GameplayModes.SpeedTransBasic;
                            // balloonAllowed stays off while attached; OnTriggerExit turns it back
                            // on 0.15 s after release.
                            balloonAllowed = false;
                        }
                    }
                    break;
                case "mushRoom":
                    {
                        if (pririTo.Singleton<AchievementManager>.instance.isAchievementActive("mushRoomCollector") == true)
                        {
                            Destroy(col.transform.parent.gameObject);
                            pririTo.Singleton<AchievementManager>.instance.addCount("mushRoomCollector");
                        }
                        if (pririTo.Singleton<AchievementManager>.instance.isAchievementActive("mushRoomCollector2") == true)
                        {
                            Destroy(col.transform.parent.gameObject);
                            pririTo.Singleton<AchievementManager>.instance.addCount("mushRoomCollector2");
                        }
                    }
                    break;
                case "blueFlower":
                    {
                        if (pririTo.Singleton<AchievementManager>.instance.isAchievementActive("flowerCollector") == true)
                        {
                            Destroy(col.transform.parent.gameObject);
                            pririTo.Singleton<AchievementManager>.instance.addCount("flowerCollector");
                        }
                    }
                    break;

            }
        }
    }

    IEnumerator OnTriggerExit(Collider col)
    {
        // Leaving a trigger while the game is paused is ignored, so the attachment and water state
        // are kept.
        if (!@global.gamePause)
        {
            switch (col.tag)
            {
                case "simpleTransformer":
                    {
                        resetPlayerRotation();
                        releasePlayerTransform();
                    }
                    break;
                case "transformer":
                    {
                        // The release only happens if this is the transformer the player is
                        // currently attached to, compared by the parent's name.
                        if (currentTransformerName == col.gameObject.transform.parent.name)
                        {
                            resetPlayerRotation();
                            releasePlayerTransform();
                        }
                    }
                    break;
                case "stickyTransformer":
                    {
                        releasePlayerTransform();
                        resetPlayerRotation();
                        // The mode returns to Default at once, but the balloon stays blocked for
                        // another 0.15 s.
                        gameplayMode = (int)GameplayModes.Default;
                        yield return new WaitForSeconds(0.15f);
                        balloonAllowed = true;
                    }
                    break;
                case "waterMover":
                    {
                        resetPlayerValues();
                        // The water object receives the exit position, just as it received the
                        // entry position in OnTriggerEnter.
                        col.BroadcastMessage("waterInteraction", transform.position);
                    }
                    break;


            }
        }
    }

    /// <summary>
    /// Input stays paused for the whole sequence, 0.75 s in total, and is restored at the end, so
    /// callers should not unpause it themselves.
    /// </summary>
    IEnumerator enterTransformModeSimple(GameObject @object,GameObject pObject,SpeedTransporter sTransporter)
    {
        @global.inputPause = true;
        clearBuffers();
        // The look target takes the player's own height, so LookAt only turns the player
        // horizontally toward the object.
        Vector3 tvector = new Vector3(@object.transform.position.x, transform.position.y, @object.transform.position.z);
        transform.LookAt(tvector);
        resetMainChildRotation();
        Vector3 tLength = @object.transform.position - transform.position;
        // The launch scales with the distance, e.g. a distance of 2 gives a vertical buffer of 10
        // and a forward buffer of 7.
        finalDirectionBuffer.y = 5 * tLength.magnitude ;
        finalDirectionBuffer.z = 3.5f * tLength.magnitude;
        // The transporter's colliders are disabled and the camera retargeted before the player
        // lands on it.
        sTransporter.disableColliders();
        @global.mCamera.setSpeedTransValues();
        @global.mCamera.setTarget(sTransporter.camTarget.transform);

        yield return new WaitForSeconds(0.25f);

        // After the 0.25 s flight, the mode changes and the player is moved exactly onto the
        // object and parented to pObject.
        gameplayMode = (int)GameplayModes.TransformSimple;
        playAnimation("freeze");
        transform.position = @object.transform.position;
        setPlayerTransform(pObject.transform);

        sTransporter.activateTransporter();
        // The player is turned to face against the camera target's forward, passing 12 to
        // setLookAtDirection.
        setLookAtDirection(-sTransporter.camTarget.transform.forward, 12);   
        
        yield return new WaitForSeconds(0.5f);
        @global.inputPause = false;
    }

}
