/*
 * Drives one enemy character through a CharacterController. Each Update it refreshes the vector to
 * its target, lets actionDecision pick a state from distance, sight and random timers, then has
 * moveEnemy run that state's handler. moveEnemy folds the shared buffers (finalDirectionBuffer,
 * directAcceleration, strafeDirection, lookDirection) into a single Move call with gravity and
 * friction. Hits arrive through trigger tags and SendMessage names and funnel into hitNow, which
 * lowers hitCount toward a KO and hitsUntilDeath toward death, and turns the push into velocity
 * divided by enemyMass. Anger retargeting, friendship requests, panic, blindness, traps and gem
 * payouts all read and write the same state fields. Update does nothing until Start has filled
 * chController, @global and the player transform.
 */
using System;
using System.Collections;
using UnityEngine;
#pragma warning disable 219, 162
/// <summary>
/// Start fetches the CharacterController with GetComponent and Update bails out without it, so the
/// attribute keeps one on the object.
/// </summary>
[Serializable, RequireComponent(typeof(CharacterController))]
public class enemyBase : MonoBehaviour {
    /// <summary>
    /// The scene's globals component, found by tag in Start; it is the route to the player
    /// controller, level stats, sound and particle helpers.
    /// </summary>
    private globals @global;
    private CharacterController chController;
    /// <summary>
    /// Controller radius captured in Start; updateKoTimer shrinks the live radius while a KO'd
    /// enemy rests without ground below and restores it from this value, and getEnemyRadius reports
    /// it for attack-distance sums.
    /// </summary>
    private float baseControllerRadius;
    public bool deactivateBrainAtStart;
    /// <summary>
    /// Gem amount per kill step; addGems multiplies it by killCount, and zero turns off kill and
    /// base gem payouts.
    /// </summary>
    public int baseGemValue;
    /// <summary>
    /// Gems paid by addPunchGemValue for punches landing on an enemy that is already dead; zero
    /// turns this off.
    /// </summary>
    public int punchGemValue;
    private int oriGemValue;
    /// <summary>
    /// Hits that fill the KO meter: hitCount starts here, each hit subtracts its strength, and
    /// reaching zero knocks the enemy out.
    /// </summary>
    public int baseHitCount;
    /// <summary>
    /// Total hit strength the enemy can take before killEnemy; also the denominator of getHitStatus
    /// and the progress bar.
    /// </summary>
    public int baseHitsUntilDeath;
    private int hitsUntilDeath;
    /// <summary>
    /// Chance in 0..1 to block a player punch; Start divides it by fistStatus + 1 and playerAttack
    /// divides it again by the attack's block divisor.
    /// </summary>
    public float blockValue;
    public float counterAttackValue;
    public float jumpBlockValue;
    /// <summary>
    /// Seconds after the last hit before checkHitCount refills hitCount to baseHitCount.
    /// </summary>
    public float resetHitCountAfter;
    /// <summary>
    /// While true, Update skips moveEnemy entirely, so neither buffers nor gravity move the
    /// controller.
    /// </summary>
    public bool freezeEnemy;
    [HideInInspector]
    public animationManager aManager;
    public soundManager sManager;
    public baseAttack attackManager;
    public SphereCollider sphereColl;
    public GameObject grabHitAttackType;
    public GameObject fartParticleType;
    public GameObject shoesType;
    public GameObject handsType;
    public GameObject weaponAType;
    public GameObject weaponBType;
    public GameObject gumPartType;
    public Transform gumPartTrans;
    public Transform headTrans;
    public bool dummy;
    public bool dieFast;
    /// <summary>
    /// Sent to the spawned blob shadow as setScaleMult once Start has waited 0.1 s.
    /// </summary>
    public float shadowScale = 1.0f;
    /// <summary>
    /// When set, any hit, player attack or jump kill calls internalExplode instead of dealing
    /// damage.
    /// </summary>
    public bool exploder;
    public bool trapImmun;
    public GameObject rotChild;
    public GameObject mainChild;
    public GameObject audioSource;
    public ParticleEmitter puffParticle;
    public particleController punchStarsController;
    public particleController koStarsController;
    public GameObject pBarType;
    public GameObject[] hitGems;
    public GameObject blobShadow;
    public GameObject powerParticle;
    public SphereCollider soundTrigger;
    /// <summary>
    /// Lets an explosion's sound trigger (parent named exKiller) throw this enemy into panic or a
    /// cover animation.
    /// </summary>
    public bool panikAllowed;
    public GameObject[] panikTriggers;
    public bool soundAgro = true;
    public bool iiiiiiiiiiiiiiiiiiiii;
    /// <summary>
    /// Accumulated anger; addAnger retargets the enemy onto whoever hit it once this reaches 1, and
    /// resetTargetTransform sets it back to angerValueBase.
    /// </summary>
    public float angerValue;
    /// <summary>
    /// Copy of angerValue taken in Start after the arena reduction of 5, so a reset returns to the
    /// adjusted value.
    /// </summary>
    private float angerValueBase;
    /// <summary>
    /// Probability used when this enemy answers a friendship request and, plus 0.2, when it decides
    /// to send one.
    /// </summary>
    public float friendChance;
    /// <summary>
    /// Seconds an enemy targeting another enemy must wait before it may send a friendship request;
    /// 2 to 4 s at random, or 0 when convInit is set.
    /// </summary>
    private float friendDuration;
    public int enemyLevel;
    /// <summary>
    /// Rank compared against fixed thresholds across the class: 0 means grabbable and able to
    /// request friendship, above 0 ignores retarget orders, above 6 resists dead falls and
    /// body-part loss, 50 and up resists jump kills and wall bounces, and exactly 1000 ignores
    /// anger and ends kills with the player's cheer.
    /// </summary>
    public float orderPower;
    public bool convInit;
    /// <summary>
    /// Set by actionDecision while the player is near but first contact has not happened; the next
    /// friendship exchange clears it and resets friendChance to 0.5.
    /// </summary>
    private bool ignoreConv;
    private float idleSoundDelay;
    private float idleSoundTime;
    /// <summary>
    /// Target distance within which the enemy turns to look at its target; beyond it the enemy
    /// idles.
    /// </summary>
    public float noteDistance;
    /// <summary>
    /// Target distance within which the enemy starts following; widened to addAgroDistance once
    /// following begins.
    /// </summary>
    public float agroDistance;
    public float addAgroDistance;
    public float enemySpeed;
    public float lookAtSpeed;
    public float sightView;
    /// <summary>
    /// Largest vertical component allowed in the look direction; 0 also flattens targetDirection so
    /// distances are horizontal only.
    /// </summary>
    public float maxTilt;
    public bool rotWalk;
    public bool jumpKillAble;
    /// <summary>
    /// Current KO meter; lowered by subHitCount and refilled by checkHitCount after
    /// resetHitCountAfter seconds.
    /// </summary>
    private int hitCount;
    private float hitCountTimer;
    private bool counterAttack;
    /// <summary>
    /// Selects the KO motion in moveEnemy: 0 rolls with velocity, 1 stands, 2 spins on the spot;
    /// hits copy koTypeBase into koType and traps may override it.
    /// </summary>
    public int koTypeBase;
    private int koType;
    public bool immunAfterKo;
    public float koDuration = 2.0f;
    private float stonedDuration;
    /// <summary>
    /// Divides every knockback push and multiplies friction decay of directAcceleration, so heavier
    /// enemies fly less and stop sooner.
    /// </summary>
    public float enemyMass;
    public float jumpStrength = 7.0f;
    /// <summary>
    /// Squared speed below which the enemy counts as stalled and may jump in enemyJump.
    /// </summary>
    public float jumpSqrMagThershold = 0.1f;
    public float fFrictionBase;
    /// <summary>
    /// Movement intent: z is a forward throttle multiplied by enemySpeed along lookDirection, y is
    /// the vertical velocity that gravity lowers each airborne frame.
    /// </summary>
    private Vector3 finalDirectionBuffer;
    /// <summary>
    /// External velocity from knockbacks and traps, added to the move each frame and bled off by
    /// friction.
    /// </summary>
    private Vector3 directAcceleration;
    /// <summary>
    /// Sideways push from avoidObstacles; added to the move and its magnitude subtracted from the
    /// forward throttle.
    /// </summary>
    private Vector3 strafeDirection;
    private Vector3 finalDirection;
    /// <summary>
    /// Current facing, slerped toward lookAtDirection by iSphericalRotation and used as the walking
    /// direction.
    /// </summary>
    private Vector3 lookDirection;
    /// <summary>
    /// Desired facing, set by the state handlers and obstacle steering.
    /// </summary>
    private Vector3 lookAtDirection;
    /// <summary>
    /// When set, autoLookAt skips rewriting the rotation for one call; it is recomputed after each
    /// call.
    /// </summary>
    private bool lockAutoLookAt;
    private float eGravity;
    private float fFriction;
    private float fFrictionAir;
    private progressBar pBarScript;
    /// <summary>
    /// What the enemy walks to, attacks and measures distance against; defaults to the player and
    /// falls back to it when destroyed.
    /// </summary>
    public Transform targetTransform;
    private enemyBase currentEnemyScript;
    private Transform playerTransform;
    private float targetDistance;
    private float playerDistance;
    private Vector3 targetDirection;
    private Vector3 playerDirection;
    /// <summary>
    /// Delay before destruction in killEnemy for enemies with orderPower below 1000 and dieFast
    /// off; setDestroyAfter raises it for dead falls.
    /// </summary>
    private float destroyAfter = 2.5f;
    private int gemValue;
    public Collider[] ignoreCollision;
    public Collider[] ignoreCollisionWith;
    public bool iiiiiiiiiiiiiiiiiiiiii;
    public string enemyMeshName;
    public Renderer normalMimik;
    public Renderer angryMimik;
    /// <summary>
    /// Head renderers named hurt1..hurtN, hidden in Start and switched on one at a time by
    /// addHurtObject.
    /// </summary>
    private Renderer[] hurtObjects;
    public int hurtObjectCount;
    public GameObject lShoe;
    public GameObject rShoe;
    public GameObject lHand;
    public GameObject rHand;
    public GameObject weaponA;
    public GameObject weaponB;
    public GameObject[] destroyObjectsAfterKill;
    /// <summary>
    /// True when an explosionScript sits on the same object; killEnemy then sends summonObject
    /// before destruction.
    /// </summary>
    private bool sObject;
    /// <summary>
    /// Parent at the end of Start, restored by resetParent after grabs or kill-anim reparenting.
    /// </summary>
    private Transform oParent;
    /// <summary>
    /// Names of per-enemy achievements already counted, so each is added at most once for this
    /// enemy.
    /// </summary>
    private ArrayList achList = new ArrayList();
    /// <summary>
    /// Current behaviour state; moveEnemy dispatches on it and many hit paths check it.
    /// </summary>
    private eState enemyState;
    /// <summary>
    /// Method name sent by waitingEnemy when a wait or grab ends; empty means nothing to call.
    /// </summary>
    private string nextFunction;
    private bool firstPlayerContact;
    /// <summary>
    /// Gate for actionDecision; stun, KO, attack, slide and grab turn it off and activateBrain
    /// turns it back on.
    /// </summary>
    private bool brainOn;
    private bool enemyIsDead;
    /// <summary>
    /// Blocks all damage in subHitCount and hitNow; set only during still animations.
    /// </summary>
    private bool damageImmun;
    /// <summary>
    /// Blocks the damage part of hitNow and player punch handling, while hurt marks and exploders
    /// still react.
    /// </summary>
    private bool hitImmun;
    private float leaderBoardRequested;
    private float friendTimer;
    private float decisionDelay;
    private float decisionTimer;
    private float randomDelay;
    private float randomTimer;
    private float raySampleDelay;
    private float raySampleTimer;
    private float stonedTimer;
    private float slideTimer;
    private float koTimer;
    private float angryTimer;
    private float addGemsTime;
    private Vector3 basePosition;
    private Quaternion baseRotation;
    private Quaternion baseRotChildRotation;
    private float slideRotSpeed;
    private Transform rayForward;
    private Transform rayRight;
    private Transform rayLeft;
    private Transform rayStrafeRight;
    private Transform rayStrafeLeft;
    private bool getUp;
    private bool doPanik;
    private bool doBlind;
    /// <summary>
    /// 1 makes Update run alignOnZ and autoLookAt each frame; set by the sCol special trigger.
    /// </summary>
    private int animMode;
    /// <summary>
    /// Once set by a trimm kill animation, further killer triggers are ignored so the animation is
    /// not replaced.
    /// </summary>
    private bool stopKillAnims;
    /// <summary>
    /// Kill payouts made since the last activateBrain; multiplies gem value and is capped by the
    /// player's luck status.
    /// </summary>
    private int killCount;
    /// <summary>
    /// Single-layer masks for bits 8, 10, 12, 15 and 20; the combined masks below OR the same bits.
    /// </summary>
    private int groundMask = 1 << 8;
    private int transMask = 1 << 10;
    private int obstacleMask = 1 << 12;
    private int enemyMask = 1 << 15;
    private int playerMask = 1 << 20;
    /// <summary>
    /// Bits 8 and 10; used for the ground checks ahead and below the enemy.
    /// </summary>
    private int combMaskA = 1 << 8 | 1 << 10;
    /// <summary>
    /// Bits 8, 10 and 12; used by the IDLE and LOOKAT ground test in moveEnemy.
    /// </summary>
    private int combMaskB = 1 << 8 | 1 << 10 | 1 << 12;
    /// <summary>
    /// Bits 12, 15 and 20; used by blindEnemy to find the nearest thing to target.
    /// </summary>
    private int combMaskC = 1 << 15 | 1 << 12 | 1 << 20;
    /// <summary>
    /// Time.time when killEnemy started; punch and base gem payouts wait 0.25 s past it.
    /// </summary>
    private float killAddGemTime;
    private bool hitByPlayer;
    private bool reInitAnimation;
    private bool gemsAdded;
    private GameObject currentFriendRequester;
    private enemyBase currentFriendRequesterScript;
    public bool omitAttackSound;
    private float panikTimer;
    private float panikSoundTime;
    private int enemySampleDelay = 5;
    private float jumpTime;
    private float initSlideVelocity;
    /// <summary>
    /// When false, moveEnemy skips Move and gravity and only nudges the position on z.
    /// </summary>
    private bool callMove = true;
    /// <summary>
    /// Alternates the direction of that z nudge each frame.
    /// </summary>
    private bool moveAlt;
    /// <summary>
    /// Velocity sampled every other frame, compared with the current one to detect a KO'd enemy
    /// slamming into a wall.
    /// </summary>
    private Vector3 lastVelocity;
    private int velUpdateDelay;
    /// <summary>
    /// Trigger sphere added once when hitsUntilDeath drops to a quarter of its base value.
    /// </summary>
    private SphereCollider almostDeadCollider;
    private float collateralTimer;
    /// <summary>
    /// One-shot guards so water, stone, roll and explosion kills are handled at most once.
    /// </summary>
    private bool waterKilled;
    private bool stoneKilled;
    private bool rollKilled;
    private bool exploded;
    private int layerMask = 1 << 12;
    /// <summary>
    /// Shrinks and hides the sound trigger, finds the normal and angry face renderers and the head
    /// under center/&lt;enemyMeshName&gt;/kopf, moves the gum part onto the head, then shows the
    /// normal face.
    /// </summary>
    public virtual void Awake() {
        if (soundTrigger) {
            soundTrigger.radius = 0.1f;
            soundTrigger.gameObject.active = false;
        }
        Transform mimik = transform.Find("center/" + enemyMeshName + "/kopf/normal");
        if (mimik != null) normalMimik = mimik.gameObject.renderer;
        Transform angry = transform.Find("center/" + enemyMeshName + "/kopf/angry");
        if (angry != null) angryMimik = angry.gameObject.renderer;
        if (gumPartTrans) {
            headTrans = transform.Find("center/" + enemyMeshName + "/kopf");
            if (headTrans != null) gumPartTrans.parent = headTrans;
        }
        resetMimik();
        showNormalMimik();
    }
    /// <summary>
    /// Coroutine that wires components and timers before its first yield, so everything Update
    /// reads is set on the first frame; the rest only staggers shadow scaling and the opening idle
    /// and notice animations.
    /// </summary>
    public virtual IEnumerator Start() {
        chController = (CharacterController) GetComponent(typeof(CharacterController));
        GameObject gObj = GameObject.FindWithTag("globals");
        @global = (globals) gObj.GetComponent("globals");
        sManager = (soundManager) gameObject.GetComponent(typeof(soundManager));
        aManager = (animationManager) gameObject.GetComponent(typeof(animationManager));
        idleSoundDelay = UnityEngine.Random.Range(3.0f, 8.0f);
        // In arena fights anger starts 5 lower, so more hits are needed before addAnger reaches 1
        // and retargets.
        if (@global.arenaFight) angerValue -= 5.0f;
        // With a render detail above 2 and exactly three gem prefabs, the prefabs are swapped for
        // the _c variants loaded from Resources.
        if (lodInfo.getRenderDetail() > 2 && hitGems.Length == 3) {
            hitGems[0] = (GameObject) Resources.Load("gems/hitGemA_c", typeof(GameObject));
            hitGems[1] = (GameObject) Resources.Load("gems/hitGemB_c", typeof(GameObject));
            hitGems[2] = (GameObject) Resources.Load("gems/hitGemC_c", typeof(GameObject));
        }
        angerValueBase = angerValue;
        var addBar = true;
        // The progress bar is only spawned when the player's fistStatus does not exceed
        // enemyLevel; without pBarScript updateProgressBar does nothing.
        if (@global.levelG.fistStatus > enemyLevel) addBar = false;
        if (pBarType) {
            if (addBar) {
                GameObject nBar = (GameObject) GameObject.Instantiate(pBarType);
                nBar.transform.parent = transform;
                pBarScript = (progressBar) nBar.GetComponent(typeof(progressBar));
            }
        }
        explosionScript sObj = (explosionScript) gameObject.GetComponent(typeof(explosionScript));
        if (sObj) sObject = true;
        // An object named pusherB with no attack manager set falls back to its pusherAttack
        // component.
        if (attackManager == null && gameObject.name == "pusherB") attackManager = (pusherAttack) GetComponent(typeof(pusherAttack));
        baseControllerRadius = chController.radius;
        if (sphereColl == null) sphereColl = (SphereCollider) gameObject.GetComponent(typeof(SphereCollider));
        playerTransform = @global.playerCtrl.gameObject.transform;
        if (targetTransform == null) targetTransform = playerTransform;
        // Follow range after the first follow is twice the start range, giving a hysteresis: with
        // agroDistance 5 the enemy starts following within 5 and keeps following out to 10.
        addAgroDistance = agroDistance * 2;
        if (@global.arenaFight || LevelIndexManager.loadedLevelName == "The_Last_Fight") ignoreAgroDistance();
        eGravity = 30.0f;
        fFriction = fFrictionBase;
        fFrictionAir = 1.0f;
        lookDirection = transform.forward;
        basePosition = transform.position;
        baseRotation = transform.rotation;
        baseRotChildRotation = rotChild.transform.localRotation;
        // Starts as raw value -1; actionDecision assigns a named state once the brain runs.
        enemyState = (eState) (-1);
        brainOn = true;
        lockAutoLookAt = false;
        firstPlayerContact = false;
        enemyIsDead = false;
        getUp = false;
        hitImmun = false;
        stopKillAnims = false;
        decisionDelay = 0.2f;
        // Timers begin at random points in their periods so enemies spawned together do not act on
        // the same frame.
        decisionTimer = UnityEngine.Random.Range(0, decisionDelay);
        randomDelay = UnityEngine.Random.Range(3.0f, 6.0f);
        randomTimer = UnityEngine.Random.Range(0, randomDelay);
        raySampleDelay = 0.2f;
        raySampleTimer = UnityEngine.Random.Range(0, raySampleDelay);
        hitCountTimer = 0;
        // Stronger fists lower blocking: 0.6 with fistStatus 2 becomes 0.6 / 3 = 0.2. The next
        // line sets negative or NaN results to 0.
        blockValue /= @global.levelG.fistStatus + 1;
        if (!(blockValue >= 0)) blockValue = 0;
        hitCount = baseHitCount;
        hitsUntilDeath = baseHitsUntilDeath;
        stonedTimer = 0;
        slideTimer = 0;
        koTimer = 0;
        animMode = 0;
        gemValue = baseGemValue;
        stonedDuration = 0.1f;
        // Int overload of Random.Range, so the spin speed is a whole number from 300 to 599
        // degrees per second.
        slideRotSpeed = UnityEngine.Random.Range(300, 600);
        rayForward = transform.Find("rays/rayForward");
        rayRight = transform.Find("rays/rayRight");
        rayLeft = transform.Find("rays/rayLeft");
        rayStrafeRight = transform.Find("rays/rayStrafeR");
        rayStrafeLeft = transform.Find("rays/rayStrafeL");
        if (hurtObjectCount != 0) {
            hurtObjects = new Renderer[hurtObjectCount];
            // The assignment runs as the loop body and the increment clause disables that renderer
            // before advancing, so every hurt mark starts hidden; a missing hurtN child throws
            // here.
            for (int i = 0; i < hurtObjectCount; hurtObjects[i].enabled = false, ++i) hurtObjects[i] = transform.Find("center/" + enemyMeshName + "/kopf/hurt" + (i + 1)).gameObject.renderer;
        }
        if (blobShadow != null) {
            GameObject bShadow = (GameObject) GameObject.Instantiate(blobShadow, transform.position, Quaternion.identity);
            bShadow.transform.parent = transform;
            // The shadow's scale is sent only after this 0.1 s wait.
            yield return new WaitForSeconds(0.1f);
            bShadow.SendMessage("setScaleMult", shadowScale);
        }
        oParent = transform.parent;
        if (!convInit) friendDuration = UnityEngine.Random.Range(2.0f, 4.0f);
        else friendDuration = 0;
        // Outside arena fights the enemy settles into idleBase after a random 0.1 to 1 s delay.
        if (!@global.arenaFight && LevelIndexManager.loadedLevelName != "The_Last_Fight") {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 1.0f));
            aManager.playAnimation("idleBase");
        }
        yield return new WaitForSeconds(2.5f);
        // Dummies stop here and skip the opening notice animation and sound.
        if (dummy) yield break;
        aManager.playAnimation("notice");
        aManager.queueAnimation("idleBase");
        sManager.playSound("noticeLong");
        resetMimik();
    }
    public virtual void adaptGemValue() {}
    /// <summary>
    /// Marks this enemy as grabbing and runs the player's grab sequence as a coroutine on this
    /// component.
    /// </summary>
    public virtual void grabPlayer(Transform trans, GameObject gObj) {
        enemyState = eState.GRABBING;
        StartCoroutine_Auto(@global.playerCtrl.grabTriggered(trans, gObj));
    }
    public virtual void setPlayerTransform(Transform trans) {
        @global.playerCtrl.setPlayerTransform(trans);
    }
    /// <summary>
    /// Same as setPlayerTransform but after t seconds.
    /// </summary>
    public virtual IEnumerator setPlayerTransformDelayed(Transform trans, float t) {
        yield return new WaitForSeconds(t);
        @global.playerCtrl.setPlayerTransform(trans);
    }
    public virtual void resetObject() {
        transform.position = basePosition;
        transform.rotation = baseRotation;
    }
    /// <summary>
    /// Sets remaining hits as a share of the base: base 10 and ratio 0.35 gives Mathf.Round(3.5) =
    /// 4.
    /// </summary>
    public virtual void setHitsUntilDeath(float ratio) {
        hitsUntilDeath = (int) Mathf.Round(baseHitsUntilDeath * ratio);
        updateProgressBar();
    }
    /// <summary>
    /// Fills the bar with half the lost share: base 10 with 4 left sends (6 / 10) / 2 = 0.3, so a
    /// full kill shows 0.5.
    /// </summary>
    void updateProgressBar() {
        if (pBarScript) {
            float a = baseHitsUntilDeath - hitsUntilDeath;
            float b = baseHitsUntilDeath;
            pBarScript.updateBar(a / b / 2);
        }
    }
    /// <summary>
    /// For every pair from the two arrays that are not the same collider, activates and enables
    /// both, then turns off physics contacts between them.
    /// </summary>
    public virtual void ignoreSelfCollision() {
        for (int i = 0, loopTo = ignoreCollision.Length; i < loopTo; ++i) for (int j = 0, loopTo1 = ignoreCollisionWith.Length; j < loopTo1; ++j) {
            if (ignoreCollision[i] != ignoreCollisionWith[j]) {
                ignoreCollision[i].gameObject.active = true;
                ignoreCollisionWith[j].gameObject.active = true;
                ignoreCollision[i].enabled = true;
                ignoreCollisionWith[j].enabled = true;
                Physics.IgnoreCollision(ignoreCollision[i], ignoreCollisionWith[j]);
            }
        }
    }
    void setDestroyAfter(float t) {
        destroyAfter = t;
    }
    /// <summary>
    /// A vertical speed above 15 either way moves the object to layer 30.
    /// </summary>
    void checkDeadFall() {
        if (!(chController.velocity.y <= 15)) gameObject.layer = 30;
        if (!(chController.velocity.y >= -15)) gameObject.layer = 30;
    }
    /// <summary>
    /// Order per frame: resume paused animation, then for living enemies refresh the hit meter,
    /// target vector and decision, then move, align and check falling. During a pause with
    /// animPause set, the playing animation is stopped and reInitAnimation replays
    /// aManager.lastAnimation once the pause ends.
    /// </summary>
    public virtual void Update() {
        if (chController == null) return;
        if (!@global.gamePause) {
            if (reInitAnimation == true) {
                if (!mainChild.animation.isPlaying) aManager.playAnimation(aManager.lastAnimation);
                reInitAnimation = false;
            }
            // Dead enemies skip thinking but still move, so knockbacks and falls play out until
            // killEnemy destroys them.
            if (!enemyIsDead) {
                checkHitCount();
                checkTargetDistance();
                actionDecision();
            }
            if (!freezeEnemy) moveEnemy();
            switch (animMode) {
                case 1:
                    alignOnZ();
                    autoLookAt();
                    break;
            }
            checkDeadFall();
        } else if (@global.animPause == true)
            if (mainChild)
                if (mainChild.animation.isPlaying == true) {
                    mainChild.animation.Stop();
                    reInitAnimation = true;
                }
    }
    /// <summary>
    /// Stops any attack, enters KO with fresh timers and the brain off; updateKoTimer in moveEnemy
    /// later restores the brain. With immunAfterKo the KO meter refills, and hitNow ignores hits
    /// while KO.
    /// </summary>
    public virtual void koEnemy() {
        gameObject.SendMessage("abortAttack");
        enemyState = eState.KO;
        koTimer = 0;
        stonedTimer = 0;
        brainOn = false;
        if (immunAfterKo == true) hitCount = baseHitCount;
        aManager.playAnimation("ko");
        if (koStarsController != null) koStarsController.emitOn();
    }
    /// <summary>
    /// Lowers both counters by the same strength, so a 6-strength jump kill takes 6 from the KO
    /// meter and 6 from life.
    /// </summary>
    void subHitCount(int hitStrength) {
        if (!damageImmun) {
            hitCount -= hitStrength;
            hitsUntilDeath -= hitStrength;
            updateProgressBar();
        }
    }
    /// <summary>
    /// Runs once per enemy; the enemyIsDead guard makes later calls return at once. State, layer
    /// and killAddGemTime are set before the first yield, so the enemy counts as dead from the
    /// frame of the call while the body lingers for the delay.
    /// </summary>
    public virtual IEnumerator killEnemy() {
        if (enemyIsDead) yield break;
        // Counted when the enemy dies while targeting something other than the player.
        if (targetTransform != playerTransform && !achList.Contains("spankoFight")) {
            achList.Add("spankoFight");
            pririTo.Singleton<AchievementManager>.instance.addCount("spankoFight");
            pririTo.Singleton<AchievementManager>.instance.addCount("spankoFight2");
        }
        @global.levelG.clearFollowSlot(gameObject);
        if (enemyState == eState.GRABBED) exitGrab();
        enemyIsDead = true;
        enemyState = eState.DEAD;
        fFriction = 1.0f;
        fFrictionAir = 1.0f;
        strafeDirection = Vector3.zero;
        gameObject.layer = 25;
        killAddGemTime = Time.time;
        if (dieFast) yield return new WaitForSeconds(0.25f);
        else {
            // Enemies with orderPower 1000 skip the delay and trigger the player's cheer and
            // normal music instead.
            if (orderPower < 1000) yield return new WaitForSeconds(destroyAfter);
            if (!(orderPower < 1000)) {
                @global.playerCtrl.playSound("yeah");
                @global.mManager.playNormal();
            }
        }
        sManager.playSound("die");
        mainChild.SetActiveRecursively(false);
        @global.showPuffParticle(transform.position);
        if (sObject) gameObject.SendMessage("summonObject");
        if (audioSource) {
            // The audio source is unparented so destroying this object does not cut it off; it is
            // destroyed on its own after 0.5 s.
            audioSource.transform.parent = null;
            Destroy(audioSource, 0.5f);
        }
        // Gems are paid here only if no earlier kill payout happened since the last activateBrain.
        if (killCount == 0) addGems();
        if (destroyObjectsAfterKill.Length > 0) {
            for (int i = 0, loopTo = destroyObjectsAfterKill.Length; i < loopTo; ++i) if (destroyObjectsAfterKill[i]) Destroy(destroyObjectsAfterKill[i]);
        }
        pririTo.Singleton<AchievementManager>.instance.addCount("enemyDestroyer");
        pririTo.Singleton<AchievementManager>.instance.addCount("enemyDestroyer2");
        if (pririTo.Singleton<AchievementManager>.instance.isAchievementActive("killAllPotatos") && gameObject.name == "shooterA") pririTo.Singleton<AchievementManager>.instance.addCount("killAllPotatos");
        pririTo.Singleton<AchievementManager>.instance.setConditionValue("dontHurtEnemy", false);
        Destroy(gameObject);
    }
    /// <summary>
    /// Same teardown as killEnemy without the delay or gem payout; achievements count only if the
    /// enemy was not already dead. jumpKill pays gems itself before calling this.
    /// </summary>
    public virtual void killEnemyInstant() {
        clearBuffers();
        @global.levelG.clearFollowSlot(gameObject);
        if (enemyState == eState.GRABBED) exitGrab();
        if (!enemyIsDead) {
            pririTo.Singleton<AchievementManager>.instance.addCount("enemyDestroyer");
            pririTo.Singleton<AchievementManager>.instance.addCount("enemyDestroyer2");
            if (pririTo.Singleton<AchievementManager>.instance.isAchievementActive("killAllPotatos"))
                if (gameObject.name == "shooterA") pririTo.Singleton<AchievementManager>.instance.addCount("killAllPotatos");
        }
        enemyIsDead = true;
        enemyState = eState.DEAD;
        fFriction = 1.0f;
        fFrictionAir = 1.0f;
        strafeDirection = Vector3.zero;
        gameObject.layer = 25;
        sManager.playSound("die");
        mainChild.SetActiveRecursively(false);
        @global.showPuffParticle(transform.position);
        if (sObject) gameObject.SendMessage("summonObject");
        if (audioSource) {
            audioSource.transform.parent = null;
            Destroy(audioSource, 0.5f);
        }
        if (destroyObjectsAfterKill.Length > 0) {
            for (int i = 0, loopTo = destroyObjectsAfterKill.Length; i < loopTo; ++i) if (destroyObjectsAfterKill[i]) Destroy(destroyObjectsAfterKill[i]);
        }
        Destroy(gameObject);
    }
    /// <summary>
    /// Hides both faces; the show methods call this first so at most one face is visible.
    /// </summary>
    void resetMimik() {
        if (normalMimik) normalMimik.enabled = false;
        if (angryMimik) angryMimik.enabled = false;
    }
    void showNormalMimik() {
        resetMimik();
        if (normalMimik) normalMimik.enabled = true;
    }
    void showAngryMimik() {
        resetMimik();
        if (angryMimik) angryMimik.enabled = true;
    }
    /// <summary>
    /// Retarget request from another enemy: ignored when already on that target or when orderPower
    /// is above 0. The attack reach becomes both radii plus 0.15, for example 0.4 + 0.5 + 0.15 =
    /// 1.05.
    /// </summary>
    public virtual void changeTargetOrder(Transform tTransform) {
        if (targetTransform == tTransform || orderPower > 0) return;
        targetTransform = tTransform;
        showAngryMimik();
        @global.levelG.clearFollowSlot(gameObject);
        if (targetTransform) {
            currentEnemyScript = (enemyBase) targetTransform.gameObject.GetComponent(typeof(enemyBase));
            if (currentEnemyScript) {
                float radius = currentEnemyScript.getEnemyRadius() + getEnemyRadius() + 0.15f;
                attackManager.setAttackDistance(radius);
            }
            // A KO'd enemy gets koTimer set 0.5 s short of koDuration, so updateKoTimer ends the
            // KO within half a second.
            if (enemyState == eState.KO) koTimer = koDuration - 0.5f;
        }
    }
    /// <summary>
    /// Retargets onto the enemy owning enemyWeapon and asks that enemy to target back through
    /// changeTargetOrder. If no ancestor is tagged enemy, targetTransform becomes null and the next
    /// checkTargetDistance falls back to the player.
    /// </summary>
    void changeTarget(Transform enemyWeapon) {
        showAngryMimik();
        @global.levelG.clearFollowSlot(gameObject);
        targetTransform = findEnemyRoot(enemyWeapon);
        if (targetTransform) {
            currentEnemyScript = (enemyBase) targetTransform.gameObject.GetComponent(typeof(enemyBase));
            if (currentEnemyScript) {
                currentEnemyScript.changeTargetOrder(transform);
                float radius = currentEnemyScript.getEnemyRadius() + getEnemyRadius() + 0.15f;
                attackManager.setAttackDistance(radius);
            }
            if (enemyState == eState.KO) koTimer = koDuration - 0.5f;
        }
    }
    /// <summary>
    /// Retarget without the angry face or the request back; the transform is used as given, so
    /// currentEnemyScript stays null when it carries no enemyBase.
    /// </summary>
    void changeTargetRoot(Transform enemyRoot) {
        targetTransform = enemyRoot;
        if (targetTransform) {
            currentEnemyScript = (enemyBase) targetTransform.gameObject.GetComponent(typeof(enemyBase));
            if (currentEnemyScript) {
                float radius = currentEnemyScript.getEnemyRadius() + getEnemyRadius() + 0.15f;
                attackManager.setAttackDistance(radius);
            }
        }
    }
    /// <summary>
    /// orderPower exactly 1000 ignores anger in all three overloads.
    /// </summary>
    void addAnger(float anger) {
        if (orderPower == 1000) return;
        angerValue += anger;
    }
    /// <summary>
    /// Each call adds 0.65; at 1 or more the enemy turns on the attacker. From 0.5 one call reaches
    /// 1.15 and retargets.
    /// </summary>
    void addAnger(Transform enemyWeapon) {
        if (orderPower == 1000) return;
        angerValue += 0.65f;
        if (!(angerValue < 1)) changeTarget(enemyWeapon);
    }
    void addAnger(Transform enemyWeapon, float anger) {
        if (orderPower == 1000) return;
        angerValue += anger;
        if (!(angerValue < 1)) changeTarget(enemyWeapon);
    }
    /// <summary>
    /// Returns to the player target, the default attack distance and base anger, and hides both
    /// faces.
    /// </summary>
    void resetTargetTransform() {
        resetMimik();
        attackManager.resetAttackDistance();
        targetTransform = playerTransform;
        currentEnemyScript = null;
        angerValue = angerValueBase;
    }
    public virtual void clearBuffers() {
        finalDirectionBuffer = Vector3.zero;
        directAcceleration = Vector3.zero;
        strafeDirection = Vector3.zero;
    }
    /// <summary>
    /// 999 makes the range checks in actionDecision pass from any practical distance.
    /// </summary>
    public virtual void ignoreAgroDistance() {
        agroDistance = 999;
        addAgroDistance = 999;
    }
    public virtual void ignoreNoteDistance() {
        noteDistance = 999;
    }
    public virtual void resetBaseRotation() {
        transform.rotation = baseRotation;
    }
    /// <summary>
    /// Flattens the facing to the horizontal plane, makes it the desired facing too and snaps the
    /// rotation upright, so tilt and pending turns are dropped.
    /// </summary>
    public virtual void resetLookRotation() {
        lookDirection = new Vector3(lookDirection.x, 0, lookDirection.z).normalized;
        lookAtDirection = lookDirection;
        transform.rotation = Quaternion.LookRotation(lookAtDirection, Vector3.up);
    }
    public virtual void resetChildRotation() {
        rotChild.transform.localRotation = baseRotChildRotation;
    }
    public virtual void setEnemyTransform(Transform newTransform) {
        transform.parent = newTransform;
    }
    public virtual void releaseEnemyTransform() {
        transform.parent = null;
    }
    /// <summary>
    /// Takes a plain object so it can be reached by SendMessage with a boxed Vector3; anything else
    /// fails the unboxing cast.
    /// </summary>
    public virtual void setFinalDirectionBuffer(System.Object dir) {
        finalDirectionBuffer = (Vector3) dir;
    }
    /// <summary>
    /// Wakes the enemy after stun, wait, KO or grab: restarts the gem multiplier, clears motion and
    /// immunity and turns the brain on.
    /// </summary>
    public virtual void activateBrain() {
        killCount = 0;
        hitByPlayer = false;
        resetChildRotation();
        resetFriction();
        clearBuffers();
        brainOn = true;
        hitImmun = false;
        counterAttack = false;
    }
    /// <summary>
    /// Freezes the enemy in a damage-immune pose; removeStillAnimation undoes each flag and resumes
    /// with the given animation.
    /// </summary>
    public virtual void stillAnimation(string animName) {
        resetLookRotation();
        resetChildRotation();
        resetFriction();
        clearBuffers();
        enemyState = eState.IDLE;
        freezeEnemy = true;
        brainOn = false;
        damageImmun = true;
        aManager.playAnimation(animName);
    }
    public virtual void removeStillAnimation(string animName) {
        resetLookRotation();
        resetChildRotation();
        resetFriction();
        clearBuffers();
        enemyState = eState.IDLE;
        freezeEnemy = false;
        brainOn = true;
        damageImmun = false;
        aManager.playAnimation(animName);
    }
    /// <summary>
    /// waitEnemy sets WAIT, then the state is overwritten with GRABBED; moveEnemy's GRABBED case
    /// still runs waitingEnemy, so exitGrab fires after 3 s. Dummies get a 9999 s stun instead.
    /// </summary>
    public virtual void grabEnemy() {
        if (!dummy) waitEnemy(3.0f, "exitGrab");
        else stoneEnemy(9999);
        enemyState = eState.GRABBED;
        aManager.playAnimation("grabbed");
        sManager.playSound("grabbed");
        // A grabbed enemy gives a pending friend requester a yes.
        if (currentFriendRequesterScript)
            if ((currentFriendRequesterScript.gameObject.active)) currentFriendRequesterScript.iAmYourFriend(orderPower);
        resetTargetTransform();
    }
    /// <summary>
    /// Clearing nextFunction drops any pending call such as exitGrab, so a released enemy does not
    /// trigger it later.
    /// </summary>
    public virtual void resetParent() {
        nextFunction = string.Empty;
        transform.parent = oParent;
    }
    public virtual void exitGrab() {
        resetParent();
        @global.playerCtrl.releaseGrabbedEnemy();
        activateBrain();
    }
    /// <summary>
    /// Stops the brain for t seconds; waitingEnemy then sends funcName to this object. Buffers are
    /// kept, so ongoing knockback continues.
    /// </summary>
    public virtual void waitEnemy(float t, string funcName) {
        stonedDuration = t;
        nextFunction = funcName;
        stonedTimer = 0;
        enemyState = eState.WAIT;
        brainOn = false;
        gameObject.SendMessage("abortAttack");
    }
    /// <summary>
    /// Stuns for t seconds with motion cleared; stonedEnemy wakes the enemy afterwards.
    /// </summary>
    public virtual void stoneEnemy(float t) {
        clearBuffers();
        stonedDuration = t;
        stonedTimer = 0;
        enemyState = eState.STONED;
        brainOn = false;
        gameObject.SendMessage("abortAttack");
    }
    /// <summary>
    /// Like stoneEnemy but keeps motion and plays the hard-stun animation and sound.
    /// </summary>
    public virtual void stoneEnemyHard(float t) {
        stonedDuration = t;
        stonedTimer = 0;
        enemyState = eState.STONED;
        brainOn = false;
        gameObject.SendMessage("abortAttack");
        aManager.playAnimation("stonedHard");
        sManager.playSound("bigPain");
    }
    public virtual void setEnemyState(eState state) {
        enemyState = state;
    }
    public virtual void setHitImmun() {
        hitImmun = true;
    }
    public virtual void setEnemySpeed(float eSpeed) {
        enemySpeed = eSpeed;
    }
    public virtual void removeHitImmun() {
        hitImmun = false;
    }
    public virtual void addFriction(float fValue) {
        fFriction += fValue;
    }
    public virtual void resetFriction() {
        fFriction = fFrictionBase;
    }
    /// <summary>
    /// Gravity of 30 units per second squared is applied to the vertical buffer only while airborne
    /// and moving.
    /// </summary>
    void applyGravity() {
        finalDirectionBuffer.y -= eGravity * Time.deltaTime;
    }
    /// <summary>
    /// Exponential decay: with fFriction 5 and a 0.02 s frame the forward throttle loses 10 % per
    /// frame; knockback decays faster for heavier enemies because mass multiplies the rate.
    /// </summary>
    void applyGroundFriction() {
        finalDirectionBuffer.z -= fFriction * finalDirectionBuffer.z * Time.deltaTime;
        directAcceleration -= directAcceleration * Time.deltaTime * enemyMass * fFriction;
    }
    /// <summary>
    /// The air version halves throttle decay and uses fFrictionAir for knockback.
    /// </summary>
    void applyAirFriction() {
        finalDirectionBuffer.z -= fFrictionAir * finalDirectionBuffer.z * Time.deltaTime / 2;
        directAcceleration -= directAcceleration * Time.deltaTime * enemyMass * fFrictionAir;
    }
    /// <summary>
    /// A destroyed target falls back to the player before its position is read. playerDistance is
    /// updated for every target, for the first-contact check.
    /// </summary>
    void checkTargetDistance() {
        if (targetTransform == null) {
            aManager.playAnimation("happy");
            resetTargetTransform();
        }
        // Reads the position only after the null fallback, since resetTargetTransform has then set
        // the player.
        targetDirection = targetTransform.position - transform.position;
        // With no tilt allowed, target distance and direction are horizontal only.
        if (maxTilt == 0) targetDirection.y = 0;
        targetDistance = targetDirection.magnitude;
        playerDirection = playerTransform.position - transform.position;
        playerDistance = playerDirection.magnitude;
    }
    /// <summary>
    /// The timer only runs while the meter is below base; once it passes resetHitCountAfter the
    /// meter refills. hitNow zeroes the timer on each hit.
    /// </summary>
    void checkHitCount() {
        if (hitCount != baseHitCount) {
            if (!(hitCountTimer <= resetHitCountAfter)) hitCount = baseHitCount;
            hitCountTimer += Time.deltaTime;
        }
    }
    public virtual int getPlayersHealth() {
        return @global.levelG.health;
    }
    /// <summary>
    /// Cosine between facing and target direction: 1 straight ahead, 0 to the side, -1 behind.
    /// </summary>
    public virtual float getTargetSight() {
        return Vector3.Dot(lookDirection, targetDirection.normalized);
    }
    public virtual float getEnemyRadius() {
        return baseControllerRadius;
    }
    public virtual float getEnemySpeed() {
        return enemySpeed;
    }
    public virtual float getEnemyMass() {
        return enemyMass;
    }
    /// <summary>
    /// Speed times mass, 0 without a controller; collateral hits and crate triggers use it as
    /// impact strength.
    /// </summary>
    public virtual float getEnemyInertia() {
        return !(bool)chController ? 0 : chController.velocity.magnitude * enemyMass;
    }
    public virtual float getEnemyVelocity() {
        return !(bool)chController ? 0 : chController.velocity.magnitude;
    }
    public virtual eState getEnemyStatus() {
        return enemyState;
    }
    public virtual float getOrderPower() {
        return orderPower;
    }
    /// <summary>
    /// Only enemies with orderPower 0 that are alive can be grabbed; if the player's grabStatus is
    /// below enemyLevel the enemy blocks, is pushed back and refuses.
    /// </summary>
    public virtual bool isGrabAble() {
        if (orderPower == 0 && enemyState != eState.DEAD) {
            if (@global.levelG.grabStatus < enemyLevel) {
                doBlock();
                return false;
            }
            return true;
        }
        return false;
    }
    public virtual Vector3 getTargetDirection() {
        return targetDirection;
    }
    public virtual float getTargetDistance() {
        return targetDistance;
    }
    public virtual float getSight() {
        return sightView;
    }
    public virtual bool getGetUp() {
        return getUp;
    }
    public virtual bool isEnemyDead() {
        return enemyIsDead;
    }
    /// <summary>
    /// Remaining life share: 1 unhurt, 0 or below when dead.
    /// </summary>
    public virtual float getHitStatus() {
        float a = hitsUntilDeath;
        float b = baseHitsUntilDeath;
        return a / b;
    }
    /// <summary>
    /// Picks the prefab tier from count: above 5 uses hitGems[2] with count mod 5, above 3 uses
    /// hitGems[1] with count mod 3, else hitGems[0]. Seven gives two of tier 2, five gives two of
    /// tier 1, four gives one of tier 1, ten gives none. The cap of 3 applies to the remainder.
    /// </summary>
    void throwGems(int count) {
        if (hitGems != null && hitGems.Length != 0) {
            int ind = 0;
            if (count > 5) {
                ind = 2;
                count %= 5;
            } else if (count > 3) {
                ind = 1;
                count %= 3;
            }
            if (count > 3) count = 3;
            for (int i = 0; i < count; ++i) GameObject.Instantiate(hitGems[ind], transform.position, Quaternion.identity);
        }
    }
    /// <summary>
    /// Kill payout throttled to one per 0.25 s. The player's luck status caps the chain: status 0
    /// pays at most 3 times, 1 five, 2 seven, 3 nine, other values no cap. Value grows with the
    /// chain: base 4 pays 4, then 8, then 12. The second payout also sends a humor sound pulse.
    /// </summary>
    void addGems() {
        if (!(Time.time <= addGemsTime + 0.25f)) {
            if (baseGemValue == 0) return;
            if (@global.levelG.luckStatus == 0 && killCount >= 3) return;
            if (@global.levelG.luckStatus == 1 && killCount >= 5) return;
            if (@global.levelG.luckStatus == 2 && killCount >= 7) return;
            if (@global.levelG.luckStatus == 3 && killCount >= 9) return;
            killCount++;
            gemValue = (int) Mathf.Round(baseGemValue * killCount);
            if (killCount == 2) StartCoroutine_Auto(triggerSound(5.0f, "humor"));
            @global.levelG.addGemByEnemyValue(gemValue, killCount, transform.position);
            @global.sController.playSound("gem");
            gemsAdded = true;
            throwGems(killCount);
            addGemsTime = Time.time;
        }
    }
    /// <summary>
    /// Pays punchGemValue for blows on an already-dead enemy; the killing blow itself fails the
    /// 0.25 s check, because killEnemy has just set killAddGemTime. Spawns one to four tier-0 gems:
    /// one always, one more at 50 %, two more at 50 %.
    /// </summary>
    void addPunchGemValue() {
        if (!(Time.time <= addGemsTime + 0.2f)) {
            if (punchGemValue == 0) return;
            if (!(Time.time >= killAddGemTime + 0.25f)) return;
            gemValue = punchGemValue;
            @global.levelG.addGemByEnemyValue(gemValue, 1, transform.position);
            @global.sController.playSound("gem");
            gemsAdded = true;
            throwGems(1);
            if (!(UnityEngine.Random.value <= 0.5f)) throwGems(1);
            if (!(UnityEngine.Random.value <= 0.5f)) throwGems(2);
            addGemsTime = Time.time;
        }
    }
    /// <summary>
    /// Same flow as addPunchGemValue with baseGemValue as the amount.
    /// </summary>
    void addBaseGemValue() {
        if (!(Time.time <= addGemsTime + 0.2f)) {
            if (baseGemValue == 0) return;
            if (!(Time.time >= killAddGemTime + 0.25f)) return;
            gemValue = baseGemValue;
            @global.levelG.addGemByEnemyValue(gemValue, 1, transform.position);
            @global.sController.playSound("gem");
            gemsAdded = true;
            throwGems(1);
            if (!(UnityEngine.Random.value <= 0.5f)) throwGems(1);
            if (!(UnityEngine.Random.value <= 0.5f)) throwGems(2);
            addGemsTime = Time.time;
        }
    }
    /// <summary>
    /// Positive reply to this enemy's friendship request: it drops its enemy target and stands
    /// happy for 1 s.
    /// </summary>
    public virtual void iAmYourFriend(float oPower) {
        resetTargetTransform();
        aManager.playAnimation("happy");
        sManager.playSound("happy");
        stoneEnemy(1.0f);
    }
    /// <summary>
    /// Negative reply: the requester turns angry and is stunned 1.5 s, then resumes its current
    /// target.
    /// </summary>
    public virtual void iAmNotYourFriend() {
        showAngryMimik();
        stoneEnemy(1.5f);
    }
    /// <summary>
    /// Handles a friendship request from eScript. A blind enemy refuses; one that is grabbed or
    /// grabbing accepts; one still on the player turns on the requester; one with ignoreConv set
    /// clears it, resets friendChance to 0.5 and sends no reply; otherwise it waits 1.25 s and
    /// answers through friendAnswere.
    /// </summary>
    public virtual void beMyFriend(enemyBase eScript) {
        if (doBlind) {
            if (eScript)
                if ((eScript.gameObject.active)) eScript.iAmNotYourFriend();
        } else if (enemyState == eState.GRABBED || enemyState == eState.GRABBING) {
            if (eScript)
                if ((eScript.gameObject.active)) eScript.iAmYourFriend(orderPower);
        } else if (targetTransform == playerTransform) changeTarget(eScript.transform);
        else if (ignoreConv == true) {
            ignoreConv = false;
            friendChance = 0.5f;
        } else {
            currentFriendRequesterScript = eScript;
            if (!convInit) friendDuration = UnityEngine.Random.Range(2.0f, 4.0f);
            else friendDuration = 0;
            waitEnemy(1.25f, "friendAnswere");
            aManager.playAnimation("idleBase");
        }
    }
    public virtual void beMyFriendOrder(enemyBase eScript) {}
    /// <summary>
    /// Called by waitingEnemy via nextFunction. A pending ignoreConv forces a yes; otherwise yes
    /// with probability friendChance. A yes also drops this enemy's own target; a no stuns it 1.5 s
    /// angry and tells the requester.
    /// </summary>
    public virtual void friendAnswere() {
        if (ignoreConv == true) {
            ignoreConv = false;
            friendChance = 0.5f;
            if (currentFriendRequesterScript)
                if ((currentFriendRequesterScript.gameObject.active)) currentFriendRequesterScript.iAmYourFriend(orderPower);
        } else if (!(UnityEngine.Random.value >= friendChance)) {
            stoneEnemy(1.0f);
            aManager.playAnimation("happy");
            sManager.playSound("happy");
            if (currentFriendRequesterScript)
                if ((currentFriendRequesterScript.gameObject.active)) currentFriendRequesterScript.iAmYourFriend(orderPower);
            resetTargetTransform();
        } else {
            stoneEnemy(1.5f);
            aManager.playAnimation("no");
            sManager.playSound("no");
            showAngryMimik();
            if (currentFriendRequesterScript)
                if ((currentFriendRequesterScript.gameObject.active)) currentFriendRequesterScript.iAmNotYourFriend();
        }
    }
    /// <summary>
    /// The requester stuns itself for 2.5 s and shows the angry animation 75 % of the time, the
    /// friend one 25 %, then asks the target's script; a missing target just gets a 0.5 s stun.
    /// </summary>
    void requestFriendship() {
        stoneEnemy(2.5f);
        resetMimik();
        if (!convInit) friendDuration = UnityEngine.Random.Range(2.0f, 4.0f);
        else friendDuration = 0;
        if (!(UnityEngine.Random.value <= 0.25f)) {
            aManager.playAnimation("angry");
            sManager.playSound("angry");
        } else {
            aManager.playAnimation("friend");
            sManager.playSound("friend");
        }
        if (targetTransform) {
            if ((targetTransform.gameObject.active) &&
                currentEnemyScript)
                    currentEnemyScript.beMyFriend(this);
        } else stoneEnemy(0.5f);
    }
    /// <summary>
    /// Decision order: panic first, then friendship toward an enemy target, then attack, then blind
    /// walking, then follow, look-at or idle by distance. The friendship and attack branches return
    /// early and skip the movement states for that frame.
    /// </summary>
    void actionDecision() {
        // Near the player before first contact, ignoreConv is raised so the next friendship
        // exchange is answered with a yes.
        if (!firstPlayerContact && !doBlind && !(playerDistance > noteDistance + 2)) ignoreConv = true;
        if (brainOn == true) {
            randomTimer += Time.deltaTime;
            bool colCheck = false;
            RaycastHit colHit = default(RaycastHit);
            // Follow needs ground ahead: a 2-unit ray down and half forward on layers 8 and 10.
            if (Physics.Raycast(transform.position, -Vector3.up + transform.forward / 2, out colHit, 2, combMaskA)) colCheck = true;
            if (!doBlind && doPanik == true) {
                if (enemyState != eState.PANIK) {
                    aManager.playAnimation("panik");
                    sManager.playSound("panik");
                    panikSoundTime = Time.time;
                    getUp = false;
                }
                enemyState = eState.PANIK;
            } else {
                if (targetTransform != playerTransform && !doBlind) {
                    // friendTimer counts up to friendDuration; after that, outside stun and wait,
                    // a request is tried when within attack reach plus 0.7, facing within about 11
                    // degrees (sight 0.98) and a random roll below friendChance + 0.2.
                    if (!(friendTimer < friendDuration) && enemyState != eState.STONED && enemyState != eState.WAIT) {
                        if (!(targetDistance >= attackManager.getAttackDistance() + 0.7f) && !(getTargetSight() < 0.98f) && !(UnityEngine.Random.value >= friendChance + 0.2f)) {
                            clearBuffers();
                            if (orderPower == 0) {
                                friendTimer = 0;
                                requestFriendship();
                            }
                            // The return happens whether or not a request was made, so the attack
                            // check is skipped for that frame.
                            return;
                        }
                    } else friendTimer += Time.deltaTime;
                }
                // Attacks only targets on layers 15 or 20; attackManager.attack() decides and
                // starts the attack, and the brain stays off until something calls activateBrain.
                if (!dummy)
                    if (targetTransform.gameObject.layer == 15 || targetTransform.gameObject.layer == 20)
                        if (enemyState != eState.GRABBING && attackManager.attack() == true) {
                            // An ordered enemy (orderPower above 0) returns to the player after
                            // attacking another target.
                            if (!doBlind && !(orderPower <= 0) && targetTransform != playerTransform)
                                resetTargetTransform();
                            if (!omitAttackSound) sManager.playSound("attack");
                            // omitAttackSound silences only one attack.
                            omitAttackSound = false;
                            brainOn = false;
                            clearBuffers();
                            resetLookRotation();
                            if (enemyState != eState.ATTACK)
                                getUp = false;
                            enemyState = eState.ATTACK;
                            return;
                        }
                if (doBlind == true) {
                    if (enemyState != eState.BLIND) {
                        aManager.playAnimation("blindWalk");
                        sManager.playSound("panik");
                        panikSoundTime = Time.time;
                        getUp = false;
                        enemyState = eState.BLIND;
                    }
                } else if (!(targetDistance > agroDistance) && colCheck == true) {
                    if (enemyState != eState.FOLLOW) {
                        aManager.playAnimation("walk");
                        getUp = false;
                        enemyState = eState.FOLLOW;
                        resetLookRotation();
                    }
                    // Widens the range so the follower keeps chasing beyond the distance that
                    // started it.
                    agroDistance = addAgroDistance;
                } else if (!(targetDistance > noteDistance)) {
                    if (enemyState != eState.LOOKAT) {
                        aManager.playAnimation("idleBase");
                        clearBuffers();
                        getUp = false;
                        @global.levelG.clearFollowSlot(gameObject);
                        enemyState = eState.LOOKAT;
                        resetLookRotation();
                    }
                    if (!(randomTimer < randomDelay)) {
                        float rand = UnityEngine.Random.value;
                        // Every randomDelay seconds: rolls up to 0.25 taunt, above 0.25 up to 0.55
                        // play happy, the rest do nothing.
                        if (!(rand < 0) && !(rand > 0.25f)) {
                            aManager.playAnimation("taunt");
                            aManager.queueAnimation("idleBase");
                        } else if (!(rand <= 0.25f) && !(rand > 0.55f)) {
                            aManager.playAnimation("happy");
                            sManager.playSound("noticeLong");
                            aManager.queueAnimation("idleBase");
                        }
                        randomTimer = 0;
                    }
                } else if (!(targetDistance <= noteDistance)) {
                    if (enemyState != eState.IDLE) {
                        aManager.playAnimation("idleBase");
                        getUp = false;
                        clearBuffers();
                        @global.levelG.clearFollowSlot(gameObject);
                        enemyState = eState.IDLE;
                        resetLookRotation();
                    }
                    if (!(randomTimer < randomDelay)) {
                        // Half the idle rolls play idleAdd.
                        if (!(UnityEngine.Random.value <= 0.5f)) {
                            aManager.playAnimation("idleAdd");
                            aManager.queueAnimation("idleBase");
                        }
                        randomTimer = 0;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Started every frame in LOOKAT and WAIT; most runs end at once. It turns toward the target,
    /// and the first time it sees the player it plays the notice reaction.
    /// </summary>
    IEnumerator lookAtTarget() {
        if (dummy) yield break;
        lookAtDirection = targetDirection;
        lookAtDirection.y = Mathf.Clamp(lookAtDirection.y, -maxTilt, maxTilt);
        lookAtDirection = lookAtDirection.normalized;
        strafeDirection = Vector3.zero;
        finalDirectionBuffer.z = 0;
        autoLookAt();
        // firstPlayerContact is set only after the optional 0.55 s wait, so coroutines started
        // during that wait also take this branch.
        if (targetTransform == playerTransform && !firstPlayerContact) {
            // 90 % long notice with a 4.5 radius sound pulse, 10 % short notice sound.
            if (!(UnityEngine.Random.value <= 0.1f)) {
                aManager.playAnimation("notice");
                aManager.queueAnimation("idleBase");
                sManager.playSound("noticeLong");
                StartCoroutine_Auto(triggerSound(4.5f, "sound"));
            } else sManager.playSound("notice");
            // Level-0 enemies on even level indexes, other than loaded level 2, panic with chance
            // 0.1 × 0.35 = 3.5 %.
            if (enemyLevel == 0 && LevelIndexManager.loadedLevel % 2 == 0 && Application.loadedLevel != 2 && !(UnityEngine.Random.value <= 0.9f)) if (!(UnityEngine.Random.value <= 0.65f)) {
                yield return new WaitForSeconds(0.55f);
                doPanik = true;
            }
            resetMimik();
            firstPlayerContact = true;
        }
    }
    /// <summary>
    /// Runs directly away from the target, re-aimed every raySampleDelay, at throttle 1.35 with
    /// jumps; the panic sound retries every frame with 80 % odds once 2 s have passed. After
    /// panikTimer passes 5 s the enemy returns to LOOKAT.
    /// </summary>
    void panikEnemy() {
        if (!(raySampleTimer < raySampleDelay)) {
            lookAtDirection = -targetDirection;
            lookAtDirection.y = 0;
            lookAtDirection = lookAtDirection.normalized;
            raySampleTimer = 0;
        }
        autoLookAt();
        finalDirectionBuffer.z = 1.35f;
        if (jumpStrength != 0) enemyJump();
        panikTimer += Time.deltaTime;
        raySampleTimer += Time.deltaTime;
        if (!(Time.time <= panikSoundTime + 2)) if (!(UnityEngine.Random.value <= 0.2f)) {
            panikSoundTime = Time.time;
            sManager.playSound("panik");
        }
        if (!(panikTimer <= 5)) {
            clearBuffers();
            enemyState = eState.LOOKAT;
            brainOn = true;
            doPanik = false;
        }
    }
    /// <summary>
    /// Every raySampleDelay, targets the nearest collider within 4.5 on layers 12, 15 and 20 other
    /// than its own transform, then walks toward it; moveEnemy halves speed while blind.
    /// </summary>
    void blindEnemy() {
        if (!(raySampleTimer < raySampleDelay)) {
            Collider[] cols = Physics.OverlapSphere(transform.position, 4.5f, combMaskC);
            if (cols.Length != 0) {
                float dist = 1000;
                Collider mainCol = null;
                for (int i = 0, loopTo = cols.Length; i < loopTo; ++i) if (cols[i].transform != transform) {
                    float temp = (cols[i].transform.position - transform.position).sqrMagnitude;
                    // dist starts at 1000 squared units, so only colliders within the 4.5 sphere
                    // can win.
                    if (!(temp >= dist)) {
                        dist = temp;
                        mainCol = cols[i];
                    }
                }
                if (mainCol) {
                    changeTargetRoot(mainCol.transform);
                    checkTargetDistance();
                }
            }
            lookAtDirection = targetDirection;
            lookAtDirection.y = 0;
            lookAtDirection = lookAtDirection.normalized;
            raySampleTimer = 0;
        }
        autoLookAt();
        finalDirectionBuffer.z = 1.0f;
        raySampleTimer += Time.deltaTime;
        if (!(Time.time <= panikSoundTime + 2)) if (!(UnityEngine.Random.value <= 0.2f)) {
            panikSoundTime = Time.time;
            sManager.playSound("panik");
        }
    }
    /// <summary>
    /// Jumps only when nearly stopped and farther than 0.85 from the target. Every frame that fails
    /// this resets jumpTime, so the enemy must stay stalled for more than 0.1 s before jumping, 1.6
    /// s for orderPower 1000 and above.
    /// </summary>
    void enemyJump() {
        if (!(chController.velocity.sqrMagnitude >= jumpSqrMagThershold) && !(targetDistance <= 0.85f)) {
            if (!(Time.time <= jumpTime + 0.1f)) {
                finalDirectionBuffer.y = jumpStrength;
                if (!(orderPower < 1000)) jumpTime = Time.time + 1.5f;
                else jumpTime = Time.time;
                sManager.playSound("jump");
            }
        } else if (!(orderPower < 1000)) jumpTime = Time.time + 1.5f;
        else jumpTime = Time.time;
    }
    /// <summary>
    /// Steering work (aim, obstacle rays, idle sound, jump) runs every raySampleDelay; turning and
    /// full forward throttle run every frame.
    /// </summary>
    void followTarget() {
        if (!(raySampleTimer < raySampleDelay)) {
            if (!firstPlayerContact && targetTransform == playerTransform) firstPlayerContact = true;
            lookAtDirection = targetDirection;
            lookAtDirection.y = Mathf.Clamp(lookAtDirection.y, -maxTilt, maxTilt);
            lookAtDirection = lookAtDirection.normalized;
            avoidObstacles();
            raySampleTimer = 0;
            if (!(Time.time <= idleSoundTime + idleSoundDelay))
                if (!(UnityEngine.Random.value <= 0.5f)) {
                    sManager.playSound("idle");
                    idleSoundTime = Time.time;
                }
            if (jumpStrength != 0) enemyJump();
        }
        autoLookAt();
        finalDirectionBuffer.z = 1.0f;
        raySampleTimer += Time.deltaTime;
    }
    /// <summary>
    /// After stonedDuration, returns to LOOKAT with the brain on.
    /// </summary>
    void stonedEnemy() {
        if (!(stonedTimer <= stonedDuration)) {
            enemyState = eState.LOOKAT;
            activateBrain();
            stonedTimer = 0;
        }
        stonedTimer += Time.deltaTime;
    }
    /// <summary>
    /// Like stonedEnemy, but afterwards sends nextFunction; activateBrain runs first, so the called
    /// method can set its own state.
    /// </summary>
    void waitingEnemy() {
        if (!(stonedTimer <= stonedDuration)) {
            enemyState = eState.LOOKAT;
            activateBrain();
            stonedTimer = 0;
            if (nextFunction != string.Empty) {
                gameObject.SendMessage(nextFunction);
                nextFunction = string.Empty;
            }
        }
        stonedTimer += Time.deltaTime;
    }
    /// <summary>
    /// Slide speed starts from the entry velocity and grows by one unit per second, while the
    /// visual child spins; after 1.5 s the enemy recovers.
    /// </summary>
    void slidingEnemy() {
        finalDirectionBuffer.z = initSlideVelocity + slideTimer;
        rotChild.transform.Rotate(0, -slideRotSpeed * Time.deltaTime, 0, Space.World);
        autoLookAt();
        slideTimer += Time.deltaTime;
        if (!(slideTimer <= 1.5f)) {
            enemyState = eState.LOOKAT;
            brainOn = true;
            clearBuffers();
            resetChildRotation();
            resetLookRotation();
            slideTimer = 0;
        }
    }
    /// <summary>
    /// Rolls around the horizontal axis perpendicular to velocity at 400 degrees per second per
    /// unit of speed, so a speed of 2 gives 800 degrees per second.
    /// </summary>
    void rollingKo() {
        var tempDir = new Vector3(chController.velocity.z, 0, -chController.velocity.x);
        transform.Rotate(tempDir.normalized, 400 * chController.velocity.magnitude * Time.deltaTime, Space.World);
    }
    void airRotating() {
        var tempDir = new Vector3(chController.velocity.z, 0, -chController.velocity.x);
        transform.Rotate(tempDir.normalized, 200 * chController.velocity.magnitude * Time.deltaTime, Space.World);
    }
    void standingKo() {}
    void rotatingKo() {
        transform.Rotate(0, UnityEngine.Random.Range(250f, 350f) * Time.deltaTime, 0);
    }
    /// <summary>
    /// Ends the KO after koDuration seconds with the brain back on and getUp raised. While the body
    /// rests slowly with no ground within 2 below, the controller radius drops to 0.025 until the
    /// KO ends.
    /// </summary>
    void updateKoTimer() {
        if (!(koTimer <= koDuration)) {
            activateBrain();
            getUp = true;
            koTimer = 0;
            if (koStarsController != null) koStarsController.emitOff();
            chController.radius = baseControllerRadius;
        } else {
            if (!(chController.velocity.magnitude >= 0.25f)) {
                RaycastHit hit = default(RaycastHit);
                if (!Physics.Raycast(transform.position, -Vector3.up, out hit, 2, combMaskA)) chController.radius = 0.025f;
            }
            koTimer += Time.deltaTime;
        }
    }
    /// <summary>
    /// Pulls local z toward 0 at 25 per second: 0.1 becomes 0.1 - 0.1 × 0.02 × 25 = 0.05 in a 0.02
    /// s frame; within 0.02 it stops.
    /// </summary>
    void alignOnZ() {
        if (!(Mathf.Abs(transform.localPosition.z) <= 0.02f)) {
            float temp = transform.localPosition.z - transform.localPosition.z * Time.deltaTime * 25;
            Vector3 tempAlign = transform.localPosition;
            tempAlign.z = temp;
            transform.localPosition = tempAlign;
        }
    }
    /// <summary>
    /// Runs the state handler, applies friction, gravity and KO rotation, builds the velocity from
    /// facing times throttle plus knockback and strafe, and moves the controller.
    /// </summary>
    void moveEnemy() {
        RaycastHit colHit = default(RaycastHit);
        bool earlyHit = false;
        switch (enemyState) {
            case eState.DEAD:
                callMove = true;
                break;
            case eState.KO:
                callMove = true;
                break;
            case eState.IDLE: {
                // After 3 s of game time, an idle or looking enemy standing on layers 8, 10 or 12
                // within radius + 0.25 below stops calling Move.
                if (!(Time.time <= 3)) earlyHit = Physics.Raycast(transform.position, -Vector3.up, out colHit, chController.radius + 0.25f, combMaskB);
                if (chController.isGrounded && earlyHit != false) callMove = false;
                else callMove = true;
                break;
            }
            case eState.LOOKAT: {
                // Restarted each frame while looking; see lookAtTarget.
                StartCoroutine_Auto(lookAtTarget());
                if (!(Time.time <= 3)) earlyHit = Physics.Raycast(transform.position, -Vector3.up, out colHit, chController.radius + 0.25f, combMaskB);
                if (chController.isGrounded && earlyHit != false) callMove = false;
                else callMove = true;
                break;
            }
            case eState.FOLLOW:
                followTarget();
                callMove = true;
                break;
            case eState.STONED:
                stonedEnemy();
                callMove = true;
                break;
            case eState.WAIT:
                StartCoroutine_Auto(lookAtTarget());
                waitingEnemy();
                callMove = true;
                break;
            case eState.GRABBED:
                waitingEnemy();
                callMove = true;
                break;
            case eState.SLIDE:
                slidingEnemy();
                callMove = true;
                break;
            case eState.PANIK:
                panikEnemy();
                callMove = true;
                break;
            case eState.BLIND:
                blindEnemy();
                callMove = true;
                break;
        }
        float angleDot = 0;
        Vector3 tempDir;
        if (chController.isGrounded) {
            applyGroundFriction();
            if (enemyState == eState.KO || enemyState == eState.DEAD) {
                if (koType == 0) rollingKo();
                if (koType == 1) standingKo();
                if (koType == 2) rotatingKo();
            }
            if (enemyState == eState.KO) updateKoTimer();
            if (rotWalk == true) {
                tempDir = new Vector3(chController.velocity.z, 0, -chController.velocity.x);
                rotChild.transform.Rotate(tempDir.normalized, 400 * chController.velocity.magnitude * Time.deltaTime, Space.World);
            }
        } else {
            if (koType != 1) airRotating();
            applyAirFriction();
            if (callMove == true) applyGravity();
        }
        finalDirection.x = lookDirection.x;
        finalDirection.z = lookDirection.z;
        // The throttle is reduced by the strafe strength and, outside attacks, by the squared
        // facing cosine: 60 degrees off target gives 0.5² = 0.25.
        finalDirectionBuffer.z -= strafeDirection.magnitude;
        if (enemyState != eState.ATTACK) {
            angleDot = Mathf.Pow(Mathf.Abs(Vector3.Dot(transform.forward, targetDirection.normalized)), 2.0f);
            finalDirectionBuffer.z *= angleDot;
        }
        float dirMag = enemySpeed;
        if (doBlind) dirMag = enemySpeed / 2;
        // 0.0001 keeps a tiny forward component so the direction is never fully zero.
        float speedZ = finalDirectionBuffer.z * dirMag + 0.0001f;
        finalDirection.x *= speedZ;
        finalDirection.z *= speedZ;
        finalDirection.y = finalDirectionBuffer.y;
        // Wall bounce for KO'd enemies below orderPower 50: on a side hit that cut the sampled
        // speed by more than 1 in squared length, the enemy is thrown back with 1.65 times its
        // earlier velocity, capped at 12; 6 units per second gives 9.9.
        if (jumpStrength != 0)
            if (!(orderPower >= 50))
                if (enemyState == eState.KO)
                    if ((chController.collisionFlags & CollisionFlags.Sides) != 0) {
                        if (!(lastVelocity.sqrMagnitude <= chController.velocity.sqrMagnitude)) {
                            tempDir = lastVelocity - chController.velocity;
                            if (!(tempDir.sqrMagnitude <= 1)) {
                                tempDir = -lastVelocity * 1.65f;
                                tempDir = Vector3.ClampMagnitude(tempDir, 12);
                                directAcceleration += tempDir;
                                sManager.playSoundIfAllowed("plop");
                            }
                        }
                    }

        finalDirection += directAcceleration;
        finalDirection += strafeDirection;
        // Without Move the position alternates a tiny z step forward and back each frame, so the
        // enemy stays in place while its transform still changes.
        if (callMove == true) chController.Move(finalDirection * Time.deltaTime);
        else if (moveAlt == true) {
            moveAlt = false;
            float tempCol = transform.position.z + 0.001f * Time.deltaTime;
            Vector3 tempColVec = transform.position;
            tempColVec.z = tempCol;
            transform.position = tempColVec;
        } else {
            moveAlt = true;
            float tempCol = transform.position.z - 0.001f * Time.deltaTime;
            Vector3 tempColVec = transform.position;
            tempColVec.z = tempCol;
            transform.position = tempColVec;
        }
        // lastVelocity refreshes every second frame after the first two.
        if (velUpdateDelay > 1) {
            lastVelocity = chController.velocity;
            velUpdateDelay = 0;
        }
        velUpdateDelay++;
    }
    /// <summary>
    /// Orders of 50 and above ignore jump kills and exploders blow up. Jump-killable enemies block
    /// with chance jumpBlockValue, else take 6 and die or get a 1.25 s hard stun. Others hurt the
    /// player at orderPower 3 or 25, or are stunned 3 s.
    /// </summary>
    public virtual IEnumerator jumpKill() {
        if (!(orderPower < 50)) yield break;
        if (exploder == true) {
            internalExplode();
            yield break;
        }
        if (jumpKillAble == true)
            if (!(UnityEngine.Random.value <= jumpBlockValue)) {
                subHitCount(6);
                if (hitsUntilDeath <= 0) {
                    addGems();
                    killEnemyInstant();
                } else {
                    sManager.playSound("pain");
                    stoneEnemyHard(1.25f);
                }
            } else {
                stoneEnemy(0.65f);
                sManager.playSound("attack");
                aManager.playAnimation("block");
            }
        else if (orderPower == 3 || orderPower == 25) @global.playerCtrl.helmetHurt();
        else {
            clearBuffers();
            stoneEnemy(3);
            aManager.playAnimation("stoned");
            sManager.playSound("helmetJump");
            yield return new WaitForSeconds(0.5f);
            sManager.playSound("getUp");
        }
    }
    /// <summary>
    /// Reveals a random hurt mark. With the integer ratio of base to remaining life, 10 and 4 give
    /// 2, so a mark shows on 75 % of rolls; negative remaining life always shows one.
    /// </summary>
    void addHurtObject() {
        if (hitsUntilDeath == 0) return;
        if (hurtObjects.Length == 0) return;
        float parts = Mathf.Round(baseHitsUntilDeath / hitsUntilDeath);
        if (parts < 0.5f || !(UnityEngine.Random.value <= 0.25f)) {
            int ind = UnityEngine.Random.Range(0, hurtObjectCount);
            hurtObjects[ind].enabled = true;
        }
    }
    /// <summary>
    /// A thrown enemy takes its full KO meter as damage and a push of 25 along the punch direction.
    /// The ghA child lasts 0.5 s; being this enemy's child it is skipped by its own triggers and
    /// hits other enemies through attackEnemy's ghA case.
    /// </summary>
    public virtual void addThrowForce() {
        Vector3 throwDir = @global.currentPunchDir;
        throwDir *= 25f;
        hitNow(throwDir, baseHitCount, false);
        hitByPlayer = true;
        if (grabHitAttackType) {
            GameObject ghOb = (GameObject) GameObject.Instantiate(grabHitAttackType);
            ghOb.name = "ghA";
            ghOb.transform.parent = transform;
            ghOb.transform.localPosition = Vector3.zero;
            ghOb.transform.localRotation = Quaternion.identity;
            Destroy(ghOb, 0.5f);
        }
    }
    public virtual void hit(Vector3 pushDir) {
        hitNow(pushDir, 1, false);
    }
    public virtual void hit(Vector3 pushDir, int hitStrength, bool koHit) {
        hitNow(pushDir, hitStrength, koHit);
    }
    /// <summary>
    /// Pays gems unless orderPower is 1000, deals 20, and makes the enemy aggro from any range.
    /// Enemies with orderPower 6 or less and 5 or fewer hits left fall dead with 70 % odds.
    /// </summary>
    public virtual IEnumerator crateHit(Vector3 pushDir) {
        pririTo.Singleton<AchievementManager>.instance.addCount("crateAgainstEnemy");
        if (orderPower != 1000) {
            throwGems(6);
            addGems();
        }
        hitNow(pushDir, 20, false);
        ignoreNoteDistance();
        ignoreAgroDistance();
        if (!(orderPower > 6) && hitsUntilDeath <= 5)
            if (!(UnityEngine.Random.value <= 0.3f)) {
                freezeEnemy = true;
                clearBuffers();
                resetLookRotation();
                aManager.playAnimation("deadFall");
                aManager.lockAnimation = true;
                pushDir = Vector3.zero;
                setDestroyAfter(3.25f);
                yield return new WaitForSeconds(0.1f);
                sManager.playSound("bigImpact");
                sManager.soundLocked = true;
                StartCoroutine_Auto(killEnemy());
            }
    }
    public virtual IEnumerator deadFallKill() {
        if (!(orderPower > 6)) {
            freezeEnemy = true;
            clearBuffers();
            resetLookRotation();
            aManager.playAnimation("deadFall");
            aManager.lockAnimation = true;
            setDestroyAfter(3.25f);
            yield return new WaitForSeconds(0.1f);
            sManager.playSound("bigImpact");
            sManager.soundLocked = true;
            StartCoroutine_Auto(killEnemy());
        }
    }
    /// <summary>
    /// Sets off a crate only when the enemy is not in control (brain off, attacking or dead) and
    /// moving with inertia above 0.5.
    /// </summary>
    public virtual void hitAgainstCrate(GameObject obj) {
        if (!(chController != null)) return;
        if (!brainOn || getEnemyStatus() == eState.ATTACK || isEnemyDead() == true)
            if (!(getEnemyInertia() <= 0.5f || obj == null)) obj.SendMessage("triggerObject");
    }
    public virtual void hitAgainstTntBarrel(GameObject obj) {
        if (!brainOn || isEnemyDead() == true || enemyState == eState.PANIK)
            if (!(getEnemyVelocity() <= 0.35f || obj == null)) obj.SendMessage("triggerObject");
    }
    /// <summary>
    /// Central damage path. Hurt marks and the exploder check run even when hitImmun is set;
    /// damage, sounds, KO and knockback do not. Reaching zero life starts killEnemy and also forces
    /// the KO branch, since hitCount is set to 0.
    /// </summary>
    void hitNow(Vector3 pushDir, int hitStrength, bool koHit) {
        if (damageImmun) return;
        if (exploder == true) internalExplode();
        else {
            if (hurtObjectCount != 0) {
                addHurtObject();
                // Strength above 3 adds a second hurt mark, above 5 two more, for up to four.
                if (hitStrength > 3) addHurtObject();
                if (hitStrength > 5) {
                    addHurtObject();
                    addHurtObject();
                }
            }
            // Enemies with orderPower 1000 take double damage from single hits 65 % of the time.
            if (orderPower == 1000 && hitStrength == 1 && !(UnityEngine.Random.value <= 0.35f)) hitStrength *= 2;
            if (!hitImmun) {
                koType = koTypeBase;
                hitCountTimer = 0;
                if (hitStrength >= 10) sManager.playSound("bigPain");
                else sManager.playSound("pain");
                // With immunAfterKo, hits during KO end here without damage, knockback or sound
                // pulse.
                if (immunAfterKo == true)
                    if (enemyState != eState.KO) subHitCount(hitStrength);
                    else return;
                else subHitCount(hitStrength);
                updateProgressBar();
                if (almostDeadCollider == null) {
                    // The trigger appears at a quarter of base life, truncated: base 10 gives 2.
                    int almostPoint = (int) (baseHitsUntilDeath * 0.25f);
                    if (hitsUntilDeath <= almostPoint) {
                        GameObject almostOb = new GameObject("almostDeadCollider");
                        almostOb.transform.parent = transform;
                        almostOb.transform.localPosition = Vector3.zero;
                        almostDeadCollider = (SphereCollider) almostOb.AddComponent(typeof(SphereCollider));
                        almostDeadCollider.radius = 0.45f;
                        almostDeadCollider.isTrigger = true;
                        almostOb.layer = LayerMask.NameToLayer("gravityCollider");
                    }
                }
                if (hitsUntilDeath <= 0) {
                    hitCount = 0;
                    StartCoroutine_Auto(killEnemy());
                }
                if (hitCount <= 0 || koHit) {
                    if (orderPower == 1000) {
                        if (enemyState == eState.GRABBING) @global.playerCtrl.grabAbort();
                        gameObject.SendMessage("fallImpact");
                    }
                    if (enemyState != eState.KO) {
                        if (hitByPlayer) @global.showBigHitParticle(transform.position);
                        koEnemy();
                    } else if (hitByPlayer) @global.showHitParticle(transform.position);
                    // The push becomes velocity divided by mass: push 10 on mass 2 gives 5
                    // horizontally and the vertical part goes into the gravity buffer.
                    directAcceleration.x = pushDir.x / enemyMass;
                    directAcceleration.z = pushDir.z / enemyMass;
                    directAcceleration.y = 0;
                    finalDirectionBuffer.y = pushDir.y / enemyMass;
                } else {
                    if (hitByPlayer)
                        if (!(UnityEngine.Random.value <= 0.15f) && enemyState != eState.KO) @global.showBigHitParticle(transform.position);
                        else @global.showHitParticle(transform.position);
                    clearBuffers();
                    aManager.blendAnimation("hit");
                }
                if (hitByPlayer && @global.crazyModus) @global.showElectroParticle(transform.position);
                // A 6.5 radius sound pulse lets nearby enemies react to the hit.
                StartCoroutine_Auto(triggerSound(6.5f, "sound"));
            }
        }
    }
    /// <summary>
    /// Knocks the enemy backward along its facing by 8 and up by 0.5, divided by mass, in KO
    /// without damage.
    /// </summary>
    public virtual void backHit() {
        Vector3 a = lookDirection * -8;
        a.y += 0.5f;
        clearBuffers();
        enemyState = eState.KO;
        brainOn = false;
        if (koStarsController != null) koStarsController.emitOn();
        directAcceleration.x = a.x / enemyMass;
        directAcceleration.z = a.z / enemyMass;
        directAcceleration.y = 0;
        finalDirectionBuffer.y = a.y / enemyMass;
        sManager.playSound("bigPain");
        aManager.playAnimation("hit");
    }
    public virtual void smallBackHit(Vector3 pushDir) {
        clearBuffers();
        directAcceleration.x = pushDir.x / enemyMass;
        directAcceleration.z = pushDir.z / enemyMass;
        directAcceleration.y = 0;
        finalDirectionBuffer.y = pushDir.y / enemyMass;
    }
    /// <summary>
    /// When this enemy is out of control or dead and touches another enemy's collider, the
    /// collider's parent is hit along the contact direction with 0.75 × inertia and angered at this
    /// enemy. Needs inertia above about 0.94 for the squared check: mass 2 at speed 1 gives 1.5,
    /// squared 2.25. Limited to one per 0.25 s.
    /// </summary>
    void checkCollateralHit(Collider @object) {
        if (!(chController != null)) return;
        if (!(Time.time - collateralTimer >= 0.25f)) return;
        collateralTimer = Time.time;
        enemyBase tEnemyScript = null;
        Transform objectRoot = @object.transform.parent;
        tEnemyScript = (enemyBase) objectRoot.GetComponent(typeof(enemyBase));
        if (enemyState == eState.HIT || enemyState == eState.SLIDE || enemyState == eState.KO || enemyState == eState.PANIK || isEnemyDead() == true) {
            Vector3 tpushDir = @object.transform.position - transform.position;
            tpushDir.y = Mathf.Abs(tpushDir.y);
            tpushDir = tpushDir.normalized;
            tpushDir *= getEnemyInertia() * 0.75f;
            if (!(tpushDir.sqrMagnitude <= 0.5f)) {
                objectRoot.SendMessage("hit", tpushDir);
                objectRoot.SendMessage("addAnger", transform);
                addGems();
            }
        }
    }
    /// <summary>
    /// Pulses the sound trigger: reset, wait 0.1 s, grow to sRadius named sName, wait 0.25 s,
    /// shrink. The trigger is rechecked after each wait because this object may be destroyed
    /// meanwhile.
    /// </summary>
    IEnumerator triggerSound(float sRadius, string sName) {
        if (soundTrigger) {
            soundTrigger.radius = 0.1f;
            soundTrigger.gameObject.active = false;
            yield return new WaitForSeconds(0.1f);
            if (soundTrigger) {
                soundTrigger.gameObject.active = true;
                soundTrigger.radius = sRadius;
                soundTrigger.gameObject.name = sName;
            }
            yield return new WaitForSeconds(0.25f);
            if (soundTrigger) {
                soundTrigger.radius = 0.1f;
                soundTrigger.gameObject.active = false;
            }
        }
    }
    /// <summary>
    /// Dispatches by the entering collider's tag; own children and missing controllers are ignored.
    /// Some branches yield, so later checks such as enemyIsDead are repeated after waits.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter(Collider @object) {
        if (@object.transform.IsChildOf(transform)) yield break;
        if (!(chController != null)) yield break;
        string oTag = @object.tag;
        if (oTag == "killer") {
            if (!stopKillAnims) playKillAnim(@object);
        } else if (oTag == "cMine") {
            // Mines go off only for enemies not following or attacking, and a grabbed enemy is
            // released from its parent first.
            if (enemyState != eState.FOLLOW && enemyState != eState.ATTACK) {
                if (enemyState == eState.GRABBED) resetParent();
                @object.gameObject.SendMessage("triggerObject");
            }
        } else if (oTag == "cMineSky") {
            if (enemyState != eState.FOLLOW && enemyState != eState.ATTACK) {
                if (enemyState == eState.GRABBED) resetParent();
                @object.gameObject.SendMessage("triggerObject");
            }
        } else if (oTag == "attack") StartCoroutine_Auto(attackEnemy(@object));
        else if (oTag == "stompAttackOS") {
            Vector3 pushDir = transform.position - @object.transform.position;
            pushDir.y = 0;
            pushDir = pushDir.normalized;
            pushDir *= 8.0f;
            pushDir.y = 10.0f;
            hit(pushDir, 1, true);
            sManager.playSound("pain");
            addAnger(@object.transform, UnityEngine.Random.Range(0.5f, 1.0f));
        } else if (oTag == "enemyBS") checkCollateralHit(@object);
        else if (oTag == "trampolin") trampolinJump(@object);
        else if (oTag == "sTrap") {
            if (!trapImmun) {
                if (!achList.Contains("spankoOilTrap") && enemyState == eState.KO && hitByPlayer) {
                    pririTo.Singleton<AchievementManager>.instance.addCount("spankoOilTrap");
                    achList.Add("spankoOilTrap");
                }
                playSlideAnim(@object);
                sManager.playSound("twist");
            }
        } else if (oTag == "sound") {
            if (dummy) yield break;
            if (enemyIsDead) yield break;
            if (soundAgro) {
                if ((bool)@object) {
                    // Explosion sounds: 25 % of rolls cover after a wait under 0.125 s and a 1 s
                    // stun, the rest panic.
                    if (panikAllowed == true && @object.transform.parent != null && ((@object.transform.parent.gameObject).name == "exKiller")) {
                        float sRand = UnityEngine.Random.value;
                        if (!(sRand >= 0.25f)) {
                            yield return new WaitForSeconds(sRand / 2);
                            if (enemyIsDead) yield break;
                            clearBuffers();
                            stoneEnemy(1);
                            aManager.playAnimation("cover");
                            sManager.playSound("cover");
                            yield break;
                        }
                        doPanik = true;
                        yield break;
                    }
                    if ((@object.gameObject.name) == "humor") {
                        Vector3 dir = @object.transform.position - transform.position;
                        // A humor pulse turns the enemy only when it comes from within about 60
                        // degrees ahead.
                        if (!(Vector3.Dot(transform.forward, dir.normalized) <= 0.5f)) {
                            clearBuffers();
                            changeTarget(@object.transform.parent);
                            waitEnemy(2, "activateBrain");
                            resetMimik();
                            aManager.playAnimation("notice");
                            sManager.playSound("humor");
                            yield break;
                        }
                    }
                    if ((@object.gameObject.name) == "fart") {
                        clearBuffers();
                        changeTarget(@object.transform.parent);
                        // A fart pulse makes enemies with orderPower 6 or less fall dead after
                        // 0.55 s; stronger ones recover after 1 s.
                        if (!(orderPower > 6)) {
                            resetLookRotation();
                            waitEnemy(0.55f, "deadFallKill");
                        } else waitEnemy(1.0f, "activateBrain");
                        resetMimik();
                        aManager.playAnimation("notice");
                        sManager.playSound("humor");
                        yield break;
                    }
                }
                // The first heard sound counts as first contact: target reset to the player,
                // look-at range removed after a random delay, and 60 % happy reaction if still
                // idle.
                if (!firstPlayerContact) {
                    if (dummy) yield break;
                    firstPlayerContact = true;
                    resetTargetTransform();
                    float rand = UnityEngine.Random.value / 2;
                    yield return new WaitForSeconds(0.25f + rand);
                    ignoreNoteDistance();
                    yield return new WaitForSeconds(0.35f + rand);
                    resetMimik();
                    if (!(UnityEngine.Random.value <= 0.4f) && enemyState == eState.IDLE) {
                        aManager.playAnimation("happy");
                        sManager.playSound("noticeLong");
                    }
                }
            }
        } else if (oTag == "special") specialTrigger(@object);
    }
    /// <summary>
    /// On the sCol trigger, when the enemy's up axis and the object's forward axis are within about
    /// 43 degrees of parallel or antiparallel (absolute cosine above 0.725), it is attached,
    /// frozen, aligned by animMode 1 and killed.
    /// </summary>
    void specialTrigger(Collider @object) {
        string spTag = @object.name;
        if (spTag == "sCol") {
            if (freezeEnemy == true) return;
            Vector3 tDir = transform.up;
            tDir.y = 0;
            Vector3 oDir = @object.transform.forward;
            oDir.y = 0;
            float dot = Vector3.Dot(tDir, oDir);
            if (!(Mathf.Abs(dot) <= 0.725f)) {
                setEnemyTransform(@object.gameObject.transform);
                clearBuffers();
                freezeEnemy = true;
                animMode = 1;
                lookAtDirection = -Vector3.up;
                aManager.playAnimation("footVib");
                StartCoroutine_Auto(killEnemy());
            }
        }
    }
    void playPunchSound() {
        if (@global.levelG.fistStatus == 0) @global.sController.playSound("punch");
        else if (@global.levelG.fistStatus == 1) @global.sController.playSound("punchHard");
        else if (@global.levelG.fistStatus == 2) @global.sController.playSound("punchIron");
        else if (@global.levelG.fistStatus >= 3) @global.sController.playSound("punchFlesh");
    }
    /// <summary>
    /// The block stuns 0.5 s and pushes the enemy back with 3 times the punch direction.
    /// </summary>
    void doBlock() {
        aManager.playAnimation("block");
        stoneEnemy(0.5f);
        hitByPlayer = true;
        smallBackHit(@global.currentPunchDir * 3f);
        sManager.playSound("pain");
    }
    /// <summary>
    /// Player punches first pull the enemy's target back to the player and restore its base anger.
    /// Hits only land when the player faces the enemy; targetDirection here still holds the vector
    /// from the last checkTargetDistance.
    /// </summary>
    void playerAttack(Collider @object, float blockChance, int hPower) {
        addAnger(0.15f);
        resetTargetTransform();
        if (exploder == true) internalExplode();
        else {
            if (targetTransform && !(Vector3.Dot(targetTransform.forward, targetDirection) <= 0)) return;
            // Push and damage grow with fists: fistStatus 2 on a punch gives push 12.5 and damage
            // 1 + 6 = 7. Crazy mode then multiplies both by 2 to 4 depending on crazyPotionStatus.
            float attackStr = 8.5f + @global.levelG.fistStatus * 2;
            int hitStr = hPower + @global.levelG.fistStatus * 3;
            if (@global.crazyModus == true) {
                if (@global.levelG.crazyPotionStatus == 0) {
                    attackStr *= 2.5f;
                    hitStr *= 2;
                }
                if (@global.levelG.crazyPotionStatus == 1) {
                    attackStr *= 3;
                    hitStr = (int) (hitStr * 2.5f);
                }
                if (@global.levelG.crazyPotionStatus == 2) {
                    attackStr *= 3.5f;
                    hitStr *= 3;
                }
                if (@global.levelG.crazyPotionStatus == 3) {
                    attackStr *= 4;
                    hitStr = (int) (hitStr * 3.5f);
                }
            }
            if (!hitImmun) {
                if (punchStarsController) {
                    punchStarsController.setImpactOffset(@object.transform, transform, sphereColl.radius);
                    punchStarsController.setWorldVelocity(@global.currentPunchDir * 3f);
                    punchStarsController.emitOnce("pS");
                }
                // Block chance is blockValue divided by the attack's divisor: 0.4 gives 0.4 for a
                // punch, 0.1 for a sweep and 0.004 for an uppercut.
                float tBlockValue = blockValue;
                tBlockValue /= blockChance;
                bool blocked = false;
                if (!@global.crazyModus)
                    if (!(UnityEngine.Random.value >= tBlockValue))
                        if (enemyState == eState.LOOKAT || enemyState == eState.FOLLOW || enemyState == eState.ATTACK)
                            if (!(getTargetSight() <= 0.25f) && isEnemyDead() != true) {
                                // A roll below counterAttackValue gives only a flinch; either way
                                // the hit counts as blocked and deals no damage.
                                if (!(UnityEngine.Random.value >= counterAttackValue)) {
                                    sManager.playSound("pain");
                                    aManager.blendAnimation("hit");
                                } else doBlock();
                                blocked = true;
                            }
                if (!blocked) {
                    // A lethal uppercut (hPower 8) drops both shoes with 80 % odds.
                    if (shoesType && hPower == 8 && !(UnityEngine.Random.value <= 0.2f))
                        if (hitsUntilDeath - hitStr <= 0) StartCoroutine_Auto(createShoes());
                    if (@global.crazyModus == true && shoesType && handsType)
                        if (hitsUntilDeath - hitStr <= 0) loseBodyParts();
                    Vector3 pushDir = @global.currentPunchDir;
                    pushDir *= attackStr;
                    hitByPlayer = true;
                    hit(pushDir, hitStr, false);
                    // enemyIsDead is already true when this punch killed the enemy, but the
                    // payout's 0.25 s check skips that first blow.
                    if (enemyIsDead) addPunchGemValue();
                }
                playPunchSound();
            }
        }
    }
    /// <summary>
    /// Drops both shoes after 0.065 s, only while both are still worn; the spawned shoes do not
    /// collide with the player.
    /// </summary>
    IEnumerator createShoes() {
        if (shoesType == null) yield break;
        if (lShoe.active && rShoe.active) {
            yield return new WaitForSeconds(0.065f);
            GameObject rS = (GameObject) GameObject.Instantiate(shoesType, transform.position + transform.right * 0.25f, transform.rotation);
            GameObject lS = (GameObject) GameObject.Instantiate(shoesType, transform.position - transform.right * 0.25f, transform.rotation);
            Physics.IgnoreCollision(rS.collider, @global.playerCtrl.chController);
            Physics.IgnoreCollision(lS.collider, @global.playerCtrl.chController);
            lShoe.active = false;
            rShoe.active = false;
        }
    }
    /// <summary>
    /// Enemies with orderPower 6 or less drop each worn shoe, hand and weapon with 80 % odds,
    /// hiding the worn copy.
    /// </summary>
    void loseBodyParts() {
        if (!(orderPower <= 6)) return;
        if (shoesType == null || handsType == null) return;
        if (rShoe.active && !(UnityEngine.Random.value <= 0.2f)) {
            GameObject rS = (GameObject) GameObject.Instantiate(shoesType, transform.position + transform.right * 0.25f, transform.rotation);
            Physics.IgnoreCollision(rS.collider, @global.playerCtrl.chController);
            rShoe.active = false;
        }
        if (lShoe.active && !(UnityEngine.Random.value <= 0.2f)) {
            GameObject lS = (GameObject) GameObject.Instantiate(shoesType, transform.position - transform.right * 0.25f, transform.rotation);
            Physics.IgnoreCollision(lS.collider, @global.playerCtrl.chController);
            lShoe.active = false;
        }
        if (rHand.active && !(UnityEngine.Random.value <= 0.2f)) {
            GameObject rH = (GameObject) GameObject.Instantiate(handsType, transform.position + transform.right * 0.25f + transform.up * 0.3f, transform.rotation);
            Physics.IgnoreCollision(rH.collider, @global.playerCtrl.chController);
            rHand.active = false;
        }
        if (lHand.active && !(UnityEngine.Random.value <= 0.2f)) {
            GameObject lH = (GameObject) GameObject.Instantiate(handsType, transform.position - transform.right * 0.25f + transform.up * 0.3f, transform.rotation);
            Physics.IgnoreCollision(lH.collider, @global.playerCtrl.chController);
            lHand.active = false;
        }
        if (weaponAType && weaponA.active && !(UnityEngine.Random.value <= 0.2f)) {
            GameObject wA = (GameObject) GameObject.Instantiate(weaponAType, transform.position + transform.up * 0.3f, transform.rotation);
            weaponA.active = false;
        }
        if (weaponBType && weaponB.active && !(UnityEngine.Random.value <= 0.2f)) {
            GameObject wB = (GameObject) GameObject.Instantiate(weaponBType, transform.position + transform.up * 0.3f, transform.rotation);
            weaponB.active = false;
        }
    }
    /// <summary>
    /// Walks up the parents to the first object tagged enemy; returns null when none is found.
    /// </summary>
    Transform findEnemyRoot(Transform trans) {
        return trans.gameObject.tag == "enemy" ? trans : (trans.parent != null ? findEnemyRoot(trans.parent) : null);
    }
    /// <summary>
    /// Attaches a gum part to the head and blinds the enemy; without gumPartType nothing happens.
    /// </summary>
    void createGumFace() {
        if (gumPartType) {
            GameObject gpOb = (GameObject) GameObject.Instantiate(gumPartType);
            gpOb.transform.parent = gumPartTrans;
            gpOb.transform.localPosition = Vector3.zero;
            gpOb.transform.localRotation = Quaternion.identity;
            doBlind = true;
        }
    }
    /// <summary>
    /// Dispatches by attack collider name; own children and a grabbing enemy are ignored. Cases
    /// differ in push, damage, KO and anger.
    /// </summary>
    public virtual IEnumerator attackEnemy(Collider @object) {
        if (@object.transform.IsChildOf(transform)) yield break;
        if (enemyState == eState.GRABBING) yield break;
        Vector3 pushDir = default(Vector3);
        switch ((@object.name)) {
            case "punchAttack":
                playerAttack(@object, 1, 1);
                break;
            case "sweepAttack":
                playerAttack(@object, 4, 3);
                break;
            case "ucA":
                pririTo.Singleton<AchievementManager>.instance.addCount("doUppercuts");
                playerAttack(@object, 100, 8);
                break;
            case "hsA":
                stoneEnemyHard(3);
                break;
            case "ghA":
                addGems();
                pushDir = transform.position - @object.transform.position;
                pushDir.y = 0;
                pushDir = pushDir.normalized;
                pushDir *= 5.0f;
                hitNow(pushDir, baseHitCount, false);
                ignoreNoteDistance();
                ignoreAgroDistance();
                // deadFallChance is 1 - orderPower / 5, floored at 0; the dead fall happens when
                // the roll exceeds it, so orderPower 3 gives about 60 %, and orderPower 0 gives
                // chance 1, which no roll exceeds.
                if (!(orderPower > 6) && hitsUntilDeath <= 5) {
                    float deadFallChance = Mathf.Max(0, 1 - orderPower / 5);
                    if (!(UnityEngine.Random.value <= deadFallChance)) {
                        freezeEnemy = true;
                        clearBuffers();
                        resetLookRotation();
                        aManager.playAnimation("deadFall");
                        aManager.lockAnimation = true;
                        pushDir = Vector3.zero;
                        yield return new WaitForSeconds(0.1f);
                        sManager.playSound("bigImpact");
                        sManager.soundLocked = true;
                        StartCoroutine_Auto(killEnemy());
                    }
                }
                break;
            case "hsA2":
                pushDir = transform.position - @object.transform.position;
                pushDir.y = 0;
                pushDir = pushDir.normalized;
                pushDir *= 5.0f;
                pushDir.y += 1.0f;
                hitByPlayer = true;
                hit(pushDir, 16, true);
                sManager.playSound("pain");
                break;
            case "bR0":
                pushDir = transform.position - @object.transform.position;
                pushDir = pushDir.normalized;
                // The height is set after normalizing, so the push has horizontal length 6.5 and
                // height 3.6 to 5.2.
                pushDir.y = UnityEngine.Random.Range(0.55f, 0.8f);
                pushDir *= 6.5f;
                if (punchStarsController) punchStarsController.setImpactOffset(@object.transform, transform, sphereColl.radius + 0.1f);
                // Enemies with a gum part are only stunned 0.3 s and then blinded by
                // createGumFace, instead of taking damage.
                if (gumPartType) stoneEnemy(0.3f);
                else {
                    hitByPlayer = true;
                    hit(pushDir, 10, true);
                }
                sManager.playSound("bigPain");
                createGumFace();
                break;
            case "bR1":
                pushDir = transform.position - @object.transform.position;
                pushDir = pushDir.normalized;
                pushDir.y = UnityEngine.Random.Range(0.55f, 0.8f);
                pushDir *= 8.5f;
                if (punchStarsController) punchStarsController.setImpactOffset(@object.transform, transform, sphereColl.radius + 0.1f);
                if (gumPartType) stoneEnemy(0.3f);
                else {
                    hitByPlayer = true;
                    hit(pushDir, 18, true);
                }
                sManager.playSound("bigPain");
                createGumFace();
                break;
            case "bR2":
                pushDir = transform.position - @object.transform.position;
                pushDir = pushDir.normalized;
                pushDir.y = UnityEngine.Random.Range(0.65f, 1.5f);
                pushDir *= 10.0f;
                if (punchStarsController) punchStarsController.setImpactOffset(@object.transform, transform, sphereColl.radius + 0.1f);
                hitByPlayer = true;
                hit(pushDir, 25, true);
                sManager.playSound("bigPain");
                createGumFace();
                break;
            case "balloonAttack":
                pushDir = transform.position - @object.transform.position;
                pushDir = pushDir.normalized;
                pushDir.y = UnityEngine.Random.Range(0.55f, 0.8f);
                pushDir *= 3.25f;
                if (gumPartType) stoneEnemy(0.3f);
                else {
                    hitByPlayer = true;
                    hit(pushDir, 12, true);
                }
                sManager.playSound("pain");
                createGumFace();
                break;
            case "pushAttack":
                // Pushes blocks with the raw blockValue; unblocked, 35 % are a damage-free shove
                // and the rest deal 1.
                if (orderPower == 1000) yield break;
                bool blocked = false;
                if (!(UnityEngine.Random.value >= blockValue))
                    if (enemyState == eState.LOOKAT || enemyState == eState.FOLLOW || enemyState == eState.ATTACK)
                        if (!(getTargetSight() <= 0.25f) && isEnemyDead() != true) {
                            doBlock();
                            blocked = true;
                        }
                if (!blocked) {
                    pushDir = @object.transform.forward;
                    pushDir *= 7.0f;
                    pushDir.y = 3.5f;
                    if (!(UnityEngine.Random.value <= 0.65f)) smallBackHit(pushDir);
                    else hit(pushDir, 1, false);
                    sManager.playSound("pain");
                }
                addAnger(@object.transform, UnityEngine.Random.Range(0.3f, 0.65f));
                break;
            case "hAttack":
                // The pain sound plays even for orderPower 1000, which then takes nothing else.
                sManager.playSound("bigPain");
                if (orderPower == 1000) yield break;
                pushDir = transform.position - @object.transform.position;
                pushDir = pushDir.normalized;
                pushDir *= 7.5f;
                pushDir.y = 2.5f;
                hit(pushDir, 3, true);
                addAnger(@object.transform, UnityEngine.Random.Range(0.5f, 1.0f));
                break;
            case "powerSlam":
                // Power slam by powerSlamStatus: 0 → 20 damage, push 10; 1 → 30, 15; 2 → 45, 22; 3
                // → 75, 30. Height is push + 5.
                int hitPower = 20;
                int pushPower = 10;
                if (@global.levelG.powerSlamStatus == 1) {
                    hitPower = 30;
                    pushPower = 15;
                }
                if (@global.levelG.powerSlamStatus == 2) {
                    hitPower = 45;
                    pushPower = 22;
                }
                if (@global.levelG.powerSlamStatus == 3) {
                    hitPower = 75;
                    pushPower = 30;
                }
                pushDir = transform.position - @object.transform.position;
                pushDir.y = 0;
                pushDir = pushDir.normalized;
                pushDir *= pushPower;
                pushDir.y = pushPower + 5;
                hitByPlayer = true;
                hit(pushDir, hitPower, true);
                sManager.playSound("bigPain");
                addAnger(@object.transform, UnityEngine.Random.Range(0.5f, 1.0f));
                break;
            case "cbHit":
                if (!(orderPower >= 50)) {
                    pushDir = transform.position - @object.transform.position;
                    pushDir.y = 0;
                    pushDir = pushDir.normalized;
                    pushDir *= 12.0f;
                    pushDir.y += 3.5f;
                    hitByPlayer = true;
                    hit(pushDir, baseHitCount, false);
                    sManager.playSound("pain");
                }
                break;
            case "boxAttack":
                pushDir = transform.position - @object.transform.position;
                pushDir.y = 0;
                directAcceleration = pushDir.normalized;
                directAcceleration *= 14f;
                finalDirectionBuffer.y = 5.5f;
                sManager.playSound("pain");
                addAnger(@object.transform, UnityEngine.Random.Range(1.0f, 2.0f));
                break;
            case "stompAttack":
                pushDir = transform.position - @object.transform.position;
                pushDir.y = 0;
                pushDir = pushDir.normalized;
                pushDir *= 6.0f;
                pushDir.y = 8.0f;
                hit(pushDir, 1, false);
                sManager.playSound("pain");
                addAnger(@object.transform, UnityEngine.Random.Range(0.5f, 1.0f));
                break;
            case "runnerAttack":
                pushDir = transform.position - @object.transform.position;
                pushDir.y = 0;
                directAcceleration = pushDir.normalized;
                directAcceleration *= 10f;
                finalDirectionBuffer.y = 4.5f;
                sManager.playSound("pain");
                addAnger(@object.transform, UnityEngine.Random.Range(0.5f, 1.0f));
                break;
            case "bulletAttack":
                directAcceleration = @object.transform.forward;
                directAcceleration *= 7f;
                finalDirectionBuffer.y = 3.5f;
                sManager.playSound("pain");
                addAnger(@object.transform, UnityEngine.Random.Range(0.35f, 0.65f));
                break;
            case "rbSA":
                if (!(((@object.transform.parent).gameObject.rigidbody.velocity.sqrMagnitude) <= 1)) {
                    pushDir = ((@object.transform.parent).gameObject.rigidbody.velocity * 3f);
                    // The full velocity goes in first; when hitNow's KO branch runs, it replaces x
                    // and z with the push divided by mass and zeroes y.
                    directAcceleration = pushDir;
                    hit(pushDir, 3, true);
                    finalDirectionBuffer.y = 1.5f;
                    sManager.playSound("bigPain");
                }
                addAnger(@object.transform, UnityEngine.Random.Range(0.5f, 1.0f));
                break;
        }
    }
    /// <summary>
    /// Handles killer triggers by collider name; a grabbed enemy is released first and koType is
    /// reset to its base.
    /// </summary>
    public virtual void playKillAnim(Collider @object) {
        if (enemyState == eState.GRABBED) resetParent();
        koType = koTypeBase;
        Vector3 pushDir = default(Vector3);
        switch ((@object.name)) {
            case "nS":
                sManager.playSound("bigPain");
                pushDir = @object.transform.forward;
                pushDir *= 5f;
                hit(pushDir, 1, true);
                break;
            case "holeKiller":
                sManager.playSound("fall");
                addGems();
                StartCoroutine_Auto(killEnemy());
                break;
            case "trimmKiller":
                if (!achList.Contains("spankoTrimmKiller") && enemyState == eState.KO && hitByPlayer) {
                    pririTo.Singleton<AchievementManager>.instance.addCount("spankoTrimmKiller");
                    pririTo.Singleton<AchievementManager>.instance.addCount("spankoTrimmKiller2");
                    pririTo.Singleton<AchievementManager>.instance.addCount("spankoTrimmKiller3");
                    achList.Add("spankoTrimmKiller");
                }
                // Level-0 followers still get trimmed with 0.1 × 0.25 = 2.5 % chance; other trimm
                // and trap killers spare followers.
                if (enemyLevel == 0)
                    if (!(UnityEngine.Random.value <= 0.9f))
                        if (!(UnityEngine.Random.value <= 0.75f))
                            if (enemyState == eState.FOLLOW && !trapImmun) {
                                playTrimmAnim(@object);
                                addGems();
                            }
                if (enemyState != eState.FOLLOW && !trapImmun) {
                    playTrimmAnim(@object);
                    addGems();
                }
                break;
            case "trimmKillerSky":
                if (enemyState != eState.FOLLOW && !trapImmun) {
                    playTrimmAnim(@object);
                    addGems();
                }
                break;
            case "trimmKillerWater":
                if (enemyState != eState.FOLLOW && !trapImmun) {
                    playTrimmAnim(@object);
                    addGems();
                }
                break;
            case "trapKiller":
                if (enemyState != eState.FOLLOW && !trapImmun) {
                    StartCoroutine_Auto(playTrapAnim(@object));
                    addGems();
                }
                break;
            case "rollKiller":
                // The rollKilled flag makes repeated roll contacts run the kill once.
                if (!rollKilled) {
                    playRollAnim(@object);
                    sManager.playSound("bigPain");
                    rollKilled = true;
                }
                break;
            case "sSpikeKiller":
                if (enemyState != eState.FOLLOW && !trapImmun) {
                    playSimpleSpikeAnim(@object);
                    sManager.playSound("pain");
                    addGems();
                }
                break;
            case "rollKillerDest":
                if (!rollKilled) {
                    playRollAnim(@object);
                    sManager.playSound("bigPain");
                    rollKilled = true;
                }
                break;
            case "exKiller":
                StartCoroutine_Auto(explodeEnemy(@object));
                addGems();
                break;
            case "waterKiller":
                if (!waterKilled) {
                    waterKilled = true;
                    clearBuffers();
                    addGems();
                    StartCoroutine_Auto(killEnemy());
                }
                break;
            case "spikeKiller":
                clearBuffers();
                setEnemyTransform(@object.transform);
                freezeEnemy = true;
                StartCoroutine_Auto(killEnemy());
                break;
            case "stompKiller":
                clearBuffers();
                setEnemyTransform(@object.transform);
                freezeEnemy = true;
                StartCoroutine_Auto(killEnemy());
                break;
            case "Stone":
                if (!stoneKilled) {
                    stoneKilled = true;
                    clearBuffers();
                    setEnemyTransform(@object.transform);
                    freezeEnemy = true;
                    if (!(UnityEngine.Random.value <= 0.75f)) sManager.playSound("fly");
                    else sManager.playSound("bigPain");
                    StartCoroutine_Auto(killEnemy());
                }
                break;
        }
    }
    /// <summary>
    /// Picks a trimm animation: killAnimation -1 rolls 0 to 10, 0 maps to 6, any other value to 0;
    /// crazy mode forces 0 with 75 % odds. Every case KOs the enemy and deals 25 first.
    /// </summary>
    public virtual void playTrimmAnim(Collider @object) {
        GameObject gObject = @object.transform.parent.gameObject;
        Vector3 rotationDir = default(Vector3);
        trimmKiller trimScript = (trimmKiller) gObject.GetComponent(typeof(trimmKiller));
        int index = trimScript.killAnimation;
        int tIndex = 0;
        if (index == -1) tIndex = UnityEngine.Random.Range(0, 11);
        if (index == 0) tIndex = 6;
        if (index == 1) tIndex = 0;
        if (@global.crazyModus == true)
            if (!(UnityEngine.Random.value <= 0.25f)) tIndex = 0;
        koEnemy();
        subHitCount(25);
        if (hitsUntilDeath <= 0) StartCoroutine_Auto(killEnemy());
        // Rare fart finish: index 10, orderPower 0, 15 % odds and a lethal hit; the fart sound
        // pulse of radius 3 can make nearby enemies fall dead.
        if (!dummy && fartParticleType && tIndex == 10 && orderPower == 0 && !(UnityEngine.Random.value <= 0.85f) && hitsUntilDeath <= 0) {
            clearBuffers();
            setEnemyTransform(@object.transform);
            audioSource.audio.pitch = 1.2f;
            sManager.playSound("fart");
            GameObject fartOb = (GameObject) GameObject.Instantiate(fartParticleType);
            fartOb.transform.parent = transform;
            fartOb.transform.localPosition = Vector3.zero;
            fartOb.transform.rotation = Quaternion.identity;
            sManager.soundLocked = true;
            freezeEnemy = true;
            stopKillAnims = true;
            StartCoroutine_Auto(triggerSound(3, "fart"));
        } else if (tIndex >= 0 && tIndex <= 5) {
            clearBuffers();
            rotationDir = trimScript.baseRotation * Vector3.forward * 10;
            directAcceleration = rotationDir;
            sManager.playSound("bigPain");
            if (punchStarsController) punchStarsController.emitOnce("pS");
        } else if (tIndex >= 6 && tIndex <= 9 && hitsUntilDeath <= 0) {
            clearBuffers();
            setEnemyTransform(@object.transform);
            sManager.playSound("twist");
            sManager.soundLocked = true;
            freezeEnemy = true;
            stopKillAnims = true;
            StartCoroutine_Auto(triggerSound(5, "humor"));
            if (!(UnityEngine.Random.value <= 0.65f)) {
                aManager.playAnimation("spinFly");
                Vector3 fDir = (@object.gameObject.transform.position - transform.position);
                fDir.y = 0;
                hitImmun = true;
                transform.LookAt(fDir);
            }
        } else if (tIndex >= 9 && tIndex <= 10) {
            rotationDir = transform.position - @object.transform.position;
            clearBuffers();
            sManager.playSound("bigPain");
            rotationDir.y += 1;
            // Integer random factors from 10 to 19 (25 for y) scale the outward vector into a
            // throw.
            rotationDir.x *= UnityEngine.Random.Range(10, 20);
            rotationDir.y *= UnityEngine.Random.Range(15, 25);
            rotationDir.z *= UnityEngine.Random.Range(10, 20);
            directAcceleration = rotationDir;
            if (punchStarsController) punchStarsController.emitOnce("pS");
        }
    }
    /// <summary>
    /// Enters SLIDE along the current velocity at its current speed; slidingEnemy ends it after 1.5
    /// s.
    /// </summary>
    public virtual void playSlideAnim(Collider @object) {
        if (enemyState == eState.GRABBED) exitGrab();
        resetLookRotation();
        clearBuffers();
        lookAtDirection = chController.velocity.normalized;
        lookDirection = chController.velocity.normalized;
        initSlideVelocity = chController.velocity.magnitude;
        aManager.playAnimation("slide");
        enemyState = eState.SLIDE;
        brainOn = false;
        @global.levelG.clearFollowSlot(gameObject);
    }
    /// <summary>
    /// Trap animation 0 to 4 (random when -1). Index 0 needs the trap's up axis opposite the
    /// enemy's, within the -0.5 cosine, else it rerolls 1 to 4. Ordered enemies get 4 with 75 %
    /// odds, else 1; crazy mode forces 1 with 75 % odds. Each case fires the trap after the KO and
    /// 25 damage.
    /// </summary>
    public virtual IEnumerator playTrapAnim(Collider @object) {
        GameObject gObject = @object.gameObject;
        trapKiller trapScript = (trapKiller) gObject.GetComponent(typeof(trapKiller));
        int index = trapScript.killAnimation;
        @global.showHitParticle(transform.position);
        if (index == -1) index = UnityEngine.Random.Range(0, 5);
        if (index == 0) {
            float dot = Vector3.Dot(@object.transform.up, transform.up);
            if (!(dot <= -0.5f)) index = UnityEngine.Random.Range(1, 5);
        }
        if (!(orderPower <= 0)) {
            index = 1;
            if (!(UnityEngine.Random.value <= 0.25f)) index = 4;
        }
        if (@global.crazyModus == true)
            if (!(UnityEngine.Random.value <= 0.25f)) index = 1;
        koEnemy();
        subHitCount(25);
        if (hitsUntilDeath <= 0) StartCoroutine_Auto(killEnemy());
        switch (index) {
            case 0: {
                @object.gameObject.SendMessage("triggerObject");
                float tempX = @object.transform.position.x;
                Vector3 tempTransX = transform.position;
                tempTransX.x = tempX;
                transform.position = tempTransX;
                float tempZ = @object.transform.position.z;
                Vector3 tempTransZ = transform.position;
                tempTransZ.z = tempZ;
                transform.position = tempTransZ;
                clearBuffers();
                aManager.playAnimation("footSpin");
                sManager.playSound("stickPain");
                break;
            }
            case 1:
                @object.gameObject.SendMessage("triggerObject");
                clearBuffers();
                directAcceleration = gObject.transform.forward * 6f;
                sManager.playSound("bigPain");
                break;
            case 2:
                @object.gameObject.SendMessage("triggerObject");
                clearBuffers();
                directAcceleration = gObject.transform.forward * UnityEngine.Random.Range(2f, 2.55f);
                aManager.playAnimation("footJump");
                sManager.playSound("footPain");
                koType = 2;
                resetLookRotation();
                break;
            case 3:
                @object.gameObject.SendMessage("triggerObject");
                clearBuffers();
                directAcceleration = gObject.transform.forward * UnityEngine.Random.Range(1.35f, 2f);
                aManager.playAnimation("footJump");
                sManager.playSound("footPain");
                koType = 2;
                resetLookRotation();
                break;
            case 4:
                @object.gameObject.SendMessage("triggerObject");
                clearBuffers();
                aManager.playAnimation("footPain");
                koType = 1;
                resetLookRotation();
                yield return new WaitForSeconds(0.85f);
                sManager.playSound("bigFootPain");
                sManager.soundLocked = true;
                break;
        }
    }
    /// <summary>
    /// Attaches the enemy to the killer's child named rotator, or to the killer itself, and kills
    /// it frozen.
    /// </summary>
    public virtual void playRollAnim(Collider @object) {
        clearBuffers();
        Transform rotatorTrans = @object.transform.Find("rotator");
        if (rotatorTrans == null) rotatorTrans = @object.transform;
        setEnemyTransform(rotatorTrans);
        StartCoroutine_Auto(killEnemy());
        freezeEnemy = true;
    }
    /// <summary>
    /// Bounces the enemy away from the spike with a slight upward tilt, scaled by 4, while it dies.
    /// </summary>
    public virtual void playSimpleSpikeAnim(Collider @object) {
        clearBuffers();
        Vector3 tempDir = transform.position - @object.transform.position;
        tempDir = tempDir.normalized;
        tempDir.y += 0.3f;
        directAcceleration = tempDir * 4;
        StartCoroutine_Auto(killEnemy());
    }
    /// <summary>
    /// Counts the kill once, marks the enemy dead and frozen, locks animation and sends
    /// triggerObject to every component on this object and its children.
    /// </summary>
    public virtual void internalExplode() {
        if (enemyState != eState.DEAD) {
            pririTo.Singleton<AchievementManager>.instance.addCount("enemyDestroyer");
            pririTo.Singleton<AchievementManager>.instance.addCount("enemyDestroyer2");
        }
        brainOn = false;
        enemyState = eState.DEAD;
        enemyIsDead = true;
        freezeEnemy = true;
        aManager.lockAnimation = true;
        BroadcastMessage("triggerObject");
    }
    /// <summary>
    /// Exploders chain-explode once after 0.1 s. Others get a blast falling off linearly within
    /// radius 2: at distance 1.5 strength is 0.5, and the push is the direction plus a 0.8 to 1.5
    /// lift, times 0.5 × 12.5 / mass. The 65 damage kills with body-part loss or knocks out.
    /// </summary>
    IEnumerator explodeEnemy(Collider @object) {
        if (damageImmun) yield break;
        if ((@object) == null) yield break;
        if (exploder == true) {
            if (!exploded) {
                exploded = true;
                yield return new WaitForSeconds(0.1f);
                internalExplode();
            }
        } else {
            float radius = 2;
            float power = 12.5f;
            Vector3 expDirection = transform.position - @object.transform.position;
            float expStrenght = Mathf.Clamp(radius - expDirection.magnitude, 0, 1);
            expDirection = expDirection.normalized;
            expDirection.y += UnityEngine.Random.Range(0.8f, 1.5f);
            expDirection *= expStrenght * power / enemyMass;
            ignoreNoteDistance();
            ignoreAgroDistance();
            subHitCount(65);
            if (hitsUntilDeath <= 0) {
                loseBodyParts();
                StartCoroutine_Auto(killEnemy());
            } else koEnemy();
            clearBuffers();
            directAcceleration.x = expDirection.x;
            directAcceleration.z = expDirection.z;
            finalDirectionBuffer.y = expDirection.y;
            sManager.playSound("bigPain");
        }
    }
    public virtual void trampolinJump(Collider @object) {
        if (enemyState == eState.GRABBED) return;
        // Integer bounce height 10 to 14 divided by mass, and 2.5 times the current horizontal
        // velocity.
        finalDirectionBuffer.y = UnityEngine.Random.Range(10, 15) / enemyMass;
        directAcceleration.x = chController.velocity.x * 2.5f;
        directAcceleration.z = chController.velocity.z * 2.5f;
        directAcceleration.y = 0;
        if (enemyState == eState.KO) {
            sManager.playSound("bigPain");
            if (!achList.Contains("spankoTrampolinJump") && hitByPlayer) {
                pririTo.Singleton<AchievementManager>.instance.addCount("spankoTrampolinJump");
                achList.Add("spankoTrampolinJump");
            }
        } else if (!sManager.playSound("trampJump")) sManager.playSound("bigPain");
    }
    /// <summary>
    /// Steers around layer-12 obstacles. A forward hit turns toward the side of the obstacle's
    /// center the hit lies on, weighted by 1 / distance clamped to 1.5 to 5, so at distance 2 the
    /// weight is 0.5. Otherwise the side rays turn away from near hits. Short strafe rays push
    /// sideways by (1 - gap clamped to 0.1..1) / 2: a gap of 0.3 gives 0.35.
    /// </summary>
    void avoidObstacles() {
        strafeDirection = Vector3.zero;
        RaycastHit hit = default(RaycastHit);
        float hitDist = sphereColl.radius + 1.5f;
        float strafeHitDist = sphereColl.radius + 0.25f;
        float dot = 0;
        if (Physics.Raycast(rayForward.position, rayForward.forward, out hit, hitDist, layerMask)) {
            float custRadius = (hit.point - transform.position).magnitude - sphereColl.radius;
            float tempFactor = 1 / Mathf.Clamp(custRadius, 0, 1) * 4;
            Vector3 relPos = hit.point - hit.transform.position;
            dot = Vector3.Dot(relPos.normalized, transform.right);
            lookAtDirection += transform.right * Mathf.Sign(dot) / Mathf.Clamp(hit.distance, 1.5f, 5.0f);
        } else {
            if (Physics.Raycast(rayLeft.position, rayLeft.forward, out hit, hitDist, layerMask)) lookAtDirection += transform.right / Mathf.Clamp(hit.distance, 2.0f, 5.0f);
            if (Physics.Raycast(rayRight.position, rayRight.forward, out hit, hitDist, layerMask)) lookAtDirection -= transform.right / Mathf.Clamp(hit.distance, 2.0f, 5.0f);
        }
        float custRadiusC;
        if (Physics.Raycast(rayStrafeRight.position, rayStrafeRight.forward, out hit, strafeHitDist, layerMask)) {
            custRadiusC = 1 - Mathf.Clamp(Vector3.Distance(hit.point, transform.position) - sphereColl.radius, 0.1f, 1);
            strafeDirection -= transform.right * custRadiusC / 2;
        }
        float custRadiusD;
        if (Physics.Raycast(rayStrafeLeft.position, rayStrafeLeft.forward, out hit, strafeHitDist, layerMask)) {
            custRadiusD = 1 - Mathf.Clamp(Vector3.Distance(hit.point, transform.position) - sphereColl.radius, 0.1f, 1);
            strafeDirection += transform.right * custRadiusD / 2;
        }
        lookAtDirection = lookAtDirection.normalized;
    }
    /// <summary>
    /// Turns toward lookAtDirection unless the last check locked it. It locks when facing and
    /// target are almost parallel or almost perpendicular, and since the vectors do not change
    /// while locked it stays locked until one of them is reassigned.
    /// </summary>
    void autoLookAt() {
        if (!lockAutoLookAt) transform.rotation = iSphericalRotation(new Vector3(0, 1, 0));
        lockAutoLookAt = false;
        float dot = Vector3.Dot(lookAtDirection, lookDirection);
        if (Mathf.Abs(dot) < 0.0001f || !(Mathf.Abs(dot) <= 0.9999f)) lockAutoLookAt = true;
    }
    /// <summary>
    /// Moves the facing a fixed share per frame: lookAtSpeed 5 with a 0.02 s frame covers 10 % of
    /// the remaining angle; the share is clamped to 1.
    /// </summary>
    Quaternion iSphericalRotation(Vector3 upVec) {
        lookDirection = Vector3.Slerp(lookDirection, lookAtDirection, Time.deltaTime * lookAtSpeed);
        return Quaternion.LookRotation(lookDirection, upVec);
    }
}
