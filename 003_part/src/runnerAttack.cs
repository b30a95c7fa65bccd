/*
 * Runs a runner enemy's two attacks: a close hit when the target is under 1.25 away, and a charge
 * from further out that drives the enemy forward. attack() picks index 1 or 0, moves the charging
 * enemy onto layer 25 and plays sound and animation; index -1 means no attack was chosen. Update
 * times the chosen attackObject through delay, duration and pause. For the charge it also aborts
 * in three cases: the forward ray finds nothing within 2 units, the target comes within 1.2 before
 * the delay ends, or the enemy's velocity drops below 3 inside the active window. The last case
 * also calls backHit.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
[RequireComponent(typeof(Attack))]
public class runnerAttack : baseAttack
{
	enemyBase enemy;
	bool attacking = false;
	float attackTimer = 0;
	int attackIndex = 0;
	int layerMask = 4096;
	public Attack[] attacks;
	/// <summary>
	/// Child transform rays/rayForward, found in Start; the charge's forward ray is cast from it.
	/// </summary>
	Transform rayForward;
	public RaycastHit hit;
	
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
		
		rayForward = transform.Find("rays/rayForward");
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
		// -1 marks that no attack was chosen. The value stays -1 when the target is close but
		// sight is below 0.6, or when the target is out of range.
		attackIndex = -1;
		// Under 1.25 units the close hit is the only option, and its sight threshold is a fixed
		// 0.6 instead of getSight.
		if (enemy.getTargetDistance() < 1.25f)
		{
			if (enemy.getTargetSight() >= 0.6f)
			{
				attackTimer = 0;
				attacking = true;
				attackIndex = 1;
				enemy.sManager.playSound("attack");
			}
		}
		else if (enemy.getTargetDistance() <= attackDistance && enemy.getTargetSight() >= enemy.getSight())
		{
			attackTimer = 0;
			attacking = true;
			attackIndex = 0;
			// The charge moves the enemy onto layer 25; deactivateAttack sets it back to 15.
			gameObject.layer = 25;
			enemy.sManager.playSound("attack");
		}
		if (attackIndex == 0)
		{
			// The charge plays preAttack first and queues the attack animation to follow it.
			enemy.aManager.playAnimation("preAttack");
			enemy.aManager.queueAnimation(attacks[attackIndex].attackName);
			return true;
		}
		else if (attackIndex == 1)
        {
            enemy.aManager.playAnimation(attacks[attackIndex].attackName);
			return true;
        }
		return false;
	}
	
	public override void  abortAttack()
	{
		attackTimer = 0;
		attacking = false;
		deactivateAttack();
	}
	
	void activateAttack()
	{
		attacks[attackIndex].attackObject.active= true;
	}
	
	void deactivateAttack()
	{
		Attack[] attackList = (Attack[]) attacks;
		for (int i = 0; i < attackList.Length; i++)
		{
			Attack attackEntry = attackList[i];
			attackEntry.attackObject.active = false;
		}
		gameObject.layer = 15;
	}
	
	public override void Update()
	{
	    bool temp = true;
		if(attacking == temp)
		{
		    if(attacks[attackIndex].attackObject.active == temp && attackIndex == 0)
            {
                // While the charge object is active, a ray along rayForward that hits nothing
                // within 2 units ends the attack and returns control to the brain. The direction
                // buffer is still set on that frame.
                if (!Physics.Raycast(rayForward.position, rayForward.forward, out hit, 2))
                {
                    abortAttack();
                    enemy.activateBrain();
                }
                enemy.setFinalDirectionBuffer(new Vector3(0, -0.5f, attacks[attackIndex].attackSpeed));
            }
            // Before the charge's delay has elapsed, a target closer than 1.2 cancels it.
            if(attackIndex == 0 && !(attackTimer >= attacks[attackIndex].attackDelay))
            {
                if (enemy.getTargetDistance() < 1.2f)
                {
                    abortAttack();
                    enemy.activateBrain();
                }
            }
			if(attacks[attackIndex].attackObject.active == false && (attackTimer >= attacks[attackIndex].attackDelay && attackTimer <= attacks[attackIndex].attackDelay + attacks[attackIndex].attackDuration) )
			{
				activateAttack();
			}
			// From 0.1 s after the delay until the end of the duration, a charge moving slower
			// than 3 counts as stopped: it aborts and calls backHit. Example: delay 0.3 and
			// duration 1 check the speed between 0.4 and 1.3 s.
			if(attackTimer >= attacks[attackIndex].attackDelay + 0.1f && attackTimer <= attacks[attackIndex].attackDelay + attacks[attackIndex].attackDuration && enemy.getEnemyVelocity() < 3 && attackIndex == 0)
			{
			    abortAttack();
				enemy.backHit();
			}
			if( attacks[attackIndex].attackObject.active == temp && !(attackTimer <= attacks[attackIndex].attackDelay+attacks[attackIndex].attackDuration))
			{
				deactivateAttack();
			}
			if(attackTimer >= attacks[attackIndex].attackDelay + attacks[attackIndex].attackDuration+attacks[attackIndex].attackPause)
			{
				// The end of the attack goes through abortAttack, which also restores layer 15.
				abortAttack();
				enemy.activateBrain();
			}
			attackTimer += Time.deltaTime;
		}		
	}
	
	public override void Main()
	{
	}
}
