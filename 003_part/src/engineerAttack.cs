/*
 * Runs an enemy's melee attack by timing one of three attack objects through delay, active and
 * pause phases. Awake caches the enemyBase. attack() checks range and facing, picks one of the
 * first three entries of attacks at random and plays its animation. Update then advances
 * attackTimer, switches the chosen attackObject on inside the delay-to-delay-plus-duration window
 * and off after it, and hands control back with activateBrain once the pause also ends.
 * abortAttack and OnEnable switch every attack object off.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
[RequireComponent(typeof(Attack))]
public class engineerAttack : baseAttack
{
	enemyBase enemy;
	bool attacking = false;
	/// <summary>
	/// Seconds since the current attack began; only Update advances it, and only while attacking is
	/// true.
	/// </summary>
	float attackTimer = 0;
	int attackIndex = 0;
	public Attack[] attacks;
	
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
	
	public override bool attack()
	{
		// The attack starts only when the target is within attackDistance and getTargetSight is at
		// least the enemy's getSight threshold; otherwise it returns false and changes no state.
		if (enemy.getTargetDistance() <= attackDistance && enemy.getTargetSight() >= enemy.getSight())
		{
			attackTimer = 0;
			attacking = true;
			// Integer Random.Range excludes its upper bound, so the index is 0, 1 or 2, and
			// attacks needs at least three entries.
			attackIndex = Random.Range(0, 3);
			 enemy.aManager.playAnimation(attacks[attackIndex].attackName);
			return true; }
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
		attacks[attackIndex].attackObject.SetActiveRecursively(true);
	}
	
	void deactivateAttack()
	{
		Attack[] attackList = (Attack[]) attacks;
		for (int i = 0; i < attackList.Length; i++)
		{
			Attack attackEntry = attackList[i];
			attackEntry.attackObject.SetActiveRecursively(false);
		}
	}
	
	public override void Update()
	{
		bool temp = true;	
		if(attacking == true)
		{
			// Example: with attackDelay 0.2 and attackDuration 0.3, the object is switched on
			// during the first frame whose timer lies in [0.2, 0.5].
			if( attacks[attackIndex].attackObject.active == false && (attackTimer >= attacks[attackIndex].attackDelay && attackTimer <= attacks[attackIndex].attackDelay + attacks[attackIndex].attackDuration) )
			{
				activateAttack();
			}
			if( attacks[attackIndex].attackObject.active == temp && !(attackTimer <= attacks[attackIndex].attackDelay+attacks[attackIndex].attackDuration))
			{
				deactivateAttack();
			}
			// After delay + duration + pause (for example 0.2 + 0.3 + 0.4 = 0.9 s) the attack ends
			// and the enemy's brain takes over again.
			if(attackTimer >= attacks[attackIndex].attackDelay + attacks[attackIndex].attackDuration+attacks[attackIndex].attackPause)
			{
				enemy.activateBrain();
				attackTimer = 0;
				attacking = false;
				deactivateAttack();
			}
			// The timer grows after the checks, so the first frame of an attack is tested at 0.
			attackTimer += Time.deltaTime;
		}		
	}
	
	public override void Main()
	{
	}
}
