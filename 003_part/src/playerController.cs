/*
 * Controls the player character on a CharacterController. Start runs over several frames: it first
 * finds the tagged global, sound, animation and impact-collider objects, then the child objects,
 * and then calls initAimObjects, which sets up touch areas, items, bones and physics values from
 * the level data in global. Each frame, Update reads touches only while input is not paused, then
 * uses gameplayMode to pick one movement routine. It then runs dirt, magnet, cooldown and
 * blob-plane upkeep. LateUpdate holds a grabbed object in place and bends the bones. letsRoll and
 * the crazy-mode coroutines restart the player by resetting the fields these routines share.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public partial class playerController : MonoBehaviour {

	/// <summary>
	/// Found by tag in Start, and again in calculateStickLength so that method also works before
	/// Start. It carries the level data, HUD, camera and pause flags that are read every frame.
	/// </summary>
	private globals global;
	private soundManager sManager;
	private animationManager aManager;

	/// <summary>
	/// Set by activateTouches, deactivateTouches and letsRoll, and set to true again at the start
	/// of every Update.
	/// </summary>
	private bool allowTouches;
	private float lastMenuTime;

	/// <summary>
	/// When true, each letsRoll ends by starting getCrazy(true), which is crazy mode without
	/// spending a potion.
	/// </summary>
	public bool getCrazyAfterRespawn;

	private pState playerState = pState.ROLLING;

	private transporter aTransporter;

	private GameObject aParent;
	private GameObject aParentRotator;

	//grabbing
	private GameObject grabbedObject;
	/// <summary>
	/// grabbedObjectPos and grabbedObjectRot are the local pose that LateUpdate writes back every
	/// frame while the grabbed object is parented to the player.
	/// </summary>
	private enemyBase  grabbedEnemyScript;
	private Vector3 grabbedObjectPos;
	private Quaternion grabbedObjectRot;

	//respawn
	private Vector3 startPos;

	/// <summary>
	/// The respawn point starts at the start position and rotation. setRespawnTransform replaces
	/// both, and letsRoll in auto-rotate mode replaces only the rotation.
	/// </summary>
	private Vector3 respawnPos;
	private Quaternion respawnRot;

	//mobile Buttons areas
	private Rect menuArea;
	/// <summary>
	/// These are rectangles in screen pixels, measured from the bottom-left, and initAimObjects
	/// builds them from global.screenWidth.
	/// </summary>
	private Rect achArea;
	private Rect gumSlapArea;
	private Rect crazyPotionArea;
	private Rect powerSlamArea;
	//playerMainRoation
		
	public GameObject mainRotation;
	public GameObject mainChild;
	private Renderer mainChildRenderer;
	private GameObject mainChildBalloonRot;
	
	private GameObject staticPlayer;
	
	public GameObject blobShadow;
	
	public GameObject crazyAura;
	public ParticleEmitter crazyParticles;
	public ParticleSystem crazyGroundParticles;	
	
	public GameObject crazyParticlesInitType;
	
	private GameObject currentBlobPlane;

	public GameObject blobDirt;
	public GameObject punchAttack;
	public GameObject powerSlam;
	public GameObject powerSlamImpactType;
	public GameObject powerAttack;
	public GameObject sweepAttackL;
	public GameObject sweepAttackR;
	
	public GameObject upperCutAttack;
	
	public GameObject crazyBackHitAttack;
	private bool blockAbility;
	private float blockTimer;
	
	/// <summary>
	/// getCrazy sets the duration to 15 seconds and getCrazyFree sets it to the round duration.
	/// Both set the timer back to 0.
	/// </summary>
	private float crazyModusTimer;
	private float crazyModusDuration;
	
	private Transform wHolder;
	
	public GameObject[] balloonRockets;
	
	public GameObject[] hedgyFistL;
	public GameObject[] hedgyFistR;
	
	public GameObject helmetAnim0;
	public GameObject helmetAnim1;
	public GameObject helmetAnim2;
	public GameObject helmetAnim3;

	public GameObject helmetStoneImpactType;
	public GameObject helmetShockImpactType;
	
	private GameObject hedgyEnergyBallL;
	private GameObject hedgyEnergyBallR;
	
	private GameObject honeyInteractive;
	
	private GameObject currentHelmet;
	private GameObject currentHelmetDest;
	private GameObject currentHelmetAnim;
	private GameObject balloonInteractive;
	
	private Transform lHand;
	private Transform rHand;
	
	private bool balloonAllowed;
	
	private GameObject balloonExploderA;
	
	private float balloonTimer;
	/// <summary>
	/// A cooldown counts as running only while it is above 0. letsRoll hides the HUD button of each
	/// running cooldown.
	/// </summary>
	private float gumSlapCoolDownTimer;
	private float crazyPotionCoolDownTimer;
	private float powerSlamCoolDownTimer;
	private Quaternion lookRot;
	private Quaternion baseRotation;
	private Quaternion baseChildRotation;
	/// <summary>
	/// resetPlayerValues sets these per reachedLevel. Levels 0 to 3 start slower, and every later
	/// level uses 1.2 and 3.5.
	/// </summary>
	private float forwardSpeed;
	private float playerRotSpeed;
	
	/// <summary>
	/// These speed limits are reset in resetPlayerValues. resetMaxSpeed lowers maxGroundSpeed to
	/// 2.85 while honeyTimer is non-zero, and setComboGameplay caps it at 0.5.
	/// </summary>
	private float maxGroundSpeed;
	private float maxAirSpeed;
	private float maxSpeedBack;
	private float maxAccelSpeed;
	private float maxRotSpeed;
	private float jumpSpeed;
	private float playerGravity;
	
	/// <summary>
	/// f and r are paired friction values for ground and air. Honey only changes the ground value
	/// of fFriction, raising it from 10 to 12.
	/// </summary>
	private float fFriction;
	private float rFriction;
	
	private float fFrictionAir;
	private float rFrictionAir;
	
	private float slopeSpeed;
	private float rotationSpeed;
	private float rotIntFactor;
	private bool lockChildRotation = false;
	private float lockBackwardSpeed;
	private float smoothRoll;
	private float smoothSpeedUp;
	
	private bool speedUp;
	private float speedUpValue;
	private float shortSpeedUpDuration;
	
	/// <summary>
	/// Trampoline bounce speeds are set in initAimObjects. The mega trampoline uses 22 for forward
	/// speed.
	/// </summary>
	private float trampolinSpeedZ;
	private float megaTrampolinSpeedZ;
	private float trampolinSpeedY;
	
	private bool trampolinStay;
	private bool trampolinJumped;
	private bool trampolinJumpedSlow;
	
	private bool stickyMoveLocked;
	private float stickyMoveTimer;
	
	//gameplayModes...
	//	-1: none
	//	 1: running mode
	//	 2: dodge mode
	//   3: spline slider 
	//   4: dodge player
	//   5: spline slider no autorotation
	//   6: playerWaiting
	//   7: autoRotate
	//   8: playerAutoFalling
	//   9: stickySlider
	//  10: none groundMode
	//  11: playerGrabbed
	//  12: align
	//  13: PlayerGrabbing
	//  14: PlayerGrabbing and autoRotate
	//  15: powerSlamAttack
	
	private int gameplayMode;
	
	//gravity Vars
	private bool jump;
	private float jumpTime;
	private float jumpScreenY;
	
	//action states
	private bool action;
	private bool balloonHold;
	//action locked states
	private bool actionLocked;
	private float actionLockedTimer;
	private float actionLockedDuration;
	
	//check dodgeType
	private string dodgeType;
	
	//get impactCollider
	private Transform impactColliderTrans;
	
	/// <summary>
	/// This field is separate from global.levelG.helmetStatus, which picks the helmet model in
	/// initAimObjects. getHelmetStatus, isHelmetRequired and updateHair read this field.
	/// </summary>
	private int helmetStatus = 0;			//0=none, 1=stone, 2=honey
	private bool helmetAnimPlayed;
	
	private float helmetBackAttackTime;
	
	private float honeyTimer;
	
	//item values
	private int trampolinRecharge;
	private int helmetRecharge 	 = 0;
	private int balloonRecharge	 = 0;
	private int honeyRecharge	 = 0;
	private bool balloonActive 	 = false;
	private bool honeyActive;
	private bool playerStoned	 = false;
	
	//update Vars
	private bool playerIsPushing;

	private float blobPlaneAdd;
	
	private bool ignoreBackwardJump;
	private bool gravityActive;
	
	//animator Vars
	private int lastAnim = 0;
	
	//touch init ID
	private int touchId;
	
	/// <summary>
	/// clearBuffers zeroes playerInputDirection, finalDirectionBuffer, directAcceleration,
	/// hlpDirection and hlpRotation together. Some callers then write one axis of
	/// finalDirectionBuffer directly, such as y = 5 after crazy mode starts or z = 10 when gravity
	/// movement ends.
	/// </summary>
	private Vector3 playerInputDirection = Vector3.zero;
	private Vector3 playerDirection = Vector3.zero;	
	
	//moveAccelerators
	private Vector3 acceleratorBuffer = Vector3.zero;
	private Vector3 finalDirectionBuffer = Vector3.zero;
	private Vector3 directAcceleration = Vector3.zero;
	private Vector3 hlpDirection = Vector3.zero;
	private float hlpRotation = 0;
	
	private Vector3 finalDirection = Vector3.zero;
	
	private Vector3 lookDirection = Vector3.zero;
	private Vector3 lookAtDirection = Vector3.zero;
	private float lookAtSpeed;
	private bool lockAutoLookAt;
	private Vector3 rotDirection = Vector3.zero;
	private Vector3 lastPlayerDir = Vector3.zero;
	
	//positional Vars
	private Vector3 impactVector = Vector3.zero;
	private float floorY;
	
	//move interpolation
	private Vector3[] dirInterpolate;
	
	//checkGround
	private bool land = false;
	private int frameCounter;
	
	/// <summary>
	/// Public so other objects can reach it. Start fetches it again from this GameObject.
	/// </summary>
	public CharacterController chController;
	private ControllerColliderHit colliderInfo;
	
	/// <summary>
	/// letsRoll clears playerIsDead and sets playerKillAble. protectAgainstKiller turns
	/// playerKillAble off for a while.
	/// </summary>
	private bool playerIsDead = false;
	private bool playerKillAble;
	
	private bool watchToCam;
	
	//LOD distance-object enabling
	private GameObject[] distanceLodObjects;
	
	//gravityMovement
	private bool gravityMovement;
	/// <summary>
	/// setGravityValues stores these values and sets gravityMovement. clearGravityMovement sets
	/// gravityMovement false and sets gravityType back to 0.
	/// </summary>
	private Vector3 gravityNormal;
	private Vector3 gravityRotNormal;
	private float gravityDistance;
	private Vector3 gravityPoint;
	private int gravityType;
	private Vector3 gravityRotVec;
	private float gravitySlopeAcceleration;
	private bool doGravityMovement; //activate / deactivate gravityMovement Trials
	
	//slopeBuggyCode protect
	private float hurtTimer;
	
	//magnet Properties
	private float magnetRadius;
	private float magnetStrength;
	
	//mask Vars
	private int groundMask = 0x100;
	private int magnetMask = 0x4000;
	private int enemyMask = 0x8000;
	private int enemyOptExMask = 0x40000000;
	private int rbMask = 0x4000000;
	/// <summary>
	/// grabMask starts equal to rbMask. initAimObjects ORs in enemyMask and enemyOptExMask once the
	/// level's movesStatus is above 0.
	/// </summary>
	private int grabMask = 0x4000000;
	private int obstacleMask = 0x1000;	
	private int almostDeadMask = 0x200;
	
	private float grabRadius = 0.75f;
	
	//boolean for movement lock
	private bool moveAllowed;
	private bool moveAlt;
	
	//boneDeformation
	private Transform hipBone;
	private Transform headBone;
	private Transform hedgyMesh;
	
	private Quaternion initHipRotation;
	private Quaternion initHeadRotation;
	private Vector3 initHedgyMeshPos;
	
	private bool deformBones;
	
	//stickControlVars
	private bool stickControl = true;
	
	private Vector2 pB1;
	private Vector2 pB2;
	private Vector2 pB3;
	
	private Vector2 pJ1;
	private Vector2 pJ2;
	private Vector2 pJ3;
	
	/// <summary>
	/// calculateStickLength computes this value from screen dpi and global.stickSen.
	/// </summary>
	private float stickLength;
	
	public Vector3 testVec;
	
	//bending
	private float bendBuffer = 0;
	
	private float bendAfterDist = 0;	
	
	//touchControl Vars
	private bool lockJump;
	private Vector2 deltaPosAdd;
	private float maxSlideSpeedUp;
	private Vector2 lastTouchPos;
	
	private bool touchReleased = true;
	private bool touchReleasedJump = true;
	private bool touchReleasedStick = true;
	private bool releaseDelayed;
	
	private bool touchReleasedBox = true;
	private bool doubleTouchReleased = true;
	
	//touch areas
	private bool menuAreaDown;
	private bool achAreaDown;
	private bool crazyPotionAreaDown;
	private bool powerSlamAreaDown;
	private bool gumSlapAreaDown;
	private bool jumpAreaDown;
	private bool hitAreaDown;
	
	private bool normalHit;
	private bool slideHit;
	
	private float balloonCharge;
	private float crazyPotionCharge;
		
	//others
	private float autoPunchTimer;
	
	private bool inSlideMoveMode;
	private float stickTouchTimer;
	
	private bool finLev;
	private Vector2 stickRootPoint;
	private Vector2 stickVector;
	private float stickSlideGas;
	private float gasTouchValue;
	
	//bottomBox jump
	private bool boxJumpTouched;
	private float boxJumpTouchTime;
	
	private int touchFrames;
	
	private bool timeJumped;
	
	private bool moveTouched;
	private bool jumpTouched;
	private bool boxTouched;
	
	//grabCollision Vars
	private bool grabLocked;
	/// <summary>
	/// A value of -1 means no collision index has been recorded yet.
	/// </summary>
	private int lastCollIndex = -1;
	private bool boxAlt;	
	
	//lodIndexNumber
	private int distanceLodIndex;
	
	//speedCurve
	public AnimationCurve accelCurve;
	
	private bool speedUpSet;
	
	//scaleFixVar
	private int scaleYNow;
	
	//jumpStone
	private bool doJumpDirt;
	
	//lastSlopeForce
	private float lastSlopeForce;

	//fixedGetYVelocity
	private float maxYSpeed;

	//checkGroundedTimer
	private float landTimer;

	//ballTimer
	private float rollStateTimer;

	//speedDebug
	public int maxVel;
	public int frames;

	/// <summary>
	/// exitGravityTimer and exitGravityMovement are set back to 0 and false at the end of Start.
	/// </summary>
	private float exitGravityTimer;
	private bool exitGravityMovement;

	private bool allowExit;

	private Vector3 lastRotNorm;
	private Vector3 lastGravRotNorm;

	private float enemyAutoRotateDuration;
	private float enemyAutoRotateTime;

	private GameObject currentTrap;

	private int dodgeFrontalCount;
	private bool dodgeFrontalNow;

	private GameObject enemyGrabbing;

	private bool grab;
	private float grabTimer;
	private int grabHit;
	private int grabCount;

	private string currentTransformerName;

	private bool waterKilled;

	public GameObject balloonParticles;

	public int baloonZSpeed = 4;

	/// <summary>
	/// Runs as a coroutine. Each yield return null puts the next lookups one frame later.
	/// Everything initAimObjects needs, such as global, sManager and the two energy balls, is found
	/// before the first yield.
	/// </summary>
	public IEnumerator Start()
	{
		startPos = transform.position;
		calculateStickLength();
		GameObject glob = GameObject.FindWithTag("globals");
		global = glob.GetComponent("globals") as globals;
		sManager = GameObject.FindGameObjectWithTag("playerAudio").GetComponent<soundManager>();
		aManager = GameObject.FindGameObjectWithTag("playerAnimations").GetComponent<animationManager>();
		chController = GetComponent<CharacterController>();
		impactColliderTrans = GameObject.FindGameObjectWithTag("playerImpactCollider").transform;
		hedgyEnergyBallL = impactColliderTrans.Find("hedgyEnergyBallL").gameObject;
		hedgyEnergyBallR = impactColliderTrans.Find("hedgyEnergyBallR").gameObject;
		
		// The child renderer and balloon rotator are looked up one frame after the first lookups.
		yield return null;
		mainChildRenderer = mainChild.transform.Find("baseBall/modelBall/Ball").renderer;
		mainChildBalloonRot = mainChild.transform.Find("balloonPos/rot").gameObject;
		
		staticPlayer = transform.Find("visualsStatic/rot/baseBall").gameObject;
		
		initAimObjects();
		dirInterpolate = new Vector3[6];
		resetPlayerRotation();
		// baseRotation and baseChildRotation both take the child's local rotation after
		// resetPlayerRotation. resetMainChildRotation later restores baseChildRotation.
		baseRotation = mainChild.transform.localRotation;
		baseChildRotation = mainChild.transform.localRotation;
		setComboGameplay();
		// This runs after setComboGameplay, so maxGroundSpeed goes from 0.5 back to 4.
		// lockChildRotation stays true.
		resetPlayerValues();
		// The weapon holder is looked up one more frame later.
		yield return null;
		wHolder = GameObject.FindGameObjectWithTag("weaponHolder").transform;
		
		global.hedgyController = true;
		frames = 0;
		EfiManager.attachPlayer(transform);

		exitGravityMovement = false;
		exitGravityTimer = 0;	
		
		allowExit = true;
			
		lastRotNorm = transform.up;

		// Without a graphics device, the speed-up flag is on from the start.
		if(isHeadless())
		{
			speedUp = true;
		}
	}
	
	// The set-up that the level start needs besides the lookups in Start: touch and button areas,
	// helmet, balloon, honey and fists, bones, respawn point, physics values and the magnet.
	private void initAimObjects()
	{
		cGlobals.hideActivityView();
		// pB1..pB3 and pJ1..pJ3 are the corners of the box and jump triangles; both share the
		// vertical line at width / screenDivisor, wider on screens with a ratio above 1.5.
		float screenDivisor = 2.2f;
		if (lodInfo.getScreenRatio() > 1.5f)
			screenDivisor = 2.5f;
		// For example, a 1920-wide screen with a ratio above 1.5 puts the shared vertical edge at
		// 1920 / 2.5 = 768. The jump triangle is then the upper-right half of the area right of x
		// = 768.
		pB1 = new Vector2(Screen.width / screenDivisor, Screen.height);
		pB2 = new Vector2(Screen.width / screenDivisor, 0);
		pB3 = new Vector2(Screen.width, 0);
		pJ1 = new Vector2(Screen.width / screenDivisor, Screen.height);
		pJ2 = new Vector2(Screen.width, 0);
		pJ3 = new Vector2(Screen.width, Screen.height);
		if (global.levelG.movesStatus > 0)
			grabMask = (rbMask | enemyMask) | enemyOptExMask;
		// Every cooldown starts at -1, which counts as ready.
		gumSlapCoolDownTimer = -1;
		crazyPotionCoolDownTimer = -1;
		powerSlamCoolDownTimer = -1;
		moveAllowed = true;
		actionLockedDuration = 0;
		honeyInteractive = GameObject.Find("honeyInteractive");
		// GameObject.Find only returns active objects, so all four helmets are looked up before
		// the three not chosen by helmetStatus (0..3) are destroyed.
		GameObject[] helmets = { GameObject.Find("iHelmet0"), GameObject.Find("iHelmet1"), GameObject.Find("iHelmet2"), GameObject.Find("iHelmet3") };
		GameObject[] helmetAnims = { helmetAnim0, helmetAnim1, helmetAnim2, helmetAnim3 };
		// This value is used directly as an index into the four helmet arrays, so it must be 0 to
		// 3.
		int helmetType = global.levelG.helmetStatus;
		for (int i = 0; i < 4; i++)
		{
			helmets[i].renderer.enabled = true;
			if (i == helmetType)
				continue;
			Destroy(helmets[i]);
			Destroy(helmetAnims[i]);
		}
		honeyInteractive.renderer.enabled = true;
		currentHelmet = helmets[helmetType];
		// For example, helmet type 2 loads "hItems/helmetDest2" from Resources.
		currentHelmetDest = (GameObject)Resources.Load("hItems/helmetDest" + helmetType, typeof(GameObject));
		currentHelmetAnim = helmetAnims[helmetType];
		currentHelmet.active = false;
		currentHelmetAnim.active = false;
		balloonInteractive = GameObject.Find("balloonInstant");
		lHand = GameObject.Find("hand_l_1").transform;
		rHand = GameObject.Find("hand_r_1").transform;
		// Golden gloves override the stored fist status with index 4.
		if (pririTo.Singleton<ValueManagerIO>.instance.GetValue("useGoldenGloves") == 1)
			global.levelG.fistStatus = 4;
		// Each fist is parented to its hand bone and zeroed, so it follows the hand exactly.
		GameObject fistLeft = Instantiate(hedgyFistL[global.levelG.fistStatus]) as GameObject;
		fistLeft.transform.parent = lHand;
		fistLeft.transform.localPosition = Vector3.zero;
		fistLeft.transform.localRotation = Quaternion.identity;
		GameObject fistRight = Instantiate(hedgyFistR[global.levelG.fistStatus]) as GameObject;
		fistRight.transform.parent = rHand;
		fistRight.transform.localPosition = Vector3.zero;
		fistRight.transform.localRotation = Quaternion.identity;
		hedgyEnergyBallL.active = false;
		hedgyEnergyBallR.active = false;
		// Both prefab arrays are set to null once the fists exist, so this set-up can run only
		// once.
		hedgyFistL = null;
		hedgyFistR = null;
		// Both sweep zones are named "sweepAttack", the name the enemies' attack switch knows.
		sweepAttackL.name = "sweepAttack";
		sweepAttackR.name = "sweepAttack";
		balloonExploderA = GameObject.Find("balloonA");
		hipBone = transform.Find("hedgy_anims/HedgyMesh/mainChildRenderer/j1");
		headBone = transform.Find("hedgy_anims/HedgyMesh/mainChildRenderer/j1/head");
		hedgyMesh = transform.Find("hedgy_anims/HedgyMesh");
		initHedgyMeshPos = hedgyMesh.localPosition;
		// The fixed hip and head rotations are the rest pose for the bone deformation.
		initHipRotation = Quaternion.Euler(17, 0, 0);
		initHeadRotation = Quaternion.Euler(288, 0, 0);
		deformBones = true;
		blobDirt.active = false;
		punchAttack.active = false;
		powerSlam.active = false;
		powerAttack.active = false;
		sweepAttackR.active = false;
		sweepAttackL.active = false;
		upperCutAttack.active = false;
		balloonExploderA.active = false;
		crazyBackHitAttack.active = false;
		lookAtSpeed = 4f;
		// The spawn point is the first respawn point, until setRespawnTransform or autoRotate
		// changes it.
		respawnPos = startPos;
		respawnRot = transform.rotation;
		rotDirection = new Vector3(0, 0, -1);
		balloonActive = true;
		honeyActive = true;
		gravityActive = true;
		touchId = -1;
		// Running mode, the only one from which letsRoll starts the roll.
		gameplayMode = 1;
		resetHurtStatus();
		playerGravity = 30;
		rotationSpeed = 280;
		rotIntFactor = 4.5f;
		maxAccelSpeed = 8;
		maxRotSpeed = 225;
		// Forward bounce speed is 12 in the OS X editor and 12.5 elsewhere; vertical speed is 12.
		trampolinSpeedY = 12;
		trampolinSpeedZ = Application.platform == RuntimePlatform.OSXEditor ? 12 : 12.5f;
		megaTrampolinSpeedZ = 22;
		playerKillAble = true;
		balloonExploderA.renderer.enabled = true;
		// The menu and achievement areas sit at the top edge (touches count y from the bottom), one
		// eighth of the width high.
		int areaY = global.screenHeight - (global.screenWidth / 8);
		menuArea = new Rect((int)(0.0125f * global.screenWidth), areaY, global.screenWidth / 8.5f, (global.screenWidth / 8));
		achArea = new Rect((int)(0.11f * global.screenWidth), areaY, global.screenWidth / 8.5f, (global.screenWidth / 8));
		// The three power buttons are buttonSize squares at y = 0, centred on 36 %, 50 % and
		// 64 % of the width.
		int buttonSize = (int)Mathf.Round(global.screenWidth / 8);
		gumSlapArea = new Rect((0.36f * global.screenWidth) - (buttonSize / 2), 0, buttonSize, buttonSize);
		crazyPotionArea = new Rect((0.50f * global.screenWidth) - (buttonSize / 2), 0, buttonSize, buttonSize);
		powerSlamArea = new Rect((0.64f * global.screenWidth) - (buttonSize / 2), 0, buttonSize, buttonSize);
		showSkinnedPlayer();
		resetAnimationMeshes();
		distanceLodObjects = GameObject.FindGameObjectsWithTag("distanceLOD");
		currentBlobPlane = blobShadow;
		setBlobPlanes();
		// magnetStatus 0..3 selects radius and strength; any other value leaves both untouched.
		float[] magnetRadii = { 1f, 1.5f, 2.25f, 3.5f };
		float[] magnetStrengths = { 0.55f, 1.5f, 1.6f, 1.65f };
		if (global.levelG.magnetStatus >= 0 && global.levelG.magnetStatus < 4)
		{
			magnetRadius = magnetRadii[global.levelG.magnetStatus];
			magnetStrength = magnetStrengths[global.levelG.magnetStatus];
		}
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			// In the OS X editor, an object named testStartPos moves the player there, makes it
			// the respawn point and starts the roll at once.
			GameObject testStartPos = GameObject.Find("testStartPos");
			if (testStartPos)
			{
				transform.position = testStartPos.transform.position;
				transform.rotation = testStartPos.transform.rotation;
				setRespawnTransform(testStartPos.transform);
				StartCoroutine(letsRoll());
			}
		}
		// Every level except "Tutorial" removes the "ohNo" and "whaaa" sounds from the sound
		// manager.
		if (Application.loadedLevelName != "Tutorial")
		{
			sManager.deleteSound("ohNo");
			sManager.deleteSound("whaaa");
		}
		pririTo.Singleton<cGlobals>.instance.LogTimedEventWithLevelData("Game_LevelStart");
	}

	// True when the game runs without a graphics device (a batch or server run).
	private bool isHeadless()
	{
		return SystemInfo.graphicsDeviceID == 0;
	}
	
	/// <summary>
	/// For example, dpi 326 and height 1136 give 326 / 1136 / 2 ≈ 0.1435 before stickSen scales it.
	/// A dpi of 0 means the dpi is unknown and falls back to 0.125.
	/// </summary>
	public void calculateStickLength()
	{
		GameObject glob = GameObject.FindWithTag("globals");
		global = glob.GetComponent("globals") as globals;
		
		if(Screen.dpi!=0)
			stickLength = ((Screen.dpi/Screen.height)/2);
		else
			stickLength = 0.125f;
			
		stickLength *= global.stickSen;
	}
	
	public void activateTouches()
	{
		allowTouches = true;
	}
	
	public void deactivateTouches()
	{
		allowTouches = false;
	}

	/// <summary>
	/// Sets movement values to their base, per-level values and clears honey. For example,
	/// reachedLevel 2 gives forwardSpeed 0.8 and playerRotSpeed 3. The limits and frictions here
	/// are the same ones resetMaxSpeed and resetForwardFriction use without honey.
	/// </summary>
	public void resetPlayerValues()
	{
		forwardSpeed = 1.2f;
		playerRotSpeed = 3.5f;

		if(global.levelG.reachedLevel == 0) forwardSpeed = 0.55f;
		if(global.levelG.reachedLevel == 1) forwardSpeed = 0.65f;
		if(global.levelG.reachedLevel == 2) forwardSpeed = 0.8f;
		if(global.levelG.reachedLevel == 3) forwardSpeed = 1f;

		if(global.levelG.reachedLevel == 0) playerRotSpeed = 2.5f;
		if(global.levelG.reachedLevel == 1) playerRotSpeed = 2.75f;
		if(global.levelG.reachedLevel == 2) playerRotSpeed = 3f;
		if(global.levelG.reachedLevel == 3) playerRotSpeed = 3.25f;
					
		maxGroundSpeed = 4;
		maxAirSpeed = 6;
		maxSpeedBack = 1.85f;
		jumpSpeed = 6;

		fFriction = 10;
		rFriction = 45;
					//1.25
		fFrictionAir = 1.25f;
		rFrictionAir = 60;
		
		slopeSpeed = 25;
		
		honeyTimer = 0;
	}
	
	/// <summary>
	/// Only a honeyTimer of exactly 0 counts as no honey. The air limit is 6 in both cases.
	/// </summary>
	public void resetMaxSpeed()
	{
		if(honeyTimer == 0)
		{
			maxGroundSpeed = 4;
			maxAirSpeed = 6;
		}
		else
		{
			maxGroundSpeed = 2.85f;
			maxAirSpeed = 6;
		}
	}
	
	public void resetMainChildRotation()
	{
		mainChild.transform.localRotation = baseChildRotation;
	}
		
	/// <summary>
	/// Honey raises only the ground friction, from 10 to 12. The air friction stays 1.25.
	/// </summary>
	public void resetForwardFriction()
	{
		if(honeyTimer == 0)
		{
			fFriction = 10;
			//1.25
			fFrictionAir = 1.25f;
		}
		else
		{
			fFriction = 12;
			fFrictionAir = 1.25f;
		}
	}
	
	/// <summary>
	/// Combo gameplay freezes the child at its base rotation and caps ground speed at 0.5.
	/// resetComboGameplay reverses this, and initJump calls it on a grounded jump.
	/// </summary>
	private void setComboGameplay()
	{
		resetMainChildRotation();
		lockChildRotation = true;
		
		maxGroundSpeed = 0.5f;
	}
	
	private void resetComboGameplay()
	{
		lockChildRotation = false;
		
		// The speed and friction come back according to the current honey state, not fixed
		// defaults.
		resetMaxSpeed();
		resetForwardFriction();
				
		hedgyEnergyBallL.active = false;
		hedgyEnergyBallR.active = false;
	}
	
	/// <summary>
	/// Uses only the horizontal part of lookDirection. For example, (0, 1, 1) becomes (0, 0, 1), so
	/// the player faces +Z with no tilt.
	/// </summary>
	public void resetPlayerRotation()
	{
		transform.rotation = Quaternion.identity;
		Quaternion temp = new Quaternion();
		lookDirection.y = 0;
		lookDirection = lookDirection.normalized;
		temp.SetLookRotation(lookDirection);
		transform.rotation = temp;
	}
	
	public void resetPlayerLocalRotation()
	{
		transform.localRotation = Quaternion.identity;
	}
	
	public void resetPlayerScale()
	{
		//scaleFix
		mainChild.transform.localScale = new Vector3(1,1,1);
	}
	
	public void resetAnimationMeshes()
	{
		currentHelmet.active = false;
		balloonInteractive.active = false;
		currentHelmetAnim.active = false;
		honeyInteractive.active = false;
		
		hideCrazyAura();
	}
	
	/// <summary>
	/// Parents the player under newTransform so it moves with it. releasePlayerTransform moves it
	/// back to the scene root.
	/// </summary>
	public void setPlayerTransform(Transform newTransform)
	{
		transform.parent = newTransform;
	}
	
	public void releasePlayerTransform()
	{
		gameObject.transform.parent = null;
	}
	
	public void setPlayerRotation(Vector3 dir)
	{
		
		transform.rotation = Quaternion.LookRotation(dir,Vector3.up);
	}
	
	/// <summary>
	/// Also clears lockAutoLookAt. letsRoll calls this with speed 9 when the level auto-rotates.
	/// </summary>
	public void setLookAtDirection(Vector3 lookAtDir, float lSpeed)
	{
		lookAtDirection = lookAtDir;
		lookAtSpeed = lSpeed;
		lockAutoLookAt = false;
	}
	
	/// <summary>
	/// If two calls overlap, the first one to end makes the player killable again, while the other
	/// is still waiting.
	/// </summary>
	public IEnumerator protectAgainstKiller(float t)
	{
		playerKillAble = false;
		
		yield return new WaitForSeconds(t);
		
		playerKillAble = true;
	}
	
	/// <summary>
	/// No check is made. A mode that has no case in Update's switch, such as -1 or 10, runs no
	/// movement routine while it is set.
	/// </summary>
	public void setGameplayMode(int index)
	{
		gameplayMode = index;
	}
	
	public int getGameplayMode()
	{
		return gameplayMode;
	}
			
	/// <summary>
	/// showSkinnedPlayer runs first, so every animation resets the child scale and turns
	/// deformBones off until allowBoneDeformation(true) is called.
	/// </summary>
	public void playAnimation(string str)
	{
		showSkinnedPlayer();
		
		aManager.playAnimation(str);
	}
	
	public void playSound(string str)
	{
		sManager.playSound(str);
	}
	
	public void queueAnimation(string str)
	{
		aManager.queueAnimation(str);
	}
	
	public void setImpactVector(Vector3 iVector)
	{
		impactVector = iVector;
	}
	
	public int getHelmetStatus()
	{
		return helmetStatus;
	}

	public bool isHelmetRequired()
	{
		// True once at least two items are unlocked and no helmet is worn, meaning this class's
		// helmetStatus is 0.
		return global.levelG.itemsUnlocked >= 2 && helmetStatus == 0;
	}
	
	public void allowBoneDeformation(bool val)
	{
		deformBones = val;
	}
		
	public bool isPlayerDead()
	{
		return playerIsDead;
	}
	
	public void clearBuffers()
	{
		playerInputDirection = Vector3.zero;
		finalDirectionBuffer = Vector3.zero;
		directAcceleration = Vector3.zero;
		hlpDirection = Vector3.zero;
		hlpRotation = 0;
	}
		
	/// <summary>
	/// In the editor the "Jump" button decides. On devices, any touch that began this frame at or
	/// right of half the width counts. For example, on a 1024-wide screen that is x &gt;= 512.
	/// </summary>
	public bool getJumpStatus()
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			if(Input.GetButtonDown("Jump"))
			{
				return true;
			}
		}
		else
		{
			for(int i = 0 ; i < Input.touches.Length ; i++)
			{
				if(Input.touches[i].phase == TouchPhase.Began)
				{
					if(Input.touches[i].position.x >= global.screenWidth/2)
					{
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	public void setRespawnTransform(Transform newTransform)
	{
		respawnPos = newTransform.position;
		respawnRot = newTransform.rotation;
	}
	
	//crazyModus
	
	private IEnumerator getCrazy(bool isFree)
	{
		// Using a potion clears the "noCrazyPotion" achievement condition. isFree only decides
		// whether a potion is subtracted.
		pririTo.Singleton<AchievementManager>.instance.setConditionValue("noCrazyPotion", false);
		
		throwObject();

		crazyModusDuration = 15;
		crazyModusTimer = 0;
		sManager.playSound("crazyPotion");
		playAnimation("cPotion");
		
		global.gHud.hideCrazyPotionButton();
		
		clearBuffers();
		resetPlayerRotation();
		resetMainChildRotation();
		
		global.crazyModus = true;
		
		if(!isFree)
			global.levelG.subCrazyPotion();
		
		showCrazyAura();
		Instantiate(crazyParticlesInitType, transform.position, Quaternion.identity); 
		
		// For 0.1 seconds, mode -1 runs no movement while the back-hit attack zone is active. Then
		// the player is pushed up by 5 and put into running mode, whatever mode it was in before.
		gameplayMode = -1;
		crazyBackHitAttack.active = true;
		
		yield return new WaitForSeconds(0.1f);

		finalDirectionBuffer.y = 5;		
		gameplayMode = 1;
		crazyBackHitAttack.active = false;
	}
	
	/// <summary>
	/// Unlike getCrazy, this takes the duration from the caller, uses no potion and starts a
	/// cooldown. For example, roundDuration 20 sets the crazy-potion cooldown to 25.
	/// </summary>
	public IEnumerator getCrazyFree(float roundDuration)
	{
		crazyModusDuration = roundDuration;
		crazyModusTimer = 0;

		sManager.playSound("crazyPotion");
		playAnimation("cPotion");
		
		global.gHud.hideCrazyPotionButton();
		
		clearBuffers();
		resetPlayerRotation();
		resetMainChildRotation();
		
		global.crazyModus = true;
		
		showCrazyAura();
		
		crazyPotionCoolDownTimer = roundDuration+5;
		
		Instantiate(crazyParticlesInitType,transform.position,Quaternion.identity);
		
		gameplayMode = -1;
		crazyBackHitAttack.active = true;
		
		yield return new WaitForSeconds(0.1f);
		
		finalDirectionBuffer.y = 5;		
		gameplayMode = 1;
		crazyBackHitAttack.active = false;
	}
	
	public void endCrazyFree()
	{
		// At 0 the cooldown no longer counts as running, so letsRoll shows the button again.
		crazyPotionCoolDownTimer = 0;
	}
	
	/// <summary>
	/// Starts or restarts the roll. It does so only from running mode (1); in any other mode it
	/// just clears omitGameMenu and stops.
	/// </summary>
	public IEnumerator letsRoll()
	{
		
		if(gameplayMode != 1)
		{
			global.omitGameMenu = false;
			yield break;
		}
		
		global.mCamera.setZoomFactor(60);
		
		gameplayMode = 1;
		
		mainChild.animation.cullingType = AnimationCullingType.BasedOnRenderers;
		
		// In auto-rotate mode, the player spends about 0.4 seconds in mode 7 turning toward the
		// level's direction. The respawn rotation faces that direction. The level flag is cleared
		// afterwards, so later respawns do not turn again.
		if(global.levelG.autoRotate == true)
		{	
			lookDirection = transform.forward;

			Vector3 lDirection = global.levelG.autoRotateDir;
			
			setLookAtDirection(lDirection.normalized,9);
			gameplayMode = 7;
			
			respawnRot = Quaternion.LookRotation(lookAtDirection);
		}

		playerIsDead = false;
		playerKillAble = true;
		
		smoothRoll = 0;
		smoothSpeedUp = 1;
		
		speedUp = false;
		speedUpValue = 11;
		
		maxYSpeed = 0;
		
		land = false;
		landTimer = 0;
	
		hurtTimer = -1;

		punchAttack.active = false;
		powerSlam.active = false;
		powerAttack.active = false;
		
		sweepAttackR.active = false;
		sweepAttackL.active = false;
		
		upperCutAttack.active = false;
		
		global.mCamera.resetCamValuesSoft();
		
		resetHurtStatus();

		// With pauseOnStart set, the HUD header stays hidden and the game stays paused.
		if(!global.pauseOnStart)
		{
			global.gHud.showHudHeader();
			global.pauseOff();
		}

		if(global.doNotAllowRoll == true)
			global.inputPauseOn();

		yield return new WaitForSeconds(0.1f);
				
		if(global.levelG.autoRotate == true)
		{
			yield return new WaitForSeconds(0.3f);
			gameplayMode = 1;
			global.levelG.autoRotate = false;
		}
			
		allowTouches = true;
		
		resetAnim();
		global.gHud.resetFooterButtonsVisibility();
		
		// The HUD footer is reset first, so each button whose cooldown is still above 0 has to be
		// hidden again.
		if(gumSlapCoolDownTimer > 0)
			global.gHud.hideGumSlapButton();
		if(powerSlamCoolDownTimer > 0)
			global.gHud.hidePowerSlamButton();

		if(crazyPotionCoolDownTimer > 0)
			global.gHud.hideCrazyPotionButton();

		global.omitGameMenu = false;

		if (getCrazyAfterRespawn)
			StartCoroutine(getCrazy(true));

		pririTo.Singleton<SoundVolumeManager>.instance.muteOff();
	}
	
	/// <summary>
	/// activateGravityMovement and deactivateGravityMovement only switch the doGravityMovement
	/// flag. setGravityValues is what starts gravity movement.
	/// </summary>
	public void activateGravityMovement()
	{
		doGravityMovement = true;
	}
	
	public void deactivateGravityMovement()
	{
		doGravityMovement = false;
	}

	/// <summary>
	/// Stores the gravity frame and turns gravityMovement on. It also blocks jumps and combo
	/// actions until clearGravityMovement allows them again.
	/// </summary>
	public void setGravityValues(Vector3 gNorm , Vector3 rNorm , float gravDist , Vector3 gravPoint, Vector3 gravRotVec, int gravType)
	{
		gravityNormal = gNorm;
		gravityRotNormal = rNorm;
		gravityType = gravType;
		gravityRotVec = gravRotVec;

		gravityDistance = gravDist;
		gravityPoint = gravPoint;

		gravityMovement = true;

		global.jumpAllowed = false;
		global.comboActionAllowed = false;
	}
	
	/// <summary>
	/// Leaves gravity movement with a forward push of 10 on a cleared buffer. It also resets both
	/// rotations and gives the camera back its own parent and values.
	/// </summary>
	public void clearGravityMovement()
	{
		gravityMovement = false;
		gravityType = 0;
		clearBuffers();
		finalDirectionBuffer.z = 10;
		resetPlayerRotation();
		resetMainChildRotation();

		global.mCamera.clearParent();
		global.mCamera.resetCamValues();

		global.mCamera.camActive = true;

		global.jumpAllowed = true;
		global.comboActionAllowed = true;
	}
	
	private void resetAnim()
	{
		playAnimation("freeze");
	}
	
	public void showSkinnedPlayer()
	{
		resetPlayerScale();
		deformBones = false;
		mainChildRenderer.enabled = true;
	}

	/// <summary>
	/// Touch reading depends on global.inputPause and movement depends on global.gamePause, so with
	/// input paused the movement still runs. Touches are read in modes 1, 13 and 14, where combo
	/// actions are also allowed, and in mode 9. Stick input is read every unpaused frame and is
	/// passed to the hair.
	/// </summary>
	public void Update()
	{
		allowTouches = true;
		global.gHud.hideStickIndicator();
		
		if(!global.inputPause)
		{
			if(gameplayMode == 1 || gameplayMode == 13 || gameplayMode == 14)
			{
				getScreenTouches_SlideBox();
				
				if(global.comboActionAllowed == true)
					comboAction();
			}
			
			if(gameplayMode == 9)
				getScreenTouches_SlideBox();
		}
		
		if(!global.gamePause)
		{
			Vector3 playerInputVector;
			playerInputVector = Vector3.zero;
			
			playerInputVector = getPlayerInput_SlideStick();
			updateHair(playerInputVector);
			
			//movement mode start
			switch (gameplayMode)
			{	
				case 1: //running
					updateVars();
					movePlayer();
				break;
				
				case 2: //dodge
				    dodgeMovement();
				break;
				
				case 3: //slide
				    splineSlider();
				break;
				
				case 4: //dodgePlayer
				    dodgePlayer();
				break;
				
				case 5: //slide
				    splineSliderNoAutoRot();
				break;
				
				case 6: //playerWaiting
				    playerWaiting();
				break;
				
				case 7: //playerAutoRotate
				    playerAutoRotate();
				break;
				
				case 8: //playerAutoFalling
				    playerAutoFalling();
				break;
				
				case 9: //stickySlider
					updateVars();
				    // A new stickyMovement coroutine starts on every frame spent in mode 9.
				    StartCoroutine(stickyMovement());
				break;
				
				case 11: //playerGrabbed
					updateVars();
					playerGrabbed();
				break;
				
				case 12: //playerAutoAlign
				    playerAutoAlign();
				break;
				
				case 13: //playerGrabbed with grabButton
					updateVars();
					playerGrabbing();
				break;
				
				case 14: //playerGrabbed with Lock
					updateVars();
					playerGrabbingAutoRot();
				break;
				
				case 15: //powerSlamAttack
					updateVars();
					powerSlamAttack();
				break;
				//movement mode end
			}
			
			updateBlobDirt();
			
			// The magnet is skipped while the player is dead.
			if(global.levelG.magnetStatus > 0 && !playerIsDead)
				doItemMagnet();
				
			updateCoolDowns();
			setBlobPlanes();
		}
	}
	
	/// <summary>
	/// The offer timers advance by the fixed time step only while the game is not paused.
	/// </summary>
	public void FixedUpdate()
	{
		if(!global.gamePause)
		{
			if(pririTo.Singleton<Preferences>.instance.isOfferActivated)
				TimerManager.addFixedDeltaTime("offerTimer");
			
			if(pririTo.Singleton<Preferences>.instance.isMegaOfferActivated)
			{
				TimerManager.addFixedDeltaTime("megaOfferTimer");
				TimerManager.addFixedDeltaTime("megaOfferButtonTimer");
			}
		}
	}
	
	/// <summary>
	/// Runs after animation, so the grabbed object keeps its stored local pose even if something
	/// moved it. Unity's null check is also true for a destroyed object, which ends grabbing mode
	/// 13 through lostGrabbedObject.
	/// </summary>
	public void LateUpdate()
	{
		if(grabbedObject)
		{
			if(grabbedObject.transform.parent != null)
			{
				if(grabbedObject.transform.parent == transform)
				{
					grabbedObject.transform.localPosition = grabbedObjectPos;
					grabbedObject.transform.localRotation = grabbedObjectRot;
				}
			}
		}
		else
		{
			if(gameplayMode == 13)
			{
				lostGrabbedObject();
			}
		}
		
		checkBoneDeformState();
	}

	/// <summary>
	/// Passes a hair force to the player shader, only at render detail 2 or higher. For example, a
	/// vertical velocity of -8 gives 0.08 along up, and a stick x of 5 gives -0.5 along right. With
	/// a helmet or paused input the force is zero, and the helmet suppression value is 0.3.
	/// </summary>
	private void updateHair(Vector3 forceDir)
	{
		if (lodInfo.getRenderDetail() >= 2)
		{
			Vector3 upDir = Vector3.zero;
			if (helmetStatus == 0  && !global.inputPause)
			{
				upDir = transform.right * -forceDir.x/10;
				upDir += transform.up * Mathf.Clamp(chController.velocity.y,-8,8)/-100;
			}

			mainChildRenderer.material.SetVector( "_PlayerForce", upDir);

			if(helmetStatus == 0)
				mainChildRenderer.material.SetFloat ("_HelmetSuppForce" , 0);
			else
				mainChildRenderer.material.SetFloat ("_HelmetSuppForce" , 0.3f);
		}
	}

	/// <summary>
	/// Bending needs the player grounded, in running mode, not locked in an action, and allowed
	/// both here and globally. The first 0.25 units of travel only fill bendAfterDist. After that,
	/// bendBuffer grows by speed × dt × 6 up to 4. For example, at speed 4 and dt 0.02 it grows
	/// 0.48 per frame and reaches the cap in about nine frames.
	/// </summary>
	private void checkBoneDeformState()
	{
		//boneDeformation
		if (chController.isGrounded 	&& 
			gameplayMode == 1			&&
			deformBones == true			&&
			!(actionLockedTimer < actionLockedDuration ) &&
			global.boneDeformAllowed)
		{	
			float strength = chController.velocity.magnitude;

			if(bendAfterDist > 0.25f)
				bendBuffer += strength * Time.deltaTime * 6; //add bend buffer
			else
				bendAfterDist += strength * Time.deltaTime; //add after dist buffer
			
			bendBuffer = Mathf.Clamp(bendBuffer , 0, 4);

			deformBoneState(bendBuffer); //do the bending
		}
		else
		{
			bendBuffer = 0; //reset Buffers
			bendAfterDist = 0;
		}
	}	
	
	/// <summary>
	/// For example, strength 4 gives a hip bend of 141 degrees, clamped to 85, and a head bend of
	/// 61 degrees. The mesh rises by about 0.114 and moves forward by 0.08.
	/// </summary>
	private void deformBoneState(float strength)
	{
		float degree1 = 35.25f; //35.25 hip
		float degree2 = 15.25f; //15.25 dhoulders
		float clampValue = 85;//85  global clamp Value for Bone Degree Clamping
		
		//reset Body State
		hipBone.localRotation 	= initHipRotation;
		headBone.localRotation 	= initHeadRotation;
		hedgyMesh.localPosition	= initHedgyMeshPos;
		
		//apply bending Strength
		hipBone.Rotate ( - Vector3.right * Mathf.Clamp ( strength * degree1 ,0,clampValue) , Space.Self);
		headBone.Rotate( - Vector3.right * Mathf.Clamp ( strength * degree2 ,0,clampValue) , Space.Self);
		
		//apply spine height boost
		Vector3 meshPos = hedgyMesh.localPosition;
		meshPos.y += (strength / 35);
		hedgyMesh.localPosition = meshPos;
		meshPos = hedgyMesh.localPosition;
		meshPos.z += (strength / 50);
		hedgyMesh.localPosition = meshPos;
	}
	
	public bool isInSlideMoveMode()
	{
		return inSlideMoveMode;
	}
	
	/// <summary>
	/// A grounded jump sets the jump flag, allows one balloon double jump and leaves combo
	/// gameplay. In the air, that one balloon is used if double jumps are allowed.
	/// </summary>
	public void initJump()
	{
		if(global.jumpAllowed && !inSlideMoveMode)
		{
			if(chController.isGrounded)
			{
				jump = true;
				balloonAllowed = true;
				resetComboGameplay();
			}
			else
			{
				if(global.doubleJumpAllowed == true && balloonAllowed == true)
				{
					balloonAllowed = false;
					StartCoroutine(createBalloonInstant());
				}
			}
		}
	}

	/// <summary>
	/// Gives the z part of the cross product of (p1 - p3) and (p2 - p3). Its sign tells which side
	/// of the line through p2 and p3 the point p1 lies on.
	/// </summary>
	public float sign(Vector2 p1, Vector2 p2, Vector2 p3)
	{
	    return (p1.x - p3.x) * (p2.y - p3.y) - (p2.x - p3.x) * (p1.y - p3.y);
	}	
	
	/// <summary>
	/// Inside when the point lies on the same side of all three edges. This works for both
	/// windings, so the order of the triangle's corners does not matter.
	/// </summary>
	public bool PointInTriangle(Vector2 pt, Vector2 v1, Vector2 v2, Vector2 v3)
	{
		bool b1, b2, b3;
	
		b1 = sign(pt, v1, v2) < 0.0f;
		b2 = sign(pt, v2, v3) < 0.0f;
		b3 = sign(pt, v3, v1) < 0.0f;
	
		return ((b1 == b2) && (b2 == b3));
	}
}
