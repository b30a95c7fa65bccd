/*
 * Drives an enemy's getting-up stomps, stone throw, grab and melee attacks. attack() picks one
 * entry of the attacks array from the getting-up state, target distance, sight and side, then
 * resets attackTimer, sets attacking and starts animations and sounds. Update advances attackTimer
 * each frame, switches the chosen entry's attackObject on during its delay-to-duration window and
 * off afterwards, and after the pause hands control back through enemy.activateBrain. The stomp
 * coroutines poll the same attacking flag, so abortAttack or the normal end of an attack stops any
 * pending impacts. Indices up to 7 are used, so attacks must hold at least eight entries.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
[RequireComponent(typeof(Attack))]
public class boxerAttack : baseAttack {
    private globals global;
    private enemyBase enemy;
    /// <summary>
    /// Set by attack() and cleared by Update, abortAttack or resetObject; the stomp coroutines
    /// check it before every wait and every spawn.
    /// </summary>
    private bool attacking;
    private float attackTimer;
    /// <summary>
    /// Index into attacks chosen by attack(); Update and activateAttack read the entry at this
    /// index.
    /// </summary>
    private int attackIndex;
    
    public Attack[] attacks;
    public GameObject fakeStone;
    public bool grabAttacker;
    public GameObject stompImpactType;
    public GameObject smallStompImpactType;
    /// <summary>
    /// Starts at zero, so the first stone throw is allowed as soon as shootCoolDownTimer is above
    /// zero; after each throw it is redrawn between 12 and 16 seconds.
    /// </summary>
    private float shootCoolDownDuration;
    private float shootCoolDownTimer;
    /// <summary>
    /// Zero until the first grab, then fixed at 10 seconds.
    /// </summary>
    private float grabCoolDownDuration;
    private float grabCoolDownTimer;
    
    public override void Awake() {
        // There is no null check, so this object needs an enemyBase component before attack or
        // grabDefeat run.
        enemy = (enemyBase) gameObject.GetComponent(typeof(enemyBase));
        enemy.ignoreSelfCollision();
    }
    
    public override void Start() {
        var globalObj = GameObject.FindWithTag("globals");
        global = (globals) globalObj.GetComponent("globals");
        attackDistanceBase = attackDistance;
        // Switches every attackObject off so nothing can hit before the first attack.
        deactivateAttack();
        resetObject();
    }
    
    public override void OnEnable() {
        deactivateAttack();
    }
    
    public override void resetObject() {
        attacking = false;
        attackTimer = 0;
        if (fakeStone) fakeStone.SetActiveRecursively(false);
    }
    
    public override void grabDefeat() {
        abortAttack();
        enemy.aManager.playAnimation("grabDefeat");
        enemy.stoneEnemy(1.5f);
    }
    
    /// <summary>
    /// Spawns one stomp impact 0.65 seconds after starting, half a unit ahead locally; unlike the
    /// stomp sequences it ignores attacking.
    /// </summary>
    public override IEnumerator fallImpact() {
        yield return new WaitForSeconds(.65f);
        var nStompImpact = (GameObject) Instantiate(stompImpactType);
        nStompImpact.transform.parent = transform;
        nStompImpact.transform.localPosition = new Vector3(0, 0, .5f);
        nStompImpact.transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// Spawns five impacts at cumulative times 1.365, 2.165, 2.515, 2.865 and 3.215 seconds, one
    /// unit ahead at local x 0, 0.7, -0.7, 0.7, -0.7. Because attacking is checked before each wait
    /// and spawn, an aborted or finished attack produces no further impacts.
    /// </summary>
    private IEnumerator instStompImpact() {
        GameObject nStompImpact = null;
        
        if (attacking) yield return new WaitForSeconds(1.365f);
        if (attacking) {
            nStompImpact = (GameObject) Instantiate(stompImpactType);
            nStompImpact.transform.parent = transform;
            nStompImpact.transform.localPosition = new Vector3(0, 0, 1f);
            nStompImpact.transform.rotation = Quaternion.identity;
        }
        
        if (attacking) yield return new WaitForSeconds(.8f);
        if (attacking) {
            nStompImpact = (GameObject) Instantiate(stompImpactType);
            nStompImpact.transform.parent = transform;
            nStompImpact.transform.localPosition = new Vector3(.7f, 0, 1f);
            nStompImpact.transform.rotation = Quaternion.identity;        
        }
        
        if (attacking) yield return new WaitForSeconds(.35f);
        if (attacking) {
            nStompImpact = (GameObject) Instantiate(stompImpactType);
            nStompImpact.transform.parent = transform;
            nStompImpact.transform.localPosition = new Vector3(-.7f, 0, 1f);
            nStompImpact.transform.rotation = Quaternion.identity;
        }
        
        if (attacking) yield return new WaitForSeconds(.35f);
        if (attacking) {
            nStompImpact = (GameObject) Instantiate(stompImpactType);
            nStompImpact.transform.parent = transform;
            nStompImpact.transform.localPosition = new Vector3(.7f, 0, 1f);
            nStompImpact.transform.rotation = Quaternion.identity;
        }
        
        if (attacking) yield return new WaitForSeconds(.35f);
        if (attacking) {
            nStompImpact = (GameObject) Instantiate(stompImpactType);
            nStompImpact.transform.parent = transform;
            nStompImpact.transform.localPosition = new Vector3(-.7f, 0, 1f);
            nStompImpact.transform.rotation = Quaternion.identity;
        }
    }
    
    /// <summary>
    /// Same five-impact pattern as instStompImpact, but the first impact comes at 0.85 seconds,
    /// giving 0.85, 1.65, 2.0, 2.35 and 2.7.
    /// </summary>
    private IEnumerator instStompImpactFast() {
        GameObject nStompImpact = null;
       
        if (attacking) yield return new WaitForSeconds(.85f);
        if (attacking) {
            nStompImpact = (GameObject) Instantiate(stompImpactType);
            nStompImpact.transform.parent = transform;
            nStompImpact.transform.localPosition = new Vector3(0, 0, 1f);
            nStompImpact.transform.rotation = Quaternion.identity;
        }
        
        if (attacking) yield return new WaitForSeconds(.8f);
        if (attacking) {
            nStompImpact = (GameObject) Instantiate(stompImpactType);
            nStompImpact.transform.parent = transform;
            nStompImpact.transform.localPosition = new Vector3(.7f, 0, 1f);
            nStompImpact.transform.rotation = Quaternion.identity;        
        }
        
        if (attacking) yield return new WaitForSeconds(.35f);
        if (attacking) {
            nStompImpact = (GameObject) Instantiate(stompImpactType);
            nStompImpact.transform.parent = transform;
            nStompImpact.transform.localPosition = new Vector3(-.7f, 0, 1f);
            nStompImpact.transform.rotation = Quaternion.identity;
        }
        
        if (attacking) yield return new WaitForSeconds(.35f);
        if (attacking) {
            nStompImpact = (GameObject) Instantiate(stompImpactType);
            nStompImpact.transform.parent = transform;
            nStompImpact.transform.localPosition = new Vector3(.7f, 0, 1f);
            nStompImpact.transform.rotation = Quaternion.identity;
        }
        
        if (attacking) yield return new WaitForSeconds(.35f);
        if (attacking) {
            nStompImpact = (GameObject) Instantiate(stompImpactType);
            nStompImpact.transform.parent = transform;
            nStompImpact.transform.localPosition = new Vector3(-.7f, 0, 1f);
            nStompImpact.transform.rotation = Quaternion.identity;
        }
    }
    
    /// <summary>
    /// Returns true when an attack was started, false otherwise. Branches are tried in order
    /// (getting up, stone throw, melee), and the first match wins.
    /// </summary>
    public override bool attack() {
        bool rt = true;
        
        if (enemy.getGetUp() == rt) {
            attackTimer = 0;
            attacking = true;
            
            // While getting up, e.g. with attackDistance 3 a target beyond 5 units gets index 4
            // with the slow stomp sequence and hit immunity; a nearer one gets index 5.
            if (enemy.getTargetDistance() > attackDistance + 2) {
                attackIndex = 4;
                enemy.aManager.playAnimation("getUp");
                enemy.aManager.queueAnimation(attacks[attackIndex].attackName);
                StartCoroutine_Auto(instStompImpact());
                enemy.setHitImmun();
            }
            else {
                attackIndex = 5;
                enemy.aManager.playAnimation("getUp");
                enemy.aManager.queueAnimation(attacks[attackIndex].attackName);
            }
            
            return true;
        } 
        // Verhindern, dass er auf sehr kurze Distanzen den Stein spawnt.
        else if (fakeStone && shootCoolDownTimer > shootCoolDownDuration && enemy.getTargetDistance() >= 3.5f && enemy.getTargetDistance() <= 8 && enemy.getTargetSight() >= .9f) {
            attackTimer = 0;
            attacking = true;
            
            // Reached only with a fakeStone assigned, the cooldown elapsed, the target 3.5 to 8
            // units away and target sight of at least 0.9.
            attackIndex = 7;
            enemy.aManager.playAnimation(attacks[attackIndex].attackName);
            // The stone shown here is hidden again when activateAttack fires a shooting entry, or
            // by abortAttack or resetObject.
            fakeStone.SetActiveRecursively(true);
            fakeStone.BroadcastMessage("emitParticlesForSeconds", .8f);
            
            enemy.sManager.playSound("attack");
            
            shootCoolDownTimer = 0;
            shootCoolDownDuration = Random.Range(12f, 16f);
            
            return true;
        }
        else if (enemy.getTargetDistance() <= attackDistance && enemy.getTargetSight() >= enemy.getSight()) {
            attackTimer = 0;
            attacking = true;
            
            // Dot of the right axis with the target direction: near 0 means straight ahead or
            // behind, positive means right, negative means left.
            var angle = 
                Vector3.Dot(
                    transform.right, 
                    enemy.getTargetDirection().normalized
                );
            
            // Targets under 1.15 units get index 3 with the fast stomp sequence half the time,
            // otherwise index 2.
            if (enemy.getTargetDistance() < 1.15f && Random.value > .5f) {
                attackIndex = 3;
                StartCoroutine_Auto(instStompImpactFast());
            }
            else if (enemy.getTargetDistance() < 1.15f) {
                attackIndex = 2;
            }
            else if (grabAttacker && enemy.getPlayersHealth() > 1 && Random.value <= .45f && 
                grabCoolDownTimer > grabCoolDownDuration && global.playerCtrl.getGameplayMode() == 1 && !global.gamePause &&
                global.playerCtrl.chController.isGrounded == true) {
                
                // Grab needs grabAttacker, player health above 1, a 45% roll, an elapsed cooldown,
                // gameplay mode 1, no pause and a grounded player; it returns early because it
                // plays its own clip and queues the Loop variant.
                grabCoolDownDuration = 10;
                grabCoolDownTimer = 0;
                attackIndex = 6;
                enemy.aManager.playAnimation(attacks[attackIndex].attackName);
                enemy.aManager.queueAnimation(attacks[attackIndex].attackName + "Loop");
                enemy.grabPlayer(attacks[attackIndex].attackObject.transform, gameObject);
                enemy.sManager.playSound("attack");

                return true;
            }
            else if (angle >= -.15f && angle <= .15f) {
                // The int overload excludes the upper bound, so this yields 0, 1 or 2.
                var randomAttack = Random.Range(0, 3);
                
                if (randomAttack == 0) attackIndex = 0;
                else if (randomAttack == 1) attackIndex = 1;
                else if (randomAttack == 2) attackIndex = 2;
            }
            else if (angle >= .15f) {
                // A target to the right, e.g. dot 0.5, gets index 1; one to the left gets index 0.
                attackIndex = 1;
            }
            else if (angle <= -.15f) {
                attackIndex = 0;
            }
                        
            // Shared by every melee branch except the grab.
            enemy.aManager.playAnimation(attacks[attackIndex].attackName);
            enemy.sManager.playSound("attack");
            return true;
        }
        
        return false;
    }
    
    public override void angry() {
    }
    
    /// <summary>
    /// Ends the attack without calling activateBrain, unlike the normal end in Update.
    /// </summary>
    public override void abortAttack() {
        attackTimer = 0;
        attacking = false;
        deactivateAttack();
        if (fakeStone) fakeStone.SetActiveRecursively(false);
    }
    
    /// <summary>
    /// Called by Update when the window opens; for a shooting entry, any component on the
    /// attackObject with a fire method, such as cannon, receives the message, and the fake stone is
    /// hidden.
    /// </summary>
    private void activateAttack() {
        var rt = true;
        
        attacks[attackIndex].attackObject.active = true;
        
        if (attacks[attackIndex].shootAttack == rt) {
            if (attacks[attackIndex].attackObject.active == rt) attacks[attackIndex].attackObject.BroadcastMessage("fire");
            fakeStone.SetActiveRecursively(false);
        }
    }
    
    /// <summary>
    /// Switches off every entry, not just the current one.
    /// </summary>
    private void deactivateAttack() {
        foreach (var s in attacks) {
            s.attackObject.active = false;
        }
    }

    public override void Update() {
        var rt = true;

        // The shoot cooldown only runs when a fakeStone is assigned.
        if (fakeStone) shootCoolDownTimer += Time.deltaTime;
        grabCoolDownTimer += Time.deltaTime;
        
        if (attacking == rt) {
            // With attackDelay 0.5, attackDuration 0.3 and attackPause 1, the attackObject is on
            // from 0.5 to 0.8 seconds and the attack ends at 1.8.
            if (attacks[attackIndex].attackObject.active != rt && attackTimer >= attacks[attackIndex].attackDelay && attackTimer <= attacks[attackIndex].attackDelay + attacks[attackIndex].attackDuration) activateAttack();
            if (attacks[attackIndex].attackObject.active == rt && attackTimer > attacks[attackIndex].attackDelay + attacks[attackIndex].attackDuration) deactivateAttack();
            if (attackTimer >= attacks[attackIndex].attackDelay + attacks[attackIndex].attackDuration + attacks[attackIndex].attackPause) {
                enemy.activateBrain();
                attackTimer = 0;
                attacking = false;
                deactivateAttack();
            }
            // Incremented after the checks, so the first frame is evaluated at time zero.
            attackTimer += Time.deltaTime;
        }
    }
    
    public override void Main() {
    }
}
