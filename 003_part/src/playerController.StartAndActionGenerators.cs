/*
 * Coroutine bodies for the player controller, each written as a Boo generator whose nested
 * Enumerator runs the body as a state machine in MoveNext. State 0 runs the first part, each Yield
 * stores the next state with a WaitForSeconds, and state 1 marks the routine done so that later
 * calls return false. StartGenerator connects the player to scene objects, the globals component
 * and the level's upgrade levels (helmet, fist, magnet), and lays out the touch triangles and HUD
 * button rectangles; in the OS X editor it can start letsRoll itself. LetsRollGenerator readies
 * the player after a start or respawn; the two crazy generators turn on crazy mode with a
 * 0.1-second back-hit window; OnControllerColliderHitGenerator reacts to the tag of what the
 * CharacterController touched. All of them read and write fields of the same playerController and
 * its globals object, so the result depends on which routine ran last.
 */
using System;
using System.Collections;

public partial class playerController : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// The body is empty, so calling this base version has no effect.
    /// </summary>
    public virtual void Main()
    {
    }

    /// <summary>
    /// Level-start routine. It runs one pass of set-up, and it pauses for half a second only when
    /// helmet type 1 is chosen. Iterating it again builds a fresh Enumerator, so the whole set-up would run
    /// a second time.
    /// </summary>
    [Serializable]
    internal sealed class StartGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        /// <summary>
        /// Player passed to the constructor; every Enumerator created by GetEnumerator acts on this
        /// same controller.
        /// </summary>
        internal playerController player;

        public StartGenerator(playerController self_)
        {
            player = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(player);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// These fields hold the routine's locals so that values such as helmetType and the
            /// four helmet objects survive across the half-second yield, when MoveNext is called
            /// again in state 2.
            /// </summary>
            internal UnityEngine.GameObject globalsObject;
            internal float screenDivisor;
            internal UnityEngine.GameObject helmet0;
            internal UnityEngine.GameObject helmet1;
            internal UnityEngine.GameObject helmet2;
            internal UnityEngine.GameObject helmet3;
            internal int helmetType;
            internal UnityEngine.GameObject fistLeft;
            internal UnityEngine.GameObject fistRight;
            internal int interpolateCount;
            internal int index;
            internal int areaHeight;
            internal int areaX;
            internal int areaY;
            internal int buttonSize;
            internal UnityEngine.Vector2 buttonPos;
            internal UnityEngine.GameObject testStartPos;
            internal playerController player;

            public Enumerator(playerController self_)
            {
                player = self_;
            }

            /// <summary>
            /// The first call runs everything up to the helmet choice. With helmet type 1 it
            /// returns after yielding, and the next call enters case 2, which breaks out to the
            /// shared tail below the switch. Types 0, 2 and 3 reach that tail within the first
            /// call. The tail ends in state 1, so any later call returns false at case 1.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        cGlobals.hideActivityView();
                        // chController is fetched here; OnControllerColliderHitGenerator later
                        // reads its velocity on crate hits.
                        player.chController = (player.GetComponent(typeof(UnityEngine.CharacterController)) as UnityEngine.CharacterController);
                        globalsObject = UnityEngine.GameObject.FindWithTag("globals");
                        // globals is found by tag and its component by string name; every later
                        // use of levelG and of the screen sizes goes through player.@global, so
                        // this assignment must come first.
                        player.@global = (globalsObject.GetComponent("globals") as globals);
                        // The triangles' left edge lies at Screen.width / screenDivisor; when
                        // getScreenRatio exceeds 1.5 the divisor 2.5 moves that edge further left.
                        // Example: width 1920 gives about 872.7 with 2.2, or 768 with 2.5.
                        screenDivisor = 2.2f;
                        if (lodInfo.getScreenRatio() > 1.5f)
                        {
                            screenDivisor = 2.5f;
                        }
                        // pB1..pB3 are (w/d, h), (w/d, 0), (w, 0) and pJ1..pJ3 are (w/d, h), (w,
                        // 0), (w, h); the two triangles share the diagonal from (w/d, h) to (w, 0)
                        // and together cover the strip from x = w/d to the right screen edge.
                        player.pB1.x = UnityEngine.Screen.width / screenDivisor;
                        player.pB1.y = UnityEngine.Screen.height;
                        player.pB2.x = UnityEngine.Screen.width / screenDivisor;
                        player.pB2.y = 0;
                        player.pB3.x = UnityEngine.Screen.width;
                        player.pB3.y = 0;
                        player.pJ1.x = UnityEngine.Screen.width / screenDivisor;
                        player.pJ1.y = UnityEngine.Screen.height;
                        player.pJ2.x = UnityEngine.Screen.width;
                        player.pJ2.y = 0;
                        player.pJ3.x = UnityEngine.Screen.width;
                        player.pJ3.y = UnityEngine.Screen.height;
                        // Called only after all six triangle points have been set for the current
                        // screen size.
                        player.calculateStickLength();
                        // grabMask is widened to rigid bodies, enemies and the extra enemy mask
                        // only when movesStatus is positive; otherwise it keeps its existing
                        // value.
                        if (player.@global.levelG.movesStatus > 0)
                        {
                            player.grabMask = (player.rbMask | player.enemyMask) | player.enemyOptExMask;
                        }
                        player.sManager = ((soundManager)player.gameObject.GetComponent(typeof(soundManager)));
                        player.aManager = ((animationManager)player.gameObject.GetComponent(typeof(animationManager)));
                        // -1 counts as ready: LetsRollGenerator hides an ability button only while
                        // its timer is above 0.
                        player.gumSlapCoolDownTimer = -1;
                        player.crazyPotionCoolDownTimer = -1;
                        player.powerSlamCoolDownTimer = -1;
                        player.moveAllowed = true;
                        player.actionLockedDuration = 0;
                        // GameObject.Find returns only active objects and gives null when no
                        // object has the name, so each of these names must exist and be active in
                        // the scene at this point.
                        player.mainRotation = UnityEngine.GameObject.Find("playerRotation");
                        player.mainChildRenderer = UnityEngine.GameObject.Find("mainChildRenderer").renderer;
                        player.mainChildBalloonRot = UnityEngine.GameObject.Find("mainChildBalloonRot");
                        player.staticPlayer = UnityEngine.GameObject.Find("staticPlayer");
                        player.honeyInteractive = UnityEngine.GameObject.Find("honeyInteractive");
                        helmet0 = UnityEngine.GameObject.Find("iHelmet0");
                        helmet1 = UnityEngine.GameObject.Find("iHelmet1");
                        helmet2 = UnityEngine.GameObject.Find("iHelmet2");
                        helmet3 = UnityEngine.GameObject.Find("iHelmet3");
                        // All four helmet renderers are switched on before three of the helmets
                        // are destroyed and the chosen one is deactivated after the helmet choice.
                        helmet0.renderer.enabled = true;
                        helmet1.renderer.enabled = true;
                        helmet2.renderer.enabled = true;
                        helmet3.renderer.enabled = true;
                        player.helmetAnim0 = UnityEngine.GameObject.Find("HelmetAnim0");
                        player.helmetAnim1 = UnityEngine.GameObject.Find("HelmetAnim1");
                        player.helmetAnim2 = UnityEngine.GameObject.Find("HelmetAnim2");
                        player.helmetAnim3 = UnityEngine.GameObject.Find("HelmetAnim3");
                        player.honeyInteractive.renderer.enabled = true;
                        // helmetStatus decides which helmet and helmet animation stay; each branch
                        // loads the matching hItems/helmetDestN prefab from Resources and destroys
                        // the other three helmets and their animations. Types 2 and 3 are tested
                        // after the switch, so they run in the same pass as type 0.
                        helmetType = player.@global.levelG.helmetStatus;
                        if (helmetType == 0)
                        {
                            player.currentHelmet = helmet0;
                            player.currentHelmetDest = (UnityEngine.GameObject)UnityEngine.Resources.Load("hItems/helmetDest0", typeof(UnityEngine.GameObject));
                            player.currentHelmetAnim = player.helmetAnim0;
                            UnityEngine.Object.Destroy(helmet1);
                            UnityEngine.Object.Destroy(helmet2);
                            UnityEngine.Object.Destroy(helmet3);
                            UnityEngine.Object.Destroy(player.helmetAnim1);
                            UnityEngine.Object.Destroy(player.helmetAnim2);
                            UnityEngine.Object.Destroy(player.helmetAnim3);
                        }
                        if (helmetType == 1)
                        {
                            player.currentHelmet = helmet1;
                            player.currentHelmetDest = (UnityEngine.GameObject)UnityEngine.Resources.Load("hItems/helmetDest1", typeof(UnityEngine.GameObject));
                            player.currentHelmetAnim = player.helmetAnim1;
                            UnityEngine.Object.Destroy(helmet0);
                            UnityEngine.Object.Destroy(helmet2);
                            UnityEngine.Object.Destroy(helmet3);
                            UnityEngine.Object.Destroy(player.helmetAnim0);
                            UnityEngine.Object.Destroy(player.helmetAnim2);
                            UnityEngine.Object.Destroy(player.helmetAnim3);
                            // Type 1 alone yields here. The next MoveNext, half a second later,
                            // enters case 2 and continues after the switch with helmetType still
                            // 1, so the type 2 and 3 checks are skipped.
                            return Yield(2, new UnityEngine.WaitForSeconds(0.5f));
                        }
                        break;
                }
                if (helmetType == 2)
                {
                    player.currentHelmet = helmet2;
                    player.currentHelmetDest = (UnityEngine.GameObject)UnityEngine.Resources.Load("hItems/helmetDest2", typeof(UnityEngine.GameObject));
                    player.currentHelmetAnim = player.helmetAnim2;
                    UnityEngine.Object.Destroy(helmet0);
                    UnityEngine.Object.Destroy(helmet1);
                    UnityEngine.Object.Destroy(helmet3);
                    UnityEngine.Object.Destroy(player.helmetAnim0);
                    UnityEngine.Object.Destroy(player.helmetAnim1);
                    UnityEngine.Object.Destroy(player.helmetAnim3);
                }
                if (helmetType == 3)
                {
                    player.currentHelmet = helmet3;
                    player.currentHelmetDest = (UnityEngine.GameObject)UnityEngine.Resources.Load("hItems/helmetDest3", typeof(UnityEngine.GameObject));
                    player.currentHelmetAnim = player.helmetAnim3;
                    UnityEngine.Object.Destroy(helmet0);
                    UnityEngine.Object.Destroy(helmet1);
                    UnityEngine.Object.Destroy(helmet2);
                    UnityEngine.Object.Destroy(player.helmetAnim0);
                    UnityEngine.Object.Destroy(player.helmetAnim1);
                    UnityEngine.Object.Destroy(player.helmetAnim2);
                }
                // The kept helmet and its animation start inactive; from here on they are reached
                // through currentHelmet and currentHelmetAnim.
                player.currentHelmet.active = false;
                player.currentHelmetAnim.active = false;
                player.balloonInteractive = UnityEngine.GameObject.Find("balloonInstant");
                player.lHand = UnityEngine.GameObject.Find("hand_l_1").transform;
                player.rHand = UnityEngine.GameObject.Find("hand_r_1").transform;
                // A stored value of 1 for useGoldenGloves forces fistStatus to 4 on the level's
                // globals before it is used as the index into hedgyFistL and hedgyFistR.
                if (pririTo.Singleton<ValueManagerIO>.instance.GetValue("useGoldenGloves") == 1)
                {
                    player.@global.levelG.fistStatus = 4;
                }
                // Each fist prefab is instantiated, parented to its hand bone and snapped to the
                // bone's origin with no local rotation, so it follows the hand animation.
                fistLeft = (UnityEngine.Object.Instantiate(player.hedgyFistL[player.@global.levelG.fistStatus] as UnityEngine.Object) as UnityEngine.GameObject);
                fistLeft.transform.parent = player.lHand;
                fistLeft.transform.localPosition = UnityEngine.Vector3.zero;
                fistLeft.transform.localRotation = UnityEngine.Quaternion.identity;
                fistRight = (UnityEngine.Object.Instantiate(player.hedgyFistR[player.@global.levelG.fistStatus] as UnityEngine.Object) as UnityEngine.GameObject);
                fistRight.transform.parent = player.rHand;
                fistRight.transform.localPosition = UnityEngine.Vector3.zero;
                fistRight.transform.localRotation = UnityEngine.Quaternion.identity;
                // Each fist instance needs a child named energyBall; both balls start inactive.
                player.hedgyEnergyBallL = fistLeft.transform.Find("energyBall").gameObject;
                player.hedgyEnergyBallR = fistRight.transform.Find("energyBall").gameObject;
                player.hedgyEnergyBallL.active = false;
                player.hedgyEnergyBallR.active = false;
                // From here on hedgyFistL and hedgyFistR are null; the instantiated fists are
                // reached only through the hand transforms and the energy-ball references.
                player.hedgyFistL = null;
                player.hedgyFistR = null;
                player.punchAttack = UnityEngine.GameObject.Find("punchAttack");
                player.powerSlam = UnityEngine.GameObject.Find("powerSlam");
                player.powerAttack = UnityEngine.GameObject.Find("powerAttack");
                player.sweepAttackL = UnityEngine.GameObject.Find("sweepAttackL");
                player.sweepAttackR = UnityEngine.GameObject.Find("sweepAttackR");
                player.upperCutAttack = UnityEngine.GameObject.Find("ucA");
                // Both sweep objects get the same name after they have been found, so a later Find
                // by sweepAttackL or sweepAttackR no longer matches them; the references stored
                // above are the handles to use.
                player.sweepAttackL.name = "sweepAttack";
                player.sweepAttackR.name = "sweepAttack";
                player.balloonExploderA = UnityEngine.GameObject.Find("balloonA");
                player.crazyBackHitAttack = UnityEngine.GameObject.Find("cbHit");
                // Bone paths are relative to the player's transform. The initial hip and head
                // rotations are fixed Euler angles of 17 and 288 degrees about x and are not read
                // from the bones.
                player.hipBone = player.transform.Find("hedgy_anims/HedgyMesh/mainChildRenderer/j1");
                player.headBone = player.transform.Find("hedgy_anims/HedgyMesh/mainChildRenderer/j1/head");
                player.hedgyMesh = player.transform.Find("hedgy_anims/HedgyMesh");
                player.initHedgyMeshPos = player.hedgyMesh.localPosition;
                player.initHipRotation = UnityEngine.Quaternion.Euler(17, 0, 0);
                player.initHeadRotation = UnityEngine.Quaternion.Euler(288, 0, 0);
                player.deformBones = true;
                // All attack objects start inactive. The crazy routines switch crazyBackHitAttack
                // on for 0.1 seconds, and LetsRollGenerator switches the punch, slam, power, sweep
                // and uppercut objects off again on each roll-in.
                player.blobDirt.active = false;
                player.punchAttack.active = false;
                player.powerSlam.active = false;
                player.powerAttack.active = false;
                player.sweepAttackR.active = false;
                player.sweepAttackL.active = false;
                player.upperCutAttack.active = false;
                player.balloonExploderA.active = false;
                player.crazyBackHitAttack.active = false;
                player.lookAtSpeed = 4f;
                // The spawn position is where the player was placed in the scene; respawn position
                // and rotation start equal to it, and the OS X editor branch below may replace
                // them.
                player.startPos = player.transform.position;
                player.respawnPos = player.startPos;
                player.respawnRot = player.transform.rotation;
                player.transform.position = player.startPos;
                // rotDirection starts along -z and the movement buffers start at zero; the base
                // rotations are copied from the transforms as they are now.
                player.rotDirection = new UnityEngine.Vector3(0, 0, -1);
                player.directAcceleration = new UnityEngine.Vector3(0, 0, 0);
                player.finalDirectionBuffer = new UnityEngine.Vector3(0, 0, 0);
                player.acceleratorBuffer = new UnityEngine.Vector3(0, 0, 0);
                player.baseChildRotation = player.mainChild.transform.localRotation;
                player.baseRotation = player.transform.rotation;
                // dirInterpolate gets interpolateCount (2) zero vectors; index is a field only
                // because it is the loop variable.
                interpolateCount = 2;
                player.dirInterpolate = new UnityEngine.Vector3[interpolateCount];
                for (index = 0; index < player.dirInterpolate.Length; index++)
                {
                    player.dirInterpolate[index] = new UnityEngine.Vector3(0, 0, 0);
                }
                player.trampolinRecharge = 0;
                player.helmetRecharge = 0;
                player.balloonRecharge = 0;
                player.honeyRecharge = 0;
                player.balloonActive = true;
                player.honeyActive = true;
                player.gravityActive = true;
                player.frameCounter = 0;
                player.touchId = -1;
                // LetsRollGenerator proceeds only when gameplayMode is 1, so this value has to be
                // in place before letsRoll runs.
                player.gameplayMode = 1;
                // The fixed tuning values that follow are written after resetPlayerValues and
                // resetHurtStatus, so if those calls touch the same fields, the values set here
                // are the ones that stay.
                player.resetPlayerValues();
                player.resetHurtStatus();
                player.playerGravity = 30;
                player.rotationSpeed = 280;
                player.rotIntFactor = 4.5f;
                player.jump = false;
                player.action = false;
                player.balloonHold = false;
                player.actionLocked = false;
                player.lockChildRotation = false;
                player.playerIsPushing = false;
                player.maxAccelSpeed = 8;
                player.maxRotSpeed = 225;
                player.jumpScreenY = 0;
                // trampolinSpeedY is 12 on every platform; only trampolinSpeedZ differs, 12 in the
                // OS X editor and 12.5 elsewhere.
                if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor)
                {
                    player.trampolinSpeedY = 12;
                }
                else
                {
                    player.trampolinSpeedY = 12;
                }
                if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor)
                {
                    player.trampolinSpeedZ = 12;
                }
                else
                {
                    player.trampolinSpeedZ = 12.5f;
                }
                player.megaTrampolinSpeedZ = 22;
                player.trampolinStay = false;
                player.trampolinJumped = false;
                player.trampolinJumpedSlow = false;
                player.blobPlaneAdd = 0;
                player.helmetStatus = 0;
                player.honeyTimer = 0;
                player.balloonTimer = 0;
                player.playerIsDead = false;
                player.playerKillAble = true;
                // allowTouches stays false until LetsRollGenerator's tail sets it to true after
                // its delay.
                player.allowTouches = false;
                player.watchToCam = false;
                player.balloonExploderA.renderer.enabled = true;
                player.lastAnim = 0;
                areaHeight = (player.@global.screenHeight / 5);
                areaX = (player.@global.screenWidth / 2) - (player.@global.screenWidth / 10);
                areaY = ((player.@global.screenHeight / 2) - (player.@global.screenHeight / 10)) - areaHeight;
                // screenWidth is of an integer type (its quotients go into int fields without a
                // cast), so screenWidth / 8 is integer division before rounding; a width of 1024
                // gives a button size of 128.
                buttonSize = (int)UnityEngine.Mathf.Round(player.@global.screenWidth / 8);
                // The menu and achievement rectangles are each screenWidth/8.5 wide and
                // screenWidth/8 tall, with y = screenHeight - screenWidth/8 so the bottom edge
                // lies at screenHeight. With 1024 by 768: menu x 12 (12.8 truncated), achievements
                // x 112, both at y 640, 120.47 by 128.
                areaX = (int)(0.0125f * player.@global.screenWidth);
                areaY = player.@global.screenHeight - (player.@global.screenWidth / 8);
                player.menuArea = new UnityEngine.Rect(areaX, areaY, player.@global.screenWidth / 8.5f, (player.@global.screenWidth / 8));
                areaX = (int)(0.11f * player.@global.screenWidth);
                areaY = player.@global.screenHeight - (player.@global.screenWidth / 8);
                player.achArea = new UnityEngine.Rect(areaX, areaY, player.@global.screenWidth / 8.5f, (player.@global.screenWidth / 8));
                // The three ability buttons are squares of buttonSize at y 0, centred at 36%, 50%
                // and 64% of screenWidth. With width 1024 their x values are 304.64, 448 and
                // 591.36.
                buttonPos = default(UnityEngine.Vector2);
                buttonPos.x = (0.36f * player.@global.screenWidth) - (buttonSize / 2);
                buttonPos.y = 0;
                player.gumSlapArea = new UnityEngine.Rect(buttonPos.x, buttonPos.y, buttonSize, buttonSize);
                buttonPos.x = (0.50f * player.@global.screenWidth) - (buttonSize / 2);
                buttonPos.y = 0;
                player.crazyPotionArea = new UnityEngine.Rect(buttonPos.x, buttonPos.y, buttonSize, buttonSize);
                buttonPos.x = (0.64f * player.@global.screenWidth) - (buttonSize / 2);
                buttonPos.y = 0;
                player.powerSlamArea = new UnityEngine.Rect(buttonPos.x, buttonPos.y, buttonSize, buttonSize);
                player.showSkinnedPlayer();
                player.resetAnimationMeshes();
                player.distanceLodObjects = UnityEngine.GameObject.FindGameObjectsWithTag("distanceLOD");
                player.currentBlobPlane = player.blobShadow;
                player.setBlobPlanes();
                // magnetStatus values outside 0 to 3 match none of these branches and leave
                // magnetRadius and magnetStrength unchanged.
                if (player.@global.levelG.magnetStatus == 0)
                {
                    player.magnetRadius = 1f;
                    player.magnetStrength = 0.55f;
                }
                if (player.@global.levelG.magnetStatus == 1)
                {
                    player.magnetRadius = 1.5f;
                    player.magnetStrength = 1.5f;
                }
                if (player.@global.levelG.magnetStatus == 2)
                {
                    player.magnetRadius = 2.25f;
                    player.magnetStrength = 1.6f;
                }
                if (player.@global.levelG.magnetStatus == 3)
                {
                    player.magnetRadius = 3.5f;
                    player.magnetStrength = 1.65f;
                }
                // Only in the OS X editor: if a testStartPos object exists, the player is moved
                // there, the respawn transform is taken from it and letsRoll is started from here.
                if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor)
                {
                    testStartPos = UnityEngine.GameObject.Find("testStartPos");
                    if (testStartPos)
                    {
                        player.transform.position = testStartPos.transform.position;
                        player.transform.rotation = testStartPos.transform.rotation;
                        player.setRespawnTransform(testStartPos.transform);
                        player.StartCoroutine_Auto(player.letsRoll());
                    }
                }
                if (UnityEngine.Application.loadedLevelName != "Tutorial")
                {
                    player.sManager.deleteSound("ohNo");
                    player.sManager.deleteSound("whaaa");
                }
                // The level-start event is logged only once set-up has finished, which for helmet
                // type 1 is half a second after the first MoveNext.
                pririTo.Singleton<cGlobals>.instance.LogTimedEventWithLevelData("Game_LevelStart");
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class GetCrazyGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        /// <summary>
        /// When true, subCrazyPotion is skipped; every other step of the routine runs the same way.
        /// </summary>
        internal bool isFree;
        internal playerController player;

        public GetCrazyGenerator(bool isFree, playerController self_)
        {
            this.isFree = isFree;
            player = self_;
        }

        /// <summary>
        /// Each call copies isFree and the player into a new Enumerator, so each run starts from
        /// state 0.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(isFree, player);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal bool isFree;
            internal playerController player;

            public Enumerator(bool isFree, playerController self_)
            {
                this.isFree = isFree;
                player = self_;
            }

            /// <summary>
            /// The first call does the set-up, sets gameplayMode to -1, switches the back-hit
            /// attack on and yields for 0.1 seconds. The next call (state 2) sets
            /// finalDirectionBuffer.y to 5, restores gameplayMode 1, switches the back-hit attack
            /// off and finishes; later calls return false.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        player.finalDirectionBuffer.y = 5f;
                        player.gameplayMode = 1;
                        player.crazyBackHitAttack.active = false;
                        YieldDefault(1);
                        return false;
                    default:
                        // The noCrazyPotion achievement condition is cleared on every use, free or
                        // not.
                        pririTo.Singleton<AchievementManager>.instance.setConditionValue("noCrazyPotion", false);
                        player.throwObject();
                        // crazyModusDuration is fixed at 15 here, while GetCrazyFreeGenerator
                        // takes it from roundDuration.
                        player.crazyModusDuration = 15;
                        player.sManager.playSound("crazyPotion");
                        player.playAnimation("cPotion");
                        player.@global.gHud.hideCrazyPotionButton();
                        // Buffers and rotations are reset before the crazyModus flag is set, so
                        // the mode begins with cleared movement buffers and reset rotations.
                        player.clearBuffers();
                        player.resetPlayerRotation();
                        player.resetMainChildRotation();
                        player.@global.crazyModus = true;
                        if (!(isFree))
                        {
                            player.@global.levelG.subCrazyPotion();
                        }
                        player.showCrazyAura();
                        UnityEngine.Object.Instantiate(player.crazyParticlesInitType, player.transform.position, UnityEngine.Quaternion.identity);
                        // gameplayMode -1 and the active crazyBackHitAttack last only for the
                        // 0.1-second yield; case 2 undoes both.
                        player.gameplayMode = -1;
                        player.crazyBackHitAttack.active = true;
                        return Yield(2, new UnityEngine.WaitForSeconds(0.1f));
                }
            }
        }
    }

    /// <summary>
    /// Same flow as GetCrazyGenerator, except the duration comes from roundDuration, no potion is
    /// taken, no achievement flag or throwObject call is made, and crazyPotionCoolDownTimer is set.
    /// </summary>
    [Serializable]
    internal sealed class GetCrazyFreeGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        /// <summary>
        /// Seconds of crazy mode, and also the base of the cooldown, which adds 5 to it.
        /// </summary>
        internal float roundDuration;
        internal playerController player;

        public GetCrazyFreeGenerator(float roundDuration, playerController self_)
        {
            this.roundDuration = roundDuration;
            player = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(roundDuration, player);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal float roundDuration;
            internal playerController player;

            public Enumerator(float roundDuration, playerController self_)
            {
                this.roundDuration = roundDuration;
                player = self_;
            }

            /// <summary>
            /// Case 2 does the same as in GetCrazyGenerator: finalDirectionBuffer.y becomes 5,
            /// gameplayMode returns to 1 and the back-hit attack is switched off.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        player.finalDirectionBuffer.y = 5f;
                        player.gameplayMode = 1;
                        player.crazyBackHitAttack.active = false;
                        YieldDefault(1);
                        return false;
                    default:
                        player.crazyModusDuration = roundDuration;
                        player.sManager.playSound("crazyPotion");
                        player.playAnimation("cPotion");
                        player.@global.gHud.hideCrazyPotionButton();
                        player.clearBuffers();
                        player.resetPlayerRotation();
                        player.resetMainChildRotation();
                        player.@global.crazyModus = true;
                        player.showCrazyAura();
                        // Cooldown is roundDuration + 5: for roundDuration 10 the timer is 15, and
                        // LetsRollGenerator keeps the crazy button hidden while it is above 0.
                        player.crazyPotionCoolDownTimer = roundDuration + 5f;
                        UnityEngine.Object.Instantiate(player.crazyParticlesInitType, player.transform.position, UnityEngine.Quaternion.identity);
                        player.gameplayMode = -1;
                        player.crazyBackHitAttack.active = true;
                        return Yield(2, new UnityEngine.WaitForSeconds(0.1f));
                }
            }
        }
    }

    /// <summary>
    /// Readies the player to roll after a level start or respawn: it resets per-life state, can
    /// turn the player toward the level's autoRotateDir, and after 0.1 seconds (0.4 with
    /// auto-rotation) enables touches and restores the ability buttons.
    /// </summary>
    [Serializable]
    internal sealed class LetsRollGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal playerController player;

        public LetsRollGenerator(playerController self_)
        {
            player = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(player);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal UnityEngine.Vector3 autoRotateDir;
            internal playerController player;

            public Enumerator(playerController self_)
            {
                player = self_;
            }

            public override bool MoveNext()
            {
                // isSet is always true, so the == isSet tests below simply check that autoRotate
                // and doNotAllowRoll are true.
                bool isSet = true;
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // autoRotate is read again after the first 0.1 seconds; if it is still
                        // true, a further 0.3-second wait runs before case 3 ends the turn, and if
                        // it is false by then the routine goes straight to the tail.
                        if (player.@global.levelG.autoRotate == isSet)
                        {
                            return Yield(3, new UnityEngine.WaitForSeconds(0.3f));
                        }
                        break;
                    case 3:
                        // Case 3 ends auto-rotation: gameplayMode goes from 7 back to 1, and
                        // autoRotate is cleared so that the next roll-in does not turn the player
                        // again.
                        player.gameplayMode = 1;
                        player.@global.levelG.autoRotate = false;
                        break;
                    default:
                        // The routine goes on only when gameplayMode is already 1; otherwise it
                        // clears omitGameMenu and returns false without setting a new state.
                        if (player.gameplayMode != 1)
                        {
                            player.@global.omitGameMenu = false;
                            return false;
                        }
                        player.@global.mCamera.setZoomFactor(60);
                        player.gameplayMode = 1;
                        player.mainChild.animation.cullingType = UnityEngine.AnimationCullingType.BasedOnRenderers;
                        // Auto-rotation sets gameplayMode 7 for the waits below and makes the
                        // respawn rotation face lookAtDirection, which is read right after
                        // setLookAtDirection is called with the normalised autoRotateDir and 9.
                        if (player.@global.levelG.autoRotate == isSet)
                        {
                            player.lookDirection = player.transform.forward;
                            autoRotateDir = player.@global.levelG.autoRotateDir;
                            player.setLookAtDirection(autoRotateDir.normalized, 9);
                            player.gameplayMode = 7;
                            player.respawnRot = UnityEngine.Quaternion.LookRotation(player.lookAtDirection);
                        }
                        // Per-life flags and timers are reset on every roll-in, not only at level
                        // start.
                        player.playerIsDead = false;
                        player.playerKillAble = true;
                        player.smoothRoll = 0;
                        player.smoothSpeedUp = 1f;
                        player.speedUp = false;
                        player.speedUpValue = 11;
                        player.maxYSpeed = 0;
                        player.land = false;
                        player.landTimer = 0;
                        player.hurtTimer = -1;
                        player.punchAttack.active = false;
                        player.powerSlam.active = false;
                        player.powerAttack.active = false;
                        player.sweepAttackR.active = false;
                        player.sweepAttackL.active = false;
                        player.upperCutAttack.active = false;
                        player.@global.mCamera.resetCamValuesSoft();
                        player.resetHurtStatus();
                        // When pauseOnStart is set, neither showHudHeader nor pauseOff is called
                        // here; doNotAllowRoll also turns on input pause through the globals
                        // object.
                        if (!(player.@global.pauseOnStart))
                        {
                            player.@global.gHud.showHudHeader();
                            player.@global.pauseOff();
                        }
                        if (player.@global.doNotAllowRoll == isSet)
                        {
                            player.@global.inputPauseOn();
                        }
                        // The next call, 0.1 seconds later, enters case 2.
                        return Yield(2, new UnityEngine.WaitForSeconds(0.1f));
                }
                // Shared tail reached from case 2 or case 3; allowTouches turns true only here,
                // after the delay.
                player.allowTouches = true;
                player.resetAnim();
                player.@global.gHud.resetFooterButtonsVisibility();
                // Buttons are hidden after resetFooterButtonsVisibility so that any ability whose
                // cooldown timer is above 0 stays hidden; the -1 set at level start counts as
                // ready.
                if (!(player.gumSlapCoolDownTimer <= 0))
                {
                    player.@global.gHud.hideGumSlapButton();
                }
                if (!(player.powerSlamCoolDownTimer <= 0))
                {
                    player.@global.gHud.hidePowerSlamButton();
                }
                if (!(player.crazyPotionCoolDownTimer <= 0))
                {
                    player.@global.gHud.hideCrazyPotionButton();
                }
                player.@global.omitGameMenu = false;
                // A pending crazy mode is started with true as the argument, after the HUD buttons
                // have been restored.
                if (player.getCrazyAfterRespawn)
                {
                    player.StartCoroutine_Auto(player.getCrazy(true));
                }
                pririTo.Singleton<SoundVolumeManager>.instance.muteOff();
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Reacts to what the character controller hit, chosen by the object's tag. Crate,
    /// crateExploder and any other tag finish in one call, while waterTramp, crateJumper and
    /// sbJumper wait 0.01 seconds and then set balloonAllowed, with the two jumpers also setting
    /// baloonZSpeed.
    /// </summary>
    [Serializable]
    internal sealed class OnControllerColliderHitGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal UnityEngine.ControllerColliderHit hit;
        internal playerController player;

        public OnControllerColliderHitGenerator(UnityEngine.ControllerColliderHit hit, playerController self_)
        {
            this.hit = hit;
            player = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(hit, player);
        }

        [Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal float heightAboveCrate;
            internal UnityEngine.ControllerColliderHit hit;
            internal playerController player;

            public Enumerator(UnityEngine.ControllerColliderHit hit, playerController self_)
            {
                this.hit = hit;
                player = self_;
            }

            public override bool MoveNext()
            {
                // landedFlag is always true; jumpZSpeed 9.5 is cast to int when stored, so
                // baloonZSpeed becomes 9.
                bool landedFlag = true;
                float jumpZSpeed = 9.5f;
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // States 2, 3 and 4 are the second step after the waterTramp, crateJumper
                        // and sbJumper waits; 3 and 4 run the same code and differ only in which
                        // jumper led there.
                        player.balloonAllowed = true;
                        break;
                    case 3:
                        player.balloonAllowed = true;
                        player.baloonZSpeed = (int)jumpZSpeed;
                        break;
                    case 4:
                        player.balloonAllowed = true;
                        player.baloonZSpeed = (int)jumpZSpeed;
                        break;
                    default:
                        // colliderInfo keeps the latest hit only while input is not paused; the
                        // tag handling below runs either way.
                        if (!(player.@global.inputPause))
                        {
                            player.colliderInfo = hit;
                        }
                        if (hit.gameObject.tag == "crate")
                        {
                            // A crate reacts only when the player is more than 0.4 above the
                            // crate's pivot and land is true. Example: player y 2.0 and crate y
                            // 1.5 give 0.5, so land is cleared; objectJump and the crate's
                            // triggerObject fire only when falling faster than 3.5, such as with
                            // velocity.y -4.
                            heightAboveCrate = player.transform.position.y - hit.gameObject.transform.position.y;
                            if (!(heightAboveCrate <= 0.4f) && player.land == landedFlag)
                            {
                                if (!(player.chController.velocity.y >= -3.5f))
                                {
                                    player.StartCoroutine_Auto(player.objectJump(hit.gameObject, 5.5f, 1, 0));
                                    hit.gameObject.BroadcastMessage("triggerObject");
                                }
                                // land is cleared after any high crate contact, even when the fall
                                // was too slow to bounce, so further hits fail the land check
                                // until land becomes true again.
                                player.land = false;
                            }
                        }
                        else if (hit.gameObject.tag == "waterTramp")
                        {
                            // The trampoline jump runs as its own coroutine; this routine only
                            // waits 0.01 seconds before allowing the balloon.
                            player.StartCoroutine_Auto(player.waterTrampolinJump(hit.gameObject));
                            return Yield(2, new UnityEngine.WaitForSeconds(0.01f));
                        }
                        else if (hit.gameObject.tag == "crateExploder")
                        {
                            hit.gameObject.BroadcastMessage("triggerObject");
                        }
                        else if (hit.gameObject.tag == "crateJumper")
                        {
                            // crateJumper and sbJumper take the same steps and differ only in
                            // playerState (CRATEJUMPED or SBJUMPED) and in the resume state, 3 or
                            // 4.
                            hit.gameObject.BroadcastMessage("destroyObject");
                            player.playerState = pState.CRATEJUMPED;
                            player.resetMainChildRotation();
                            player.playAnimation("cJump");
                            player.rollStateTimer = 0;
                            return Yield(3, new UnityEngine.WaitForSeconds(0.01f));
                        }
                        else if (hit.gameObject.tag == "sbJumper")
                        {
                            hit.gameObject.BroadcastMessage("destroyObject");
                            player.playerState = pState.SBJUMPED;
                            player.resetMainChildRotation();
                            player.playAnimation("cJump");
                            player.rollStateTimer = 0;
                            return Yield(4, new UnityEngine.WaitForSeconds(0.01f));
                        }
                        break;
                }
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed partial class SpeedUpPlayerGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        /// <summary>
        /// Transform given by the caller; each new Enumerator receives it together with the player.
        /// </summary>
        internal UnityEngine.Transform objectTransform;
        internal playerController player;

        public SpeedUpPlayerGenerator(UnityEngine.Transform objectTransform, playerController self_)
        {
            this.objectTransform = objectTransform;
            player = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(objectTransform, player);
        }

        [Serializable]
        internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// ada receives objectTransform and adb the player, both set once in the constructor.
            /// </summary>
            internal UnityEngine.Transform ada;
            internal playerController adb;

            public Enumerator(UnityEngine.Transform objectTransform, playerController self_)
            {
                ada = objectTransform;
                adb = self_;
            }
        }
    }
}
