/*
 * Runs a single melee attack object for a pusher enemy, using delay, duration and pause fields set
 * in the inspector instead of an Attack array. attack() starts when the target is in range and
 * faced. With kicker set, it picks the kick or the attack animation at even odds and leaves
 * attackDelay at 0.25 or 0.15 respectively. Update turns attackObject on during the delay window
 * and off after it, and calls activateBrain once the pause ends.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class pusherAttack : baseAttack
{
	enemyBase enemy;
	public GameObject attackObject;
	public bool kicker = false;
	bool attacking;
	public float attackPause;
	public float attackDelay;
	public float attackDuration;
	float attackTimer;

	public override void Awake()
	{
		enemy = (enemyBase) gameObject.GetComponent(typeof(enemyBase));
		enemy.ignoreSelfCollision();
	}
	
	public override void Start()
	{
		attackDistanceBase = attackDistance;
		attackObject.active = false;
		resetObject();
	}
	
	public override void  OnEnable()
	{
		deactivateAttack();
	}
	
	public override void resetObject()
	{
		attacking = false;
		attackTimer = 0;
	}
	
	public override void addAttackDistance(float dist)
	{
		// Adds to the current attackDistance, so repeated calls accumulate; attackDistanceBase
		// keeps the value recorded in Start.
		attackDistance += dist;
	}
	
	public override bool attack()
	{
	    bool temp = true;	
		if (enemy.getTargetDistance() <= attackDistance && enemy.getTargetSight() >= enemy.getSight())
		{
			attackTimer = 0;
			attacking = true;
			if(kicker == temp)
			{
				// Random.value above 0.5 selects the kick, about half the time.
				if(Random.value > 0.5f)
				{
					attackDelay = 0.165f;
					attackDelay = 0.25f;
					enemy.aManager.playAnimation("kick");
				}
				else
				{
					attackDelay = 0.1f;
					attackDelay = 0.15f;
					enemy.aManager.playAnimation("attack");
				}
			}
			else
			{
				// Non-kickers keep the attackDelay set in the inspector.
				enemy.aManager.playAnimation("attack");
			}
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
		attackObject.active = true;
	}
	
	void deactivateAttack()
	{
		attackObject.active = false;
	}
	
	public override void Update()
	{
		bool temp = true;	
		if(attacking == temp)
		{
			if( attackObject.active == false && (attackTimer >= attackDelay && attackTimer <= attackDelay + attackDuration) )
			{
				activateAttack();
			}
			if( attackObject.active == temp && !(attackTimer <= attackDelay+attackDuration))
			{
				deactivateAttack();
			}
			// Example: attackDelay 0.15, attackDuration 0.2 and attackPause 0.5 free the enemy
			// after 0.85 s.
			if(attackTimer >= attackDelay + attackDuration+attackPause)
			{
				enemy.activateBrain();
				attackTimer = 0;
				attacking = false;
				deactivateAttack();
			}
			attackTimer += Time.deltaTime;
		}		
	}
}
