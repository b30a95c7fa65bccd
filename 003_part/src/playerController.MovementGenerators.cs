/*
 * Holds the player controller's timed movement sequences: dodges, knock-back, grabs, releases from
 * swings and boats, flight launches, power slams and item fades. Each sequence is a generator
 * class that stores its arguments and hands out a fresh Enumerator, and each Enumerator is a
 * hand-written state machine. Its MoveNext does an immediate step, yields a WaitForSeconds, and
 * then does a follow-up step when resumed. All of them work directly on shared controller state
 * such as gameplayMode, finalDirectionBuffer, directAcceleration, the input pause flag,
 * Time.timeScale and the camera, so sequences that overlap can overwrite each other's values.
 * State 1 is the finished state: YieldDefault(1) parks the machine there, and every later MoveNext
 * returns false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

public partial class playerController : MonoBehaviour
{
    internal sealed partial class SpeedUpPlayerGenerator : GenericGenerator<WaitForSeconds>
    {
        internal sealed partial class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            public override bool MoveNext()
            {
                // The default branch is the entry step. Cases 2 and 3 resume after the waits that
                // the Yield calls scheduled, and case 1 only reports completion.
                switch (_state)
                {
                    default:
                        {
                            // speedUpSet makes the sequence run once. If it is already set, the
                            // machine finishes at once without yielding anything.
                            if (adb.speedUpSet)
                            {
                                break;
                            }
                            adb.speedUpSet = true;
                            adb.setLookAtDirection(ada.forward, 30f);
                            adb.@global.mCamera.setLoopingValues();
                            adb.setPlayerTransform(ada);
                            adb.gameplayMode = 12;
                            // Yield records 2 as the state to resume in and hands the one-second
                            // wait to the coroutine runner, so the next MoveNext enters case 2.
                            return Yield(2, new WaitForSeconds(1f));
                        }

                    case 1:
                        return false;

                    case 2:
                        {
                            // The buffers are cleared before the transform is released, so the
                            // player leaves the fixed pose with no leftover motion. speedUp starts
                            // with smoothSpeedUp at zero, which gives any ramp driven by that
                            // field a zero base.
                            adb.clearBuffers();
                            adb.releasePlayerTransform();
                            adb.gameplayMode = 1;
                            adb.speedUp = true;
                            adb.smoothSpeedUp = 0;
                            // The camera is deactivated and parented to the player, so it follows
                            // the player rigidly instead of running its own logic.
                            adb.@global.mCamera.camActive = false;
                            adb.@global.mCamera.setParent(adb.transform);
                            adb.@global.sController.playSound("slap");
                            return Yield(3, new WaitForSeconds(0.15f));
                        }

                    case 3:
                        {
                            // This runs 0.15 s after the slap sound, so the two sounds play one
                            // after the other rather than together.
                            adb.sManager.playSound("bigPain");
                            break;
                        }
                }

                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Knock-back sequence: it pushes the player backward, plays a pain sound and locks input for a
    /// quarter second.
    /// </summary>
    [Serializable]
    internal sealed class HitBackGenerator : GenericGenerator<WaitForSeconds>
    {
        public HitBackGenerator(playerController self_)
        {
            this.self_ = self_;
        }

        /// <summary>
        /// Each enumeration gets its own Enumerator, which starts at the entry state. Reusing the
        /// generator therefore replays the whole sequence.
        /// </summary>
        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new playerController.HitBackGenerator.Enumerator(self_);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            public Enumerator(playerController self_)
            {
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            self_.clearBuffers();
                            // The backward push equals the current speed with the sign flipped.
                            // The clamp then sets a minimum of 3. For example, speed 1.5 gives
                            // -1.5, which is above -3 and so becomes -3, while speed 7 stays at
                            // -7.
                            self_.finalDirectionBuffer.z = -self_.chController.velocity.magnitude;
                            if (self_.finalDirectionBuffer.z > -3f)
                            {
                                self_.finalDirectionBuffer.z = -3f;
                            }
                            self_.sManager.playSound("pain");
                            self_.ignoreBackwardJump = false;
                            // Input is paused here and is released only in case 2. If the
                            // coroutine is stopped during the wait, the pause stays on.
                            self_.@global.inputPause = true;
                            return Yield(2, new WaitForSeconds(0.25f));
                        }

                    case 1:
                        return false;

                    case 2:
                        {
                            self_.@global.inputPause = false;
                            break;
                        }
                }

                YieldDefault(1);
                return false;
            }

            internal playerController self_;
        }

        internal playerController self_;
    }

    /// <summary>
    /// Surface-sticking sequence. Pressing Jump, or touching the right half of the screen, detaches
    /// the player. Otherwise the first MoveNext moves the player one frame along the parent
    /// surface.
    /// </summary>
    [Serializable]
    internal sealed class StickyMovementGenerator : GenericGenerator<WaitForSeconds>
    {
        public StickyMovementGenerator(playerController self_)
        {
            this.self_ = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new playerController.StickyMovementGenerator.Enumerator(self_);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            public Enumerator(playerController self_)
            {
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            // Jump is tested before touches. A press of the button skips the touch
                            // scan and takes the detach path that uses the 0.7 alignment
                            // threshold.
                            if (!Input.GetButtonDown("Jump"))
                            {
                                for (touchIndex = 0; touchIndex < Input.touches.Length; touchIndex++)
                                {
                                    // A touch counts when its x is at least half of screenWidth,
                                    // which is the right half in screen pixels. For example, with
                                    // a width of 1080, a touch at x = 540 detaches and a touch at
                                    // x = 539 does not. Only the first such touch matters, because
                                    // the branch returns.
                                    if (!(Input.touches[touchIndex].position.x < self_.@global.screenWidth / 2))
                                    {
                                        self_.releasePlayerTransform();
                                        self_.clearBuffers();
                                        if (Vector3.Dot(self_.transform.up, self_.aParent.transform.up) > 0.85f)
                                        {
                                            self_.directAcceleration = self_.aParent.transform.up * 10;
                                        }
                                        else
                                        {
                                            self_.directAcceleration = (self_.transform.up * 10);
                                        }
                                        self_.directAcceleration = self_.transform.up * 10;
                                        self_.resetPlayerRotation();
                                        self_.gameplayMode = 1;
                                        self_.stickyMoveLocked = true;
                                        self_.stickyMoveTimer = 0;
                                        // The touch detach resumes in case 3 and the Jump detach
                                        // resumes in case 2. Both set balloonAllowed 0.15 s later,
                                        // so a balloon cannot be used right after leaving the
                                        // surface.
                                        return Yield(3, new WaitForSeconds(0.15f));
                                    }
                                }
                                localButtonDownDirection = self_.playerDirection.x;
                                // This rolls the visible child about its right axis at a rate of
                                // |buffer z| × rotationSpeed per second. The sign flips when
                                // velocity points against lookDirection. For example, with z = 4
                                // and rotationSpeed = 90, the child turns 360° per second, forward
                                // or backward. Unity's Mathf.Sign returns 1 for 0, so a player
                                // standing still turns in the negative sense.
                                self_.mainChild.transform.Rotate((Vector3.right * Mathf.Abs(self_.finalDirectionBuffer.z) * self_.rotationSpeed) * -Mathf.Sign(Vector3.Dot(self_.chController.velocity, self_.lookDirection)) * Time.deltaTime);
                                self_.applyGroundFriction();
                                // Friction and the forward-speed update run before finalDirection
                                // is built, so this frame's buffer z already includes them.
                                self_.updateForwardSpeed();
                                forwardDirAbsolut = self_.aParent.transform.TransformDirection(Vector3.forward);
                                rightDirAbsolut = self_.aParent.transform.TransformDirection(Vector3.right);
                                // lookDirection is refreshed here, after the roll above used the
                                // previous frame's value.
                                self_.lookDirection = self_.transform.rotation * Vector3.forward;
                                rightDirAbsoluteAndLook = self_.transform.localRotation * Vector3.right;
                                // This is the cosine between the surface's forward axis and the
                                // player's facing, and it scales the speed. For example, z = 6
                                // facing straight along the surface moves at 6 units/s, at 60° off
                                // at 3, and at 90° it stops. Facing backward gives a negative
                                // value, which reverses the motion.
                                horizontalMovementPower = Vector3.Dot(forwardDirAbsolut, self_.lookDirection);
                                self_.finalDirection = forwardDirAbsolut;
                                // Scaling x, z and y separately by the same factor is the same as
                                // multiplying the whole vector. The y term lets the motion follow
                                // a tilted surface.
                                self_.finalDirection.x = self_.finalDirection.x * (self_.finalDirectionBuffer.z * horizontalMovementPower);
                                self_.finalDirection.z = self_.finalDirection.z * (self_.finalDirectionBuffer.z * horizontalMovementPower);
                                self_.finalDirection.y = self_.finalDirection.y * (self_.finalDirectionBuffer.z * horizontalMovementPower);
                                self_.chController.Move(self_.finalDirection * Time.deltaTime);
                                // After this single frame of movement the machine finishes without
                                // yielding. Continuous sticking depends on something else starting
                                // the sequence again each frame.
                                break;
                            }
                            self_.releasePlayerTransform();
                            self_.clearBuffers();
                            // When the player's up axis is within about 45° of the surface's up
                            // axis (dot above 0.7), the 10-unit push uses the surface normal.
                            // Otherwise it uses the player's own up axis.
                            if (Vector3.Dot(self_.transform.up, self_.aParent.transform.up) > 0.7f)
                            {
                                self_.directAcceleration = self_.aParent.transform.up * 10;
                            }
                            else
                            {
                                self_.directAcceleration = (self_.transform.up * 10);
                            }
                            // The rotation is reset and mode 1 is set after the push is chosen,
                            // because the branch above reads transform.up before the reset changes
                            // it.
                            self_.resetPlayerRotation();
                            self_.gameplayMode = 1;
                            // stickyMoveLocked with its timer zeroed is set on both detach paths.
                            self_.stickyMoveLocked = true;
                            self_.stickyMoveTimer = 0;
                            return Yield(2, new WaitForSeconds(0.15f));
                        }

                    case 1:
                        return false;

                    case 2:
                        {
                            self_.balloonAllowed = true;
                            return false;
                        }

                    case 3:
                        {
                            self_.balloonAllowed = true;
                            return false;
                        }
                }

                YieldDefault(1);
                return false;
            }

            internal int touchIndex;

            internal float localButtonDownDirection;

            internal Vector3 forwardDirAbsolut;

            internal Vector3 rightDirAbsolut;

            internal Vector3 rightDirAbsoluteAndLook;

            internal float horizontalMovementPower;

            internal playerController self_;
        }

        internal playerController self_;
    }

    /// <summary>
    /// Recovery after a trap or dodge. It restores the menu, camera, input, HUD and roll at once,
    /// and makes the player killable again half a second later.
    /// </summary>
    [Serializable]
    internal sealed class TrapSolvedGenerator : GenericGenerator<WaitForSeconds>
    {
        public TrapSolvedGenerator(playerController self_)
        {
            this.self_ = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new playerController.TrapSolvedGenerator.Enumerator(self_);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            public Enumerator(playerController self_)
            {
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            self_.@global.omitGameMenu = false;
                            self_.clearBuffers();
                            self_.@global.mCamera.resetCamValues();
                            self_.gameplayMode = 1;
                            self_.@global.inputPause = false;
                            // maxYSpeed is set to zero together with the cleared buffers, so no
                            // vertical speed carries over from the trap.
                            self_.maxYSpeed = 0;
                            self_.@global.gHud.showHudHeader();
                            self_.smoothRoll = 0;
                            return Yield(2, new WaitForSeconds(0.5f));
                        }

                    case 1:
                        return false;

                    case 2:
                        {
                            // playerKillAble returns only after the 0.5 s wait. The player cannot
                            // be killed during that window, and also if the coroutine is stopped
                            // early.
                            self_.playerKillAble = true;
                            break;
                        }
                }

                YieldDefault(1);
                return false;
            }

            internal playerController self_;
        }

        internal playerController self_;
    }

    /// <summary>
    /// Sideways dodge. jumpDir picks the side: negative values go left, and zero or positive values
    /// go right.
    /// </summary>
    [Serializable]
    internal sealed class DodgeSidewardGenerator : GenericGenerator<WaitForSeconds>
    {
        public DodgeSidewardGenerator(int jumpDir, playerController self_)
        {
            this.jumpDir = jumpDir;
            this.self_ = self_;
            
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new playerController.DodgeSidewardGenerator.Enumerator(jumpDir, self_);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            public Enumerator(int jumpDir, playerController self_)
            {
                this.jumpDir = jumpDir;
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            self_.@global.gHud.hideArrows();
                            // diffLevel is clamped to the range 0.5 to 0.7 to set the slow motion.
                            // For example, diffLevel 1 gives 0.7, and 0.2 gives 0.5.
                            // WaitForSeconds counts scaled time, so the 0.55 s wait below lasts
                            // about 0.55 / 0.7 ≈ 0.79 s to 0.55 / 0.5 = 1.1 s of real time.
                            Time.timeScale = 1f * Mathf.Clamp(self_.@global.levelG.diffLevel, 0.5f, 0.7f);
                            if (jumpDir < 0)
                            {
                                self_.playAnimation("dodgeJumpLeft");
                            }
                            else
                            {
                                self_.playAnimation("dodgeJumpRight");
                            }
                            self_.clearBuffers();
                            // The player's right axis is scaled by jumpDir and then flattened.
                            // Flattening comes before the ×8, so a tilted player gets a horizontal
                            // push shorter than 8 × |jumpDir|. jumpDir 0 gives no sideways push,
                            // but the right-hand animation still plays.
                            direction = self_.transform.TransformDirection(Vector3.right * jumpDir);
                            direction.y = 0;
                            direction *= 8;
                            self_.directAcceleration = direction;
                            // The forward buffer is zeroed so the dodge is purely sideways plus
                            // the 8-unit vertical hop.
                            self_.finalDirectionBuffer.y = 8f;
                            self_.finalDirectionBuffer.z = 0;
                            self_.gameplayMode = 2;
                            return Yield(2, new WaitForSeconds(0.55f));
                        }

                    case 1:
                        return false;

                    case 2:
                        {
                            // The time scale goes back to normal on every path. The trapSolved
                            // coroutine starts only if the player is alive and gameplayMode is not
                            // 4.
                            Time.timeScale = 1f;
                            if (!self_.playerIsDead && self_.gameplayMode != 4)
                            {
                                self_.StartCoroutine_Auto(self_.trapSolved());
                                self_.smoothRoll = 0;
                            }
                            break;
                        }
                }

                YieldDefault(1);
                return false;
            }

            internal Vector3 direction;

            internal int jumpDir;

            internal playerController self_;
        }

        internal int jumpDir;

        internal playerController self_;
    }

    /// <summary>
    /// Forward dodge over an obstacle. It gives a small flattened forward push of 5 and a vertical
    /// hop of 16, in the same clamped slow motion as the sideways dodge.
    /// </summary>
    [Serializable]
    internal sealed class DodgeFrontalGenerator : GenericGenerator<WaitForSeconds>
    {
        public DodgeFrontalGenerator(playerController self_)
        {
            this.self_ = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new playerController.DodgeFrontalGenerator.Enumerator(self_);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            public Enumerator(playerController self_)
            {
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            self_.@global.gHud.hideArrows();
                            Time.timeScale = 1f * Mathf.Clamp(self_.@global.levelG.diffLevel, 0.5f, 0.7f);
                            self_.playAnimation("trampJump");
                            direction = self_.transform.forward;
                            direction.y = 0;
                            direction *= 5;
                            self_.directAcceleration = direction;
                            self_.finalDirectionBuffer.y = 16f;
                            self_.gameplayMode = 2;
                            return Yield(2, new WaitForSeconds(0.55f));
                        }

                    case 1:
                        return false;

                    case 2:
                        {
                            Time.timeScale = 1f;
                            if (!self_.playerIsDead && self_.gameplayMode != 4)
                            {
                                self_.StartCoroutine_Auto(self_.trapSolved());
                                self_.smoothRoll = 0;
                                // The forward buffer is set to 10 only on the success path, so a
                                // failed dodge keeps whatever buffer value is left.
                                self_.finalDirectionBuffer.z = 10f;
                            }
                            break;
                        }
                }

                YieldDefault(1);
                return false;
            }

            internal Vector3 direction;

            internal playerController self_;
        }

        internal playerController self_;
    }

    /// <summary>
    /// Slide dodge under an obstacle. It clears the buffers, pushes the player forward by 10 with
    /// no hop, and makes the player unkillable, all in clamped slow motion.
    /// </summary>
    [Serializable]
    internal sealed class DodgeDownSlideGenerator : GenericGenerator<WaitForSeconds>
    {
        public DodgeDownSlideGenerator(playerController self_)
        {
            this.self_ = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new playerController.DodgeDownSlideGenerator.Enumerator(self_);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            public Enumerator(playerController self_)
            {
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            self_.clearBuffers();
                            self_.@global.gHud.hideArrows();
                            Time.timeScale = 1f * Mathf.Clamp(self_.@global.levelG.diffLevel, 0.5f, 0.7f);
                            direction = self_.transform.forward;
                            direction.y = 0;
                            direction *= 10;
                            self_.directAcceleration = direction;
                            self_.gameplayMode = 2;
                            // Nothing in this sequence sets playerKillAble back to true. That
                            // happens only through whatever the trapSolved coroutine does, which
                            // starts only on the success path below.
                            self_.playerKillAble = false;
                            // This slide waits 0.25 s of scaled time, which is 0.36 s to 0.5 s in
                            // real time for scales of 0.7 to 0.5.
                            return Yield(2, new WaitForSeconds(0.25f));
                        }

                    case 1:
                        return false;

                    case 2:
                        {
                            Time.timeScale = 1f;
                            if (!self_.playerIsDead && self_.gameplayMode != 4)
                            {
                                self_.StartCoroutine_Auto(self_.trapSolved());
                                self_.finalDirectionBuffer.z = 10f;
                            }
                            break;
                        }
                }

                YieldDefault(1);
                return false;
            }

            internal Vector3 direction;

            internal playerController self_;
        }

        internal playerController self_;
    }

    /// <summary>
    /// Start of an enemy grab. trans is the transform the player is attached to, and enemy is
    /// recorded as the grabbing enemy.
    /// </summary>
    [Serializable]
    internal sealed class GrabTriggeredGenerator : GenericGenerator<WaitForSeconds>
    {
        public GrabTriggeredGenerator(Transform trans, GameObject enemy, playerController self_)
        {
            this.trans = trans;
            this.enemy = enemy;
            this.self_ = self_;
            
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new playerController.GrabTriggeredGenerator.Enumerator(trans, enemy, self_);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            public Enumerator(Transform trans, GameObject enemy, playerController self_)
            {
                this.trans = trans;
                this.enemy = enemy;
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            self_.enemyGrabbing = enemy;
                            self_.grab = true;
                            // Input is paused at once and nothing here releases it, so it stays
                            // paused throughout the grab mode that follows.
                            self_.@global.inputPause = true;
                            self_.clearBuffers();
                            return Yield(2, new WaitForSeconds(0.4f));
                        }

                    case 1:
                        return false;

                    case 2:
                        {
                            // Mode 7 is set before the player is attached and the rotations are
                            // reset, and mode 11 is set after. The mode-setting method therefore
                            // sees both values in that order.
                            self_.setGameplayMode(7);
                            self_.setPlayerTransform(trans);
                            self_.resetPlayerLocalRotation();
                            self_.resetMainChildRotation();
                            self_.setGameplayMode(11);
                            self_.@global.gHud.showStrike();
                            // The grab counters and timer start from zero for each new grab, so
                            // values from a previous grab never carry over.
                            self_.grabCount = 0;
                            self_.grabHit = 0;
                            self_.grabTimer = 0;
                            self_.@global.gHud.hideHudHeader();
                            break;
                        }
                }

                YieldDefault(1);
                return false;
            }

            internal Transform trans;

            internal GameObject enemy;

            internal playerController self_;
        }

        internal Transform trans;

        internal GameObject enemy;

        internal playerController self_;
    }

    /// <summary>
    /// Release from a swing. It frees the player, launches them forward by 9 and up by 8, and
    /// restores input, then allows the balloon again 0.1 s later.
    /// </summary>
    [Serializable]
    internal sealed class SwingReleaseGenerator : GenericGenerator<WaitForSeconds>
    {
        public SwingReleaseGenerator(playerController self_)
        {
            this.self_ = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new playerController.SwingReleaseGenerator.Enumerator(self_);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            public Enumerator(playerController self_)
            {
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            // The player becomes killable at the moment of release, before the
                            // launch, not after the wait.
                            self_.playerKillAble = true;
                            self_.sManager.playSound("yupsi");
                            self_.releasePlayerTransform();
                            self_.finalDirectionBuffer.z = 9f;
                            self_.finalDirectionBuffer.y = 8f;
                            self_.gameplayMode = 1;
                            self_.@global.inputPause = false;
                            return Yield(2, new WaitForSeconds(0.1f));
                        }

                    case 1:
                        return false;

                    case 2:
                        {
                            self_.balloonAllowed = true;
                            break;
                        }
                }

                YieldDefault(1);
                return false;
            }

            internal playerController self_;
        }

        internal playerController self_;
    }

    /// <summary>
    /// Leaving a boat. It frees the player, removes any roll, launches forward by 8 and up by 10,
    /// and restores input half a second later.
    /// </summary>
    [Serializable]
    internal sealed class BoatReleaseGenerator : GenericGenerator<WaitForSeconds>
    {
        public BoatReleaseGenerator(playerController self_)
        {
            this.self_ = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new playerController.BoatReleaseGenerator.Enumerator(self_);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            public Enumerator(playerController self_)
            {
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            self_.gameplayMode = 1;
                            self_.releasePlayerTransform();
                            self_.@global.mCamera.resetCamValues();
                            // Only the roll (the Euler z angle) is zeroed, while pitch and yaw are
                            // kept. For example, (10, 90, 25) becomes (10, 90, 0). The round trip
                            // through Euler angles can report equivalent angles in a different
                            // form.
                            rollAngle = 0;
                            itemRotation = self_.transform.rotation;
                            itemRotationEulerAngle = itemRotation.eulerAngles;
                            itemRotationEulerAngle.z = rollAngle;
                            itemRotation.eulerAngles = itemRotationEulerAngle;
                            self_.transform.rotation = itemRotation;
                            // The buffers are cleared after the rotation fix and right before the
                            // launch values are written, so only the launch speeds remain.
                            self_.clearBuffers();
                            self_.finalDirectionBuffer.z = 8f;
                            self_.finalDirectionBuffer.y = 10f;
                            return Yield(2, new WaitForSeconds(0.5f));
                        }

                    case 1:
                        return false;

                    case 2:
                        {
                            self_.@global.inputPause = false;
                            // Height damping is turned off together with the input release, 0.5 s
                            // after launch.
                            self_.@global.mCamera.disableHeightDamping();
                            break;
                        }
                }

                YieldDefault(1);
                return false;
            }

            internal float rollAngle;

            internal Quaternion itemRotation;

            internal Vector3 itemRotationEulerAngle;

            internal playerController self_;
        }

        internal playerController self_;
    }

    [Serializable]
    internal sealed class FlightTriggeredGenerator : GenericGenerator<WaitForSeconds>
    {
        public FlightTriggeredGenerator(Transform @object, Transform parentTransform, playerController self_)
        {
            this.@object = @object;
            this.parentTransform = parentTransform;
            this.self_ = self_;
            
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new playerController.FlightTriggeredGenerator.Enumerator(@object, parentTransform, self_);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            public Enumerator(Transform @object, Transform parentTransform, playerController self_)
            {
                this.@object = @object;
                this.parentTransform = parentTransform;
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            self_.@global.inputPause = true;
                            self_.clearBuffers();
                            // The target point uses the player's own height, so LookAt turns the
                            // player only around the vertical axis, without pitching.
                            objectPos = new Vector3(@object.transform.position.x, self_.transform.position.y, @object.transform.position.z);
                            self_.transform.LookAt(objectPos);
                            self_.resetMainChildRotation();
                            distance = @object.transform.position - self_.transform.position;
                            // The launch speeds grow with the straight-line distance. For example,
                            // a 2-unit gap gives 10 up and 7 forward, and a 4-unit gap gives 20
                            // and 14.
                            self_.finalDirectionBuffer.y = 5f * distance.magnitude;
                            self_.finalDirectionBuffer.z = 3.5f * distance.magnitude;
                            return Yield(2, new WaitForSeconds(0.25f));
                        }

                    case 1:
                        return false;

                    case 2:
                        {
                            // After the 0.25 s hop the player is snapped exactly onto the object,
                            // however far the launch actually carried them. The player is then
                            // turned, switched to mode 6 and attached.
                            self_.transform.position = @object.transform.position;
                            self_.setLookAtDirection(@object.transform.forward, 16);
                            self_.gameplayMode = 6;
                            self_.@global.inputPause = false;
                            self_.setPlayerTransform(parentTransform);
                            self_.removeHoney();
                            self_.@global.mCamera.setFlightValues();
                            // SendMessageUpwards calls activateFlight on components of the object
                            // and of its parents. By Unity's default it requires a receiver and
                            // logs an error when none exists.
                            @object.SendMessageUpwards("activateFlight");
                            break;
                        }
                }

                YieldDefault(1);
                return false;
            }

            internal Vector3 objectPos;

            internal Vector3 distance;

            internal Transform @object;

            internal Transform parentTransform;

            internal playerController self_;
        }

        internal Transform @object;

        internal Transform parentTransform;

        internal playerController self_;
    }

    /// <summary>
    /// Power slam. A small hop is followed by the slam animation in mode 15 and a short burst of
    /// quarter-speed time.
    /// </summary>
    [Serializable]
    internal sealed class DoPowerSlamGenerator : GenericGenerator<WaitForSeconds>
    {
        public DoPowerSlamGenerator(playerController self_)
        {
            this.self_ = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new playerController.DoPowerSlamGenerator.Enumerator(self_);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            public Enumerator(playerController self_)
            {
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                // continueProcessing is never changed, so the balloon check below compares active
                // with true.
                bool continueProcessing = true;
                switch (_state)
                {
                    default:
                        {
                            self_.sManager.playSound("powerSlam");
                            // The player is unkillable from the first step, and nothing in this
                            // sequence sets playerKillAble back.
                            self_.playerKillAble = false;
                            self_.resetMainChildRotation();
                            self_.resetPlayerRotation();
                            self_.@global.gHud.hidePowerSlamButton();
                            self_.finalDirectionBuffer.y = 8f;
                            return Yield(2, new WaitForSeconds(0.25f));
                        }

                    case 1:
                        return false;

                    case 2:
                        {
                            self_.playAnimation("powerSlam");
                            self_.gameplayMode = 15;
                            if (self_.balloonInteractive.active == continueProcessing)
                            {
                                self_.clearBalloon();
                            }
                            // At a time scale of 0.25, the 0.15 s scaled wait lasts about 0.6 s of
                            // real time before normal speed returns.
                            Time.timeScale = 0.25f;
                            return Yield(3, new WaitForSeconds(0.15f));
                        }

                    case 3:
                        {
                            Time.timeScale = 1f;
                            break;
                        }
                }

                YieldDefault(1);
                return false;
            }

            internal playerController self_;
        }

        internal playerController self_;
    }

    /// <summary>
    /// Fade for a touched item. The collider's object must carry a fadeItem component, because the
    /// cast below yields null without one and the next line dereferences it.
    /// </summary>
    [Serializable]
    internal sealed class FadeItemGenerator : GenericGenerator<WaitForSeconds>
    {
        public FadeItemGenerator(Collider @object)
        {
            this.@object = @object;
            
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new playerController.FadeItemGenerator.Enumerator(@object);
        }

        [Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            public Enumerator(Collider @object)
            {
                this.@object = @object;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            iceSC = null;
                            // The component is looked up by its type name as a string and then
                            // cast, so a component with that name of another type would also give
                            // null.
                            iceSC = @object.gameObject.GetComponent("fadeItem") as fadeItem;
                            iceSC.enabled = true;
                            // The component is enabled first, and activateFade is called only
                            // after at least 0.01 s of scaled time. This puts the two calls in
                            // separate frames.
                            return Yield(2, new WaitForSeconds(0.01f));
                        }

                    case 1:
                        return false;

                    case 2:
                        {
                            iceSC.activateFade();
                            break;
                        }
                }

                YieldDefault(1);
                return false;
            }

            internal fadeItem iceSC;

            internal Collider @object;
        }

        internal Collider @object;
    }

    [Serializable]
    internal sealed partial class OnTriggerEnterGenerator : GenericGenerator<WaitForSeconds>
    {
        /// <summary>
        /// The constructor captures the entered collider and the controller. GetEnumerator passes
        /// both into each new Enumerator.
        /// </summary>
        public OnTriggerEnterGenerator(Collider @object, playerController self_)
        {
            this.@object = @object;
            this.self_ = self_;
            
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new playerController.OnTriggerEnterGenerator.Enumerator(@object, self_);
        }

        [Serializable]
        internal sealed partial class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Each Enumerator keeps its own copy of the references, so separate trigger entries
            /// run independent sequences.
            /// </summary>
            public Enumerator(Collider @object, playerController self_)
            {
                this.@object = @object;
                this.self_ = self_;
                
            }

            /// <summary>
            /// The fields below hold working values for one run of this trigger's state machine.
            /// Because they are instance fields, they survive across the waits between steps.
            /// </summary>
            internal string itemName;

            internal float rollAngle;

            internal Quaternion itemRotation;

            internal Vector3 itemRotationEulerAngle;

            internal Vector3 transLookForward;

            internal Vector3 transLookRight;

            internal float diffAngle;

            internal Collider @object;

            internal playerController self_;
        }

        internal Collider @object;

        internal playerController self_;
    }
}
