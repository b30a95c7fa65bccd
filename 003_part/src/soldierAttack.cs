/*
 * Runs a soldier enemy's attacks: one of two melee entries chosen at random, or a spin attack that
 * moves and rotates the enemy. attack() tries melee first, with its range randomly widened by up
 * to 0.25. It then tries the spin, which needs the target under 2.5, at least 10 seconds since the
 * last spin and a roll below spinValue. Update times the chosen attack object through delay,
 * duration and pause. When entry 1 is switched on, it is sent instObject with its own transform.
 * After the spin ends, stoneEnemyHard(2.5f) is called on the enemy.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
[RequireComponent(typeof(Attack))]
public class soldierAttack : baseAttack
{
	enemyBase enemy;
	bool attacking = false;
	float attackTimer = 0;
	int attackIndex = 0;
	public float spinValue;
	/// <summary>
	/// Time.time of the last spin. Because it starts at 0, the first spin becomes possible once
	/// Time.time exceeds 10.
	/// </summary>
	float spinCoolDown = 0;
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
		// Example: an attackDistance of 1.5 gives a melee range between 1.5 and 1.75, rolled again
		// on each call.
		float tempDis = attackDistance + Random.Range(0, 0.25f);
		if (enemy.getTargetDistance() <= tempDis && enemy.getTargetSight() >= enemy.getSight())
		{
			attackTimer = 0;
			attacking = true;
			// Random.Range(0, 2) yields 0 or 1, so index 2 is reachable only through the spin.
			attackIndex = Random.Range(0, 2);
			 enemy.aManager.playAnimation(attacks[attackIndex].attackName);
			return true;
		}
		else if(enemy.getTargetDistance() < 2.5f && enemy.getTargetSight() >= enemy.getSight() && Time.time > spinCoolDown + 10 && Random.value < spinValue)
		{
		    attackTimer = 0;
			attacking = true;
			attackIndex = 2;
			 enemy.aManager.playAnimation(attacks[attackIndex].attackName);
			 enemy.omitAttackSound = true;
			 enemy.sManager.playSound("swirl");
			 spinCoolDown = Time.time;
			return true;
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
		if(attackIndex == 1 && attacks[attackIndex].attackObject.active == temp)
		    attacks[attackIndex].attackObject.SendMessage("instObject", attacks[attackIndex].attackObject.transform);
	}
	
	void deactivateAttack()
	{
		Attack[] attackList = (Attack[]) attacks;
		for (int i = 0; i < attackList.Length; i++)
		{
			Attack attackEntry = attackList[i];
			attackEntry.attackObject.active = false;
		}
	}
	
	public override void Update()
	{
		bool temp = true;	
		if(attacking == temp)
		{
			if(attacks[attackIndex].attackObject.active == false && (attackTimer >= attacks[attackIndex].attackDelay && attackTimer <= attacks[attackIndex].attackDelay + attacks[attackIndex].attackDuration) )
			{
				activateAttack();
			}
			if( attacks[attackIndex].attackObject.active == temp && attackIndex == 2)
			{
				// While the spin object is active, the enemy moves forward at attackSpeed and
				// turns 1000 degrees per second about its up axis, about 16.7 degrees per frame at
				// 60 frames per second.
				enemy.setFinalDirectionBuffer(new Vector3(0, -0.5f, attacks[attackIndex].attackSpeed));
				transform.Rotate(0, -1000 * Time.deltaTime, 0);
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
				if(attackIndex == 2)
				    enemy.stoneEnemyHard(2.5f);
			}
			attackTimer += Time.deltaTime;
		}		
	}
	
	public override void Main()
	{
	}
}
