/*
 * Runs the player's timed sequences as hand-written coroutine enumerators: reacting to a named
 * hazard, respawning after a hit or a death, leaving a balloon, picking up a helmet, and launching
 * off trampolines. A generator keeps its constructor arguments and passes them to a new Enumerator
 * from GetEnumerator. The Enumerator's MoveNext switches on _state. The default branch runs the
 * first step. Yield(n, WaitForSeconds) returns true with a wait and resumes at case n.
 * YieldDefault(1) followed by return false ends the run, so a later MoveNext returns false through
 * case 1. The sequences write directly into shared controller fields (finalDirectionBuffer,
 * gameplayMode, respawnPos/respawnRot) and into the global pause flags, camera and HUD.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using pririTo;
using UnityEngine;

public partial class playerController : MonoBehaviour
{
    internal sealed partial class HazardHitGenerator : GenericGenerator<WaitForSeconds>
    {
        internal sealed partial class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Chooses a reaction from the hazard's GameObject name, agm.name, and applies it
            /// through calls on agn. Most branches finish within this one call. The impactKiller
            /// branch is the only one that yields: it waits 0.1 s and continues at case 2. A name
            /// matched by neither the switch nor the if-chain in default gets only the field reset
            /// and resetPlayerScale.
            /// </summary>
            public override bool MoveNext()
            {
                // State 1 means finished and state 2 is the resume point after impactKiller's
                // wait; any other state is treated as a first call.
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // This is the second half of impactKiller, run after the 0.1 s pause.
                        // Camera follow stops, destroyHelmet runs, hurtPlayer is called, and the
                        // run then ends.
                        agn.global.mCamera.followActive = false;
                        agn.destroyHelmet();
                        agn.hurtPlayer(false, true, 1f, 1f, false);
                        YieldDefault(1);
                        return false;
                }

                // At the start of a run the scratch fields are zeroed, so values left from an
                // earlier run do not reach the vector branches below. agj, agk and agl are not
                // cleared here; each branch that reads them assigns them first.
                agc = null;
                agd = null;
                age = 0;
                agf = 0;
                agg = default(Vector3);
                agh = default(Vector3);
                // Scale is reset before any branch is chosen, so every reaction, including an
                // unmatched name, starts from reset scale.
                agn.resetPlayerScale();
                // The branch depends only on the GameObject's name. Renaming a scene object
                // changes which reaction runs, and an unmatched name falls through with no
                // reaction.
                agi = agm.name;
                switch (agi)
                {
                    case "nS":
                        // When helmetStatus is 0, a pain sound, directionHit knock-back and
                        // hurtPlayer run. Otherwise helmetImpact(2) and an upward 2.5 replace the
                        // hurt.
                        if (agn.helmetStatus == 0)
                        {
                            agn.sManager.playSound("bigPain");
                            agn.directionHit(agm.transform, 2f, 5.5f);
                            agn.hurtPlayer(true, false, 0.65f, 1.5f, false);
                        }
                        else
                        {
                            agn.sManager.playSound("hImpact");
                            agn.finalDirectionBuffer.y = 2.5f;
                            agn.helmetImpact(2);
                        }

                        break;
                    // Stone shares playRotAnim with rotKiller and rotSawKiller.
                    case "Stone":
                        agn.playRotAnim(agm);
                        break;
                    case "holeKiller":
                        // betaPost("deathFall") is skipped once playerIsDead is set. The fall
                        // sound and hurtPlayer still run in that case.
                        if (!agn.playerIsDead)
                        {
                            agn.global.levelG.betaPost("deathFall");
                        }

                        agn.sManager.playSound("fall");
                        agn.hurtPlayer(false, true, 0.25f, 1.5f, false);
                        break;
                    case "flatKiller":
                        agn.sManager.playSound("bigPain");
                        agn.hurtPlayer(false, true, 0.65f, 1.5f, false);
                        break;
                    case "waterKiller":
                        // waterKilled latches on the first contact. Later waterKiller hits skip
                        // the whole block, including the achievement count, buffer clear and zoom,
                        // until the flag is cleared elsewhere.
                        if (!agn.waterKilled)
                        {
                            agn.waterKilled = true;
                            Singleton<AchievementManager>.instance.addCount("goSwimming");
                            if (!agn.playerIsDead)
                            {
                                agn.global.levelG.betaPost("deathFall");
                            }

                            agn.clearBuffers();
                            agn.global.mCamera.setZoomFactor(75);
                            agn.hurtPlayer(false, true, 0, 1f, false);
                        }

                        break;
                    case "waterMover":
                        agn.sManager.playSound("bigPain");
                        agn.clearBuffers();
                        // playerKillAble is set before hurtPlayer, so that call already sees it as
                        // true.
                        agn.playerKillAble = true;
                        agn.hurtPlayer(false, true, 0.25f, 0.25f, false);
                        break;
                    case "trapKiller":
                        // Each trapKiller hit raises two achievement counters in addition to
                        // playing the trap animation.
                        agn.playTrapAnim(agm);
                        Singleton<AchievementManager>.instance.addCount("trapCollector");
                        Singleton<AchievementManager>.instance.addCount("trapCollector2");
                        break;
                    case "laserKiller":
                        agn.playLaserTrapAnim(agm);
                        break;
                    case "crashKiller":
                        agn.playCrashAnim(agm, false);
                        break;
                    case "crashKillerP":
                        agn.playCrashAnim(agm, true);
                        break;
                    case "rohrKiller":
                        agn.playRohrAnim(agm);
                        break;
                    case "spikeKiller":
                        // When helmetStatus is 0, the player is attached to the spike with
                        // setPlayerTransform. Input, game, camera and follow are all frozen before
                        // hurtPlayer runs. With a helmet, helmetImpact(1) and an upward 4.5
                        // replace all of that, and nothing is frozen.
                        if (agn.helmetStatus == 0)
                        {
                            agn.sManager.playSound("pain");
                            agn.clearBuffers();
                            agn.setPlayerTransform(agm.transform);
                            agn.global.inputPause = true;
                            agn.global.gamePause = true;
                            agn.global.mCamera.camActive = false;
                            agn.global.mCamera.followActive = false;
                            agn.hurtPlayer(true, true, 2f, 1f, false);
                        }
                        else
                        {
                            agn.sManager.playSound("hImpact");
                            agn.finalDirectionBuffer.y = 4.5f;
                            agn.helmetImpact(1);
                        }

                        break;
                    case "slideKiller":
                        // The player is pushed away from the hazard horizontally. The offset's y
                        // is dropped before normalising, so the direction is in x/z only, with
                        // length 6 and an upward 8. Example: player (3,1,4) and hazard (0,0,0)
                        // give (3,0,4), which normalises to (0.6,0,0.8) and scales to (3.6,0,4.8).
                        // If both share x and z, the normalised vector is zero and only the upward
                        // push remains.
                        agn.gameplayMode = 1;
                        agn.releasePlayerTransform();
                        agh = agn.transform.position - agm.transform.position;
                        agh.y = 0;
                        agn.directAcceleration = agh.normalized;
                        agn.directAcceleration = agn.directAcceleration * 6f;
                        agn.finalDirectionBuffer.y = 8f;
                        break;
                    case "sSpikeKiller":
                        agn.clearBuffers();
                        // agk is positive when the hazard lies ahead along agn's forward axis. In
                        // that case the push is backward (z -3.5) and ignoreBackwardJump is
                        // cleared; otherwise the push is forward (z 3.5). Example: forward (0,0,1)
                        // with the hazard 2 units ahead gives agk 2, so z becomes -3.5. A hazard
                        // exactly to the side (agk 0) takes the forward branch.
                        agj = agm.transform.position - agn.transform.position;
                        agk = Vector3.Dot(agj, agn.transform.forward);
                        if (!(agk <= 0))
                        {
                            agn.finalDirectionBuffer.z = -3.5f;
                            agn.ignoreBackwardJump = false;
                        }
                        else
                        {
                            agn.finalDirectionBuffer.z = 3.5f;
                        }

                        // The upward 6.5 is set for both push directions and whether or not a
                        // helmet is worn. Only the hurt-or-helmetImpact choice below depends on
                        // helmetStatus.
                        agn.finalDirectionBuffer.y = 6.5f;
                        if (agn.helmetStatus == 0)
                        {
                            agn.sManager.playSound("pain");
                            agn.hurtPlayer(true, false, 1f, 1f, false);
                        }
                        else
                        {
                            agn.sManager.playSound("hImpact");
                            agn.helmetImpact(1);
                        }

                        break;
                    // The four trimm names all call playTrimmAnim in the same way. They differ
                    // only in the name matched.
                    case "trimmKiller":
                        agn.playTrimmAnim(agm);
                        break;
                    case "trimmKillerSky":
                        agn.playTrimmAnim(agm);
                        break;
                    case "trimmKillerWater":
                        agn.playTrimmAnim(agm);
                        break;
                    case "mechTrimmKiller":
                        agn.playTrimmAnim(agm);
                        break;
                    case "hSpikeKiller":
                        agn.sManager.playSound("pain");
                        agn.hurtPlayer(true, true, 0.25f, 1.5f, false);
                        break;
                    case "stompKiller":
                        // This branch is skipped entirely once playerIsDead is set. Otherwise the
                        // player is attached to the hazard and camera follow stops before
                        // hurtPlayer runs.
                        if (!agn.playerIsDead)
                        {
                            agn.sManager.playSound("bigPain");
                            agn.clearBuffers();
                            agn.setPlayerTransform(agm.transform);
                            agn.global.mCamera.followActive = false;
                            agn.hurtPlayer(false, true, 2f, 1.5f, true);
                        }

                        break;
                    case "rotKiller":
                        agn.playRotAnim(agm);
                        break;
                    case "impactKiller":
                        // The hazard object is deactivated, input is paused and gameplayMode is
                        // set to 1 before the launch vector is chosen.
                        agm.gameObject.active = false;
                        agn.global.inputPause = true;
                        agn.gameplayMode = 1;
                        agn.clearBuffers();
                        // A zero impactVector selects the fallback: the hazard's reversed forward,
                        // scaled 20 on x and z and 50 on y. Example: forward (0,0.6,0.8) gives
                        // (0,-0.6,-0.8), then (0,-30,-16). A non-zero impactVector is used as
                        // given and then zeroed, so the next impactKiller hit uses the fallback
                        // unless impactVector is set again.
                        if (agn.impactVector.x == 0 && agn.impactVector.y == 0 && agn.impactVector.z == 0)
                        {
                            agg = -agm.transform.forward;
                            agg.x = agg.x * 20;
                            agg.y = agg.y * 50;
                            agg.z = agg.z * 20;
                            agn.directAcceleration = agg;
                        }
                        else
                        {
                            agn.directAcceleration = agn.impactVector;
                            agn.impactVector = Vector3.zero;
                        }

                        agn.sManager.playSound("bigPain");
                        agn.global.gHud.hideArrows();
                        agn.global.gHud.showHudHeader();
                        // Returns true with a 0.1 s wait, and the follow-up runs at case 2. The
                        // YieldDefault at the end of MoveNext is not reached on this path.
                        return Yield(2, new WaitForSeconds(0.1f));
                    default:
                        {
                            // Further names are matched by this if-chain. A name that matches none
                            // of them leaves only the earlier reset in effect.
                            if (agi == "rotSawKiller")
                            {
                                agn.playRotAnim(agm);
                            }
                            else if (agi == "squeezeKiller")
                            {
                                // When helmetStatus is 0, this is the same attached hurt as
                                // stompKiller, with the same hurtPlayer arguments. With a helmet,
                                // helmetImpact(3) runs instead and the player stays unattached.
                                if (!agn.playerIsDead)
                                {
                                    if (agn.helmetStatus == 0)
                                    {
                                        agn.sManager.playSound("bigPain");
                                        agn.clearBuffers();
                                        agn.setPlayerTransform(agm.transform);
                                        agn.global.mCamera.followActive = false;
                                        agn.hurtPlayer(false, true, 2f, 1.5f, true);
                                    }
                                    else
                                    {
                                        agn.sManager.playSound("hImpact");
                                        agn.helmetImpact(3);
                                    }
                                }
                            }
                            else if (agi == "rollKiller")
                            {
                                // helmetStatus is not checked here. destroyHelmet runs first, then
                                // the player is attached to a carrier transform and hurt.
                                if (!agn.playerIsDead)
                                {
                                    agn.destroyHelmet();
                                    agn.sManager.playSound("bigPain");
                                    agn.clearBuffers();
                                    agn.gameplayMode = -1;
                                    // The carrier is a child named rotator; failing that, a parent
                                    // named rotator; failing that, the hazard's own transform.
                                    // setPlayerTransform therefore always receives a transform
                                    // from this lookup.
                                    agl = agm.transform.Find("rotator");
                                    if (agl == null)
                                    {
                                        if (agm.transform.parent)
                                        {
                                            if (agm.transform.parent.gameObject.name == "rotator")
                                                agl = agm.transform.parent;
                                            else
                                                agl = agm.transform;
                                        }
                                        else
                                            agl = agm.transform;
                                    }
                                    agn.setPlayerTransform(agl);
                                    agn.global.mCamera.followActive = false;
                                    agn.hideBlobShadow();
                                    agn.hurtPlayer(false, true, 2f, 1.5f, true);
                                }
                            }
                            else if (agi == "wallKiller")
                            {
                                // helmetImpact(3) is called without checking helmetStatus, and
                                // hurtPlayer still follows. The player is not attached to the
                                // hazard.
                                if (!agn.playerIsDead)
                                {
                                    agn.helmetImpact(3);
                                    agn.sManager.playSound("bigPain");
                                    agn.global.mCamera.followActive = false;
                                    agn.hideBlobShadow();
                                    agn.hurtPlayer(false, true, 2f, 1.5f, false);
                                }
                            }
                            else if (agi == "rollKillerDest")
                            {
                                if (!agn.playerIsDead)
                                {
                                    // When helmetStatus is 0, the player is parented directly to
                                    // the rotator child by setting transform.parent, not through
                                    // setPlayerTransform. With a helmet, destroyRollKiller is
                                    // broadcast to the hazard and its children, and no hurt is
                                    // applied.
                                    if (agn.helmetStatus == 0)
                                    {
                                        agn.sManager.playSound("bigPain");
                                        agn.clearBuffers();
                                        agn.gameplayMode = -1;
                                        agn.transform.parent = agm.transform.Find("rotator");
                                        agn.global.mCamera.followActive = false;
                                        agn.hideBlobShadow();
                                        agn.hurtPlayer(false, true, 2f, 1.5f, true);
                                    }
                                    else
                                    {
                                        agm.BroadcastMessage("destroyRollKiller");
                                    }
                                }
                            }
                            else if (agi == "stKiller")
                            {
                                // Works like slideKiller, but the direction is the hazard's
                                // forward flattened to x/z, with length 8 and an upward 4.5.
                                // Example: forward (0,0.6,0.8) flattens to (0,0,0.8), normalises
                                // to (0,0,1) and scales to (0,0,8).
                                agn.gameplayMode = 1;
                                agn.releasePlayerTransform();
                                agn.sManager.playSound("bigPain");
                                agh = agm.transform.forward;
                                agh.y = 0;
                                agn.directAcceleration = agh.normalized;
                                agn.directAcceleration = agn.directAcceleration * 8f;
                                agn.finalDirectionBuffer.y = 4.5f;
                            }

                            break;
                        }
                }

                // Ends the run. With state 1, a later MoveNext returns false at once.
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Respawns without a death sequence. The camera starts moving toward the respawn point at
    /// once, and the player is placed there 0.8 s later.
    /// </summary>
    [Serializable]
    internal sealed class QuickRespawnGenerator : GenericGenerator<WaitForSeconds>
    {
        internal playerController self;

        public QuickRespawnGenerator(playerController self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            // A new Enumerator is created on each call, so each enumeration starts from the first
            // step with its own fields.
            return new QuickRespawnGenerator.Enumerator(self);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Holds the player's position at the first step. The camera's respawn move runs from
            /// here to respawnPos.
            /// </summary>
            internal Vector3 startPosition;
            internal playerController self;
            public Enumerator(playerController self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        self.global.gHud.hideArrows();
                        self.global.mCamera.resetCamValues();
                        // The position is captured before anything moves, so respawnCam starts
                        // from where the player was hit.
                        startPosition = self.transform.position;
                        self.global.mCamera.camActive = false;
                        self.clearBuffers();
                        // Game and input are paused for the camera move. This sequence does not
                        // clear gamePause or inputPause in its final step.
                        self.global.gamePause = true;
                        self.global.inputPause = true;
                        self.global.mCamera.respawnCam(startPosition, self.respawnPos, self.respawnRot);
                        return Yield(2, new WaitForSeconds(0.8f));
                }

                // After the 0.8 s wait, the player is teleported to respawnPos and respawnRot. The
                // transform, player values, blob planes, scale, combo and child rotation are then
                // reset before the camera is re-enabled and respawnActive is cleared.
                self.transform.position = self.respawnPos;
                self.transform.rotation = self.respawnRot;
                self.releasePlayerTransform();
                self.resetPlayerValues();
                self.setBlobPlanes();
                self.resetPlayerScale();
                self.resetComboGameplay();
                self.resetMainChildRotation();
                self.global.mCamera.camActive = true;
                self.global.mCamera.followActive = true;
                self.global.mCamera.respawnActive = false;
                self.global.gHud.hideArrows();
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// A slower respawn: 1 s with the camera frozen, then respawnCam, another 1 s, then placement,
    /// after which letsRoll is started.
    /// </summary>
    [Serializable]
    internal sealed class RespawnGenerator : GenericGenerator<WaitForSeconds>
    {
        internal playerController self;

        public RespawnGenerator(playerController self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new RespawnGenerator.Enumerator(self);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal Vector3 startPosition;
            internal playerController self;
            public Enumerator(playerController self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // startPosition was captured in the first step, one second earlier. The
                        // camera move therefore begins from where the player was at that point.
                        self.global.mCamera.respawnCam(startPosition, self.respawnPos, self.respawnRot);
                        return Yield(3, new WaitForSeconds(1f));
                    case 3:
                        break;
                    default:
                        self.global.gHud.hideArrows();
                        self.global.mCamera.resetCamValues();
                        startPosition = self.transform.position;
                        self.global.mCamera.camActive = false;
                        self.clearBuffers();
                        self.global.gamePause = true;
                        self.global.inputPause = true;
                        return Yield(2, new WaitForSeconds(1f));
                }

                self.transform.position = self.respawnPos;
                self.transform.rotation = self.respawnRot;
                self.releasePlayerTransform();
                self.resetPlayerValues();
                self.setBlobPlanes();
                self.resetPlayerScale();
                self.resetComboGameplay();
                self.resetMainChildRotation();
                self.global.mCamera.camActive = true;
                self.global.mCamera.followActive = true;
                self.global.mCamera.respawnActive = false;
                // Unlike the quick respawn, this sequence disables touches and starts letsRoll as
                // a separate coroutine. This enumerator finishes without waiting for letsRoll.
                self.allowTouches = false;
                self.global.gHud.hideArrows();
                self.StartCoroutine_Auto(self.letsRoll());
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// A death sequence with three waits: camDelay, a fixed 1 s, then respawnDelay. Example:
    /// camDelay 0.5 and respawnDelay 2 place the player at the respawn point 3.5 s after the first
    /// MoveNext.
    /// </summary>
    [Serializable]
    internal sealed class KillPlayerGenerator : GenericGenerator<WaitForSeconds>
    {
        internal float camDelay;
        internal float respawnDelay;
        /// <summary>
        /// When false, the first step leaves global.gamePause unchanged. The final step sets
        /// gamePause to true either way.
        /// </summary>
        internal bool gamePause;
        internal playerController self;
        public KillPlayerGenerator(float camDelay, float respawnDelay, bool gamePause, playerController self_)
        {
            this.camDelay = camDelay;
            this.respawnDelay = respawnDelay;
            this.gamePause = gamePause;
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            // The delays and pause flag are passed to a new Enumerator, so several runs built from
            // one generator use the same values.
            return new KillPlayerGenerator.Enumerator(camDelay, respawnDelay, gamePause, self);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal Vector3 startPosition;
            internal float camDelay;
            internal float respawnDelay;
            internal bool gamePause;
            internal playerController self;
            public Enumerator(float camDelay, float respawnDelay, bool gamePause, playerController self_)
            {
                this.camDelay = camDelay;
                this.respawnDelay = respawnDelay;
                this.gamePause = gamePause;
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // The position is read only after camDelay, so any movement during that
                        // delay moves the camera's starting point.
                        startPosition = self.transform.position;
                        self.global.mCamera.camActive = false;
                        return Yield(3, new WaitForSeconds(1f));
                    case 3:
                        self.global.resetClippingDistance();
                        self.global.mCamera.respawnCam(startPosition, self.respawnPos, self.respawnRot);
                        // Unused assets are unloaded only when lodInfo.isRamBound() returns true.
                        // The unload happens just before the respawnDelay wait.
                        if (lodInfo.isRamBound())
                        {
                            Resources.UnloadUnusedAssets();
                        }

                        return Yield(4, new WaitForSeconds(respawnDelay));
                    case 4:
                        break;
                    default:
                        // Before any wait, the player is marked dead, speed-up and honey are
                        // removed, input is paused, crazyModus is turned off, arrows are hidden
                        // and the camera is reset.
                        self.global.omitGameMenu = true;
                        self.playerIsDead = true;
                        self.removeSpeedUp();
                        self.removeHoney();
                        self.global.inputPause = true;
                        if (gamePause)
                        {
                            self.global.gamePause = true;
                        }

                        self.global.crazyModus = false;
                        self.global.gHud.hideArrows();
                        self.helmetImpact(999);
                        self.global.mCamera.resetCamValues();
                        return Yield(2, new WaitForSeconds(camDelay));
                }

                // Placement runs first, then the player resets. Here clearBuffers comes after
                // resetPlayerValues; the respawn paths call it in their first step.
                self.transform.position = self.respawnPos;
                self.transform.rotation = self.respawnRot;
                self.releasePlayerTransform();
                self.resetPlayerValues();
                self.clearBuffers();
                self.setBlobPlanes();
                self.resetPlayerScale();
                self.resetComboGameplay();
                self.resetMainChildRotation();
                self.resetAnimationMeshes();
                self.global.mCamera.camActive = true;
                self.global.mCamera.followActive = true;
                self.global.mCamera.respawnActive = false;
                self.global.gamePause = true;
                self.allowTouches = false;
                // waterKilled is cleared for the next life, which re-enables the water-death
                // handling that checks it.
                self.waterKilled = false;
                // The level reset calls run after the player is placed and before letsRoll is
                // started, in this fixed sequence.
                self.global.levelG.resetObjectsBefore();
                self.global.levelG.activateObjectsBeforeReset();
                self.global.dDistClipper.resetRenderObjects();
                self.global.levelG.resetObjects();
                self.global.gHud.hideArrows();
                self.StartCoroutine_Auto(self.letsRoll());
                // In an arena fight, setHurtStatus runs after letsRoll has already been started.
                if (self.global.arenaFight)
                {
                    self.setHurtStatus();
                }

                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Launches the player upward out of the balloon state and calls clearBalloon half a second
    /// later.
    /// </summary>
    [Serializable]
    internal sealed class BalloonReleaseGenerator : GenericGenerator<WaitForSeconds>
    {
        internal playerController self;

        public BalloonReleaseGenerator(playerController self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new BalloonReleaseGenerator.Enumerator(self);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal float zAngle;
            internal Quaternion rotation;
            internal Vector3 eulerAngles;
            internal playerController self;
            public Enumerator(playerController self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        // The upward 10 and forward baloonZSpeed go directly into
                        // finalDirectionBuffer. After any trampoline jump in this document,
                        // baloonZSpeed is 9, because those jumps set it from (int)9.5.
                        self.finalDirectionBuffer.y = 10f;
                        self.finalDirectionBuffer.z = self.baloonZSpeed;
                        self.resetMainChildRotation();
                        // Only the z (roll) Euler angle is zeroed; x and y are kept. Example: (10,
                        // 90, 30) becomes (10, 90, 0). The rotation is a struct copy, so the
                        // edited value has to be assigned back to transform.rotation.
                        zAngle = 0;
                        rotation = self.transform.rotation;
                        eulerAngles = rotation.eulerAngles;
                        eulerAngles.z = zAngle;
                        rotation.eulerAngles = eulerAngles;
                        self.transform.rotation = rotation;
                        self.balloonInteractive.active = true;
                        self.playAnimation("balloonFast");
                        self.sManager.playSound("doubleJump");
                        // balloonActive is cleared at once, while balloonInteractive stays shown
                        // until clearBalloon runs after the 0.5 s wait.
                        self.balloonActive = false;
                        return Yield(2, new WaitForSeconds(0.5f));
                }

                self.clearBalloon();
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Plays a 1.5 s helmet animation with the game paused, then sets helmetStatus from the level's
    /// value and shows the helmet.
    /// </summary>
    [Serializable]
    internal sealed class HelmetPickupGenerator : GenericGenerator<WaitForSeconds>
    {
        internal playerController self;

        public HelmetPickupGenerator(playerController self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new HelmetPickupGenerator.Enumerator(self);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal playerController self;
            public Enumerator(playerController self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        // At health zero or below, the sequence ends at once with no pause, sound
                        // or status change, and _state is left as it was.
                        if (self.global.levelG.health <= 0)
                        {
                            return false;
                        }

                        // pauseOn here is matched by pauseOff in the final step. gameplayMode is
                        // -1 during the animation and 1 afterwards.
                        self.global.pauseOn();
                        self.gameplayMode = -1;
                        self.sManager.playSound("yeah");
                        self.resetMainChildRotation();
                        self.currentHelmetAnim.active = true;
                        self.playAnimation("helm");
                        return Yield(2, new WaitForSeconds(1.5f));
                }

                self.currentHelmetAnim.active = false;
                // With h as levelG.helmetStatus, h 0 gives 1, and any other h gives 1 + 2h.
                // Example: h 1 gives 3 and h 2 gives 5.
                if (self.global.levelG.helmetStatus == 0)
                {
                    self.helmetStatus = 1;
                }
                else
                {
                    self.helmetStatus = 1 + self.global.levelG.helmetStatus * 2;
                }

                self.currentHelmet.active = true;
                self.gameplayMode = 1;
                self.global.pauseOff();
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Bounces the player off a trampoline collider. Forward speed is adjusted by where the player
    /// lands relative to the trampoline's centre and by getSpeedCorrection.
    /// </summary>
    [Serializable]
    internal sealed class TrampolinJumpGenerator : GenericGenerator<WaitForSeconds>
    {
        internal Collider trampolin;
        internal playerController self;
        public TrampolinJumpGenerator(Collider @object, playerController self_)
        {
            trampolin = @object;
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new TrampolinJumpGenerator.Enumerator(trampolin, self);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal Vector3 trampolinPosition;
            internal Vector3 playerPosition;
            internal Vector3 offset;
            internal Vector3 direction;
            internal float facing;
            internal float distanceFactor;
            internal float speedCorrection;
            internal float speedZ;
            internal Collider trampolin;
            internal playerController self;
            public Enumerator(Collider @object, playerController self_)
            {
                trampolin = @object;
                self = self_;
            }

            public override bool MoveNext()
            {
                // 9.5 is truncated by the (int) cast in the final step, so baloonZSpeed becomes 9.
                float balloonSpeed = 9.5f;
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        // Both heights are zeroed so that offset, and the distance taken from it,
                        // is horizontal only.
                        trampolinPosition = trampolin.transform.position;
                        trampolinPosition.y = 0;
                        playerPosition = self.transform.position;
                        playerPosition.y = 0;
                        offset = playerPosition - trampolinPosition;
                        direction = offset.normalized;
                        // facing is the dot product of the trampoline-to-player direction and
                        // lookDirection, which is the cosine when lookDirection has unit length.
                        // It is near 1 when the player is past the centre in the direction they
                        // look, near -1 when short of it, and 0 on the exact centre, because a
                        // zero offset normalises to zero.
                        facing = Vector3.Dot(direction, self.lookDirection);
                        distanceFactor = 1.5f;
                        speedCorrection = self.getSpeedCorrection(0, 1.25f);
                        // Forward speed is trampolinSpeedZ minus distance × facing × 1.5, plus the
                        // correction. Example: trampolinSpeedZ 8, 2 units past centre with facing
                        // 1, and correction 0.5 give 8 - 3 + 0.5 = 5.5. Landing 2 units short
                        // (facing -1) gives 11.5. Landing past the centre lowers forward speed,
                        // and landing short raises it.
                        speedZ = self.trampolinSpeedZ + offset.magnitude * -facing * distanceFactor + speedCorrection;
                        self.finalDirectionBuffer.y = self.trampolinSpeedY;
                        self.finalDirectionBuffer.z = speedZ;
                        self.sManager.playSound("tramp");
                        self.playAnimation("trampJump");
                        self.resetMainChildRotation();
                        // The TRAMPJUMPED state and lockBackwardSpeed 1.4 are set together with
                        // the launch, and rollStateTimer is restarted from 0.
                        self.playerState = pState.TRAMPJUMPED;
                        self.lockBackwardSpeed = 1.4f;
                        self.rollStateTimer = 0;
                        // The 0.01 s wait postpones balloonAllowed and baloonZSpeed to a later
                        // resume instead of the launch frame.
                        return Yield(2, new WaitForSeconds(0.01f));
                }

                self.balloonAllowed = true;
                self.baloonZSpeed = (int)balloonSpeed;
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// The same launch as the collider trampoline, but from a GameObject. It passes 1.5 as
    /// getSpeedCorrection's second argument, adds 2.5 upward, and sets lockBackwardSpeed 1.6.
    /// </summary>
    [Serializable]
    internal sealed class ObjectTrampolinJumpGenerator : GenericGenerator<WaitForSeconds>
    {
        internal GameObject trampolin;
        internal playerController self;
        public ObjectTrampolinJumpGenerator(GameObject @object, playerController self_)
        {
            trampolin = @object;
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ObjectTrampolinJumpGenerator.Enumerator(trampolin, self);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal Vector3 trampolinPosition;
            internal Vector3 playerPosition;
            internal Vector3 offset;
            internal Vector3 direction;
            internal float facing;
            internal float distanceFactor;
            internal float speedCorrection;
            internal float speedZ;
            internal GameObject trampolin;
            internal playerController self;
            public Enumerator(GameObject @object, playerController self_)
            {
                trampolin = @object;
                self = self_;
            }

            public override bool MoveNext()
            {
                float balloonSpeed = 9.5f;
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        trampolinPosition = trampolin.transform.position;
                        trampolinPosition.y = 0;
                        playerPosition = self.transform.position;
                        playerPosition.y = 0;
                        offset = playerPosition - trampolinPosition;
                        direction = offset.normalized;
                        facing = Vector3.Dot(direction, self.lookDirection);
                        distanceFactor = 1.5f;
                        speedCorrection = self.getSpeedCorrection(0, 1.5f);
                        speedZ = self.trampolinSpeedZ + offset.magnitude * -facing * distanceFactor + speedCorrection;
                        // Example: a trampolinSpeedY of 12 gives an upward 14.5 here, against 12
                        // for the collider trampoline.
                        self.finalDirectionBuffer.y = self.trampolinSpeedY + 2.5f;
                        self.finalDirectionBuffer.z = speedZ;
                        self.sManager.playSound("tramp");
                        self.playAnimation("trampJump");
                        self.resetMainChildRotation();
                        self.playerState = pState.TRAMPJUMPED;
                        self.lockBackwardSpeed = 1.6f;
                        self.rollStateTimer = 0;
                        return Yield(2, new WaitForSeconds(0.01f));
                }

                self.balloonAllowed = true;
                self.baloonZSpeed = (int)balloonSpeed;
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// A stronger trampoline. It uses megaTrampolinSpeedZ, a distance factor of 4 with no speed
    /// correction, and 1.2 × trampolinSpeedY upward. Unlike the other two trampolines, it does not
    /// reset child rotation or set playerState or lockBackwardSpeed.
    /// </summary>
    [Serializable]
    internal sealed class MegaTrampolinJumpGenerator : GenericGenerator<WaitForSeconds>
    {
        internal Collider trampolin;
        internal playerController self;
        public MegaTrampolinJumpGenerator(Collider @object, playerController self_)
        {
            trampolin = @object;
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new MegaTrampolinJumpGenerator.Enumerator(trampolin, self);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal Vector3 trampolinPosition;
            internal Vector3 playerPosition;
            internal Vector3 offset;
            internal Vector3 direction;
            internal float facing;
            internal float speedZ;
            internal Collider trampolin;
            internal playerController self;
            public Enumerator(Collider @object, playerController self_)
            {
                trampolin = @object;
                self = self_;
            }

            public override bool MoveNext()
            {
                float balloonSpeed = 9.5f;
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        trampolinPosition = trampolin.gameObject.transform.position;
                        trampolinPosition.y = 0;
                        playerPosition = self.transform.position;
                        playerPosition.y = 0;
                        offset = playerPosition - trampolinPosition;
                        direction = offset.normalized;
                        facing = Vector3.Dot(direction, self.lookDirection);
                        // Example: 1.5 units past the centre with facing 1 subtracts 6 from
                        // megaTrampolinSpeedZ, and 1.5 units short adds 6.
                        speedZ = self.megaTrampolinSpeedZ + offset.magnitude * -facing * 4;
                        self.finalDirectionBuffer.y = self.trampolinSpeedY * 1.2f;
                        self.finalDirectionBuffer.z = speedZ;
                        self.sManager.playSound("tramp");
                        self.playAnimation("trampJump");
                        self.rollStateTimer = 0;
                        return Yield(2, new WaitForSeconds(0.01f));
                }

                self.balloonAllowed = true;
                self.baloonZSpeed = (int)balloonSpeed;
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed partial class ObjectJumpGenerator : GenericGenerator<WaitForSeconds>
    {
        internal GameObject target;
        internal float jumpStrengthY;
        internal float jumpStrengthZ;
        internal float correctionMultiplier;
        internal playerController self;
        /// <summary>
        /// Stores the target and launch strengths so GetEnumerator can pass them to a new
        /// Enumerator on each enumeration.
        /// </summary>
        public ObjectJumpGenerator(GameObject @object, float jumpStrengthY, float jumpStrengthZ, float correctionMultiplier, playerController self_)
        {
            target = @object;
            this.jumpStrengthY = jumpStrengthY;
            this.jumpStrengthZ = jumpStrengthZ;
            this.correctionMultiplier = correctionMultiplier;
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ObjectJumpGenerator.Enumerator(target, jumpStrengthY, jumpStrengthZ, correctionMultiplier, self);
        }

        [Serializable]
        internal sealed partial class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Per-run working values, plus the generator's target, strengths and multiplier as
            /// passed in by GetEnumerator.
            /// </summary>
            internal Vector3 targetPosition;
            internal Vector3 playerPosition;
            internal Vector3 offset;
            internal Vector3 direction;
            internal float facing;
            internal float speedCorrection;
            internal float speedZ;
            internal GameObject target;
            internal float jumpStrengthY;
            internal float jumpStrengthZ;
            internal float correctionMultiplier;
            internal playerController self;
        }
    }
}
