/*
 * Chooses and runs a ninja enemy's attacks: a spin gated by a cooldown, a random melee attack, or
 * a ranged shot. Each is an entry of attacks, timed through delay, duration and pause. attack()
 * tries them in that order and returns true for the first one that starts. The spin uses index 3,
 * melee uses indexes 0 to 2 and the shot uses index 4, so attacks needs at least five entries.
 * While the spin runs, Update pushes the enemy forward through setFinalDirectionBuffer. The
 * energyFoot renderer is shown when the spin starts and hidden whenever the attack objects are
 * deactivated.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
[RequireComponent(typeof(Attack))]
public class ninjaAttack : baseAttack
{
    public float spinValue = 0;
    public bool shootAble = false;
    public GameObject energyFoot;
	enemyBase enemy;
	bool attacking = false;
	float attackTimer = 0;
	int attackIndex = 0;
	int groundMask = 256;
	int transMask = 1024;
	int obstacleMask = 4096;
	int playerMask = 1048576;
	int objectMaskA = 65536;
	int objectMaskB = 131072;
	int objectMaskC = 262144;
	int triggerMask = 67108864;
	/// <summary>
	/// Raycast mask for the shot check: the bitwise OR of the eight single-layer masks above.
	/// </summary>
	int combMask = 256 | 1024 | 4096 | 1048576 | 65536 | 131072 | 262144 | 67108864;
	public Attack[] attacks;
	/// <summary>
	/// Length of the current spin cooldown. It is zero at start, so the first spin only needs
	/// spinCoolDownTimer to be above 0.
	/// </summary>
	float spinCoolDownDuration = 0;
	float spinCoolDownTimer = 0;

	public override void Awake()
	{
		enemy = (enemyBase) gameObject.GetComponent(typeof(enemyBase));
		enemy.ignoreSelfCollision();
	}
	
	public override void Start()
	{
		attackDistanceBase = attackDistance;
		deactivateAttack();
		resetObject();
		
		spinCoolDownDuration = 0;
	}
	
	public override void OnEnable()
	{
		deactivateAttack();
	}
	
	public override void resetObject()
	{
		attacking = false;
		attackTimer = 0;
	}
	
	public override bool attack()
	{
	    // A spin needs the cooldown to have elapsed, the target closer than 2.75, the facing check
	    // passed and a random roll below spinValue; a spinValue of 0 disables it.
	    if ((spinCoolDownTimer > spinCoolDownDuration) && (enemy.getTargetDistance() < 2.75f) && (enemy.getTargetSight() >= enemy.getSight()) && (Random.value < spinValue))
		{
			attackTimer = 0;
			attacking = true;
			attackIndex = 3;
			 enemy.aManager.playAnimation(attacks[attackIndex].attackName);
			 
			// The next spin waits a random 5 to 14 seconds, counted by spinCoolDownTimer in
			// Update.
			spinCoolDownDuration = Random.Range(5.0f, 14.0f);
			spinCoolDownTimer = 0;
			energyFoot.renderer.enabled = true;
			return true;
		 }
		
		if (enemy.getTargetDistance() <= attackDistance && enemy.getTargetSight() >= enemy.getSight())
		{
			attackTimer = 0;
			attacking = true;
			attackIndex = Random.Range(0, 3);
			enemy.aManager.playAnimation(attacks[attackIndex].attackName);
			return true;
		}
		// The shot is tried only within 5.5 units, only when almost directly facing the target
		// (sight at least 0.999), and only if shootAble is set.
		if (enemy.getTargetDistance() < 5.5f && enemy.getTargetSight() >= 0.999f && shootAble == true)
		{
		    RaycastHit hit = new RaycastHit();
			// If the ray along the enemy's forward axis hits anything not tagged Player, the line
			// of fire is blocked and no attack starts. A ray that hits nothing, or hits the
			// player, lets the shot begin.
			if (Physics.Raycast(transform.position, transform.forward, out hit, Mathf.Infinity, combMask) && hit.transform.gameObject.tag != "Player")
            {
                return false;
 			} else {
 			    attackTimer = 0;
			    attacking = true;
			    attackIndex = 4;
			    enemy.aManager.playAnimation(attacks[attackIndex].attackName);
			    return true;
 			}
		}
		
		return false;
	}
	
	public override void angry()
	{
	}
	
	public override void  abortAttack()
	{
		attackTimer = 0;
		attacking = false;
		deactivateAttack();
	}
	
	void activateAttack()
	{
	    bool temp = true;
		attacks[attackIndex].attackObject.active = temp;
		// Entries flagged shootAttack broadcast fire to the attack object and its children once it
		// is active.
		if(attacks[attackIndex].shootAttack == temp)
		    attacks[attackIndex].attackObject.BroadcastMessage("fire");
	}
	
	void deactivateAttack()
	{
		Attack[] attackList = (Attack[]) attacks;
		for (int i = 0; i < attackList.Length; i++)
		{
			Attack attackEntry = attackList[i];
			attackEntry.attackObject.active = false;
		}
		energyFoot.renderer.enabled = false;
	}
	
	public override void Update()
	{
	    bool temp = true;
		if(attacking == temp)
		{
		    if(attackIndex == 3)
		    {
		        // During the spin, the look rotation is reset and the enemy is driven forward at
		        // attackSpeed on every frame of the attack, including its delay and pause.
		        enemy.resetLookRotation();
		        enemy.setFinalDirectionBuffer(new Vector3(0, -0.5f, attacks[attackIndex].attackSpeed));
		    }
			if(attacks[attackIndex].attackObject.active == false && (attackTimer >= attacks[attackIndex].attackDelay && attackTimer <= attacks[attackIndex].attackDelay + attacks[attackIndex].attackDuration) )
			{
				activateAttack();
			}
			if( attacks[attackIndex].attackObject.active == temp && !(attackTimer <= attacks[attackIndex].attackDelay+attacks[attackIndex].attackDuration))
			{
				deactivateAttack();
			}
			if(attackTimer >= attacks[attackIndex].attackDelay + attacks[attackIndex].attackDuration+attacks[attackIndex].attackPause)
			{
				enemy.activateBrain();
				attackTimer = 0;
				attacking = false;
				deactivateAttack();
			}
			attackTimer += Time.deltaTime;
		}
		// The cooldown timer runs every frame, whether or not an attack is in progress.
		spinCoolDownTimer += Time.deltaTime;
	}
	
	public override void Main()
	{
	}
}
