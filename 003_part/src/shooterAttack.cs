/*
 * Fires a shooter enemy's cannons and reloads them when all are empty. attack() runs when the
 * target is in range and faced. It picks a cannon with ammunition, plays its animation and lets
 * Update send fire once the delay passes. With no cannon loaded, it plays the reload sound and
 * calls reload. Reloading turns attacking off and tells every attack object to reload, and Update
 * hands control back through activateBrain after just over one second. The shoot flag makes each
 * attack send fire at most once.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
[RequireComponent(typeof(Attack))]
public class shooterAttack : baseAttack
{
	enemyBase enemy;
	/// <summary>
	/// True from the frame fire is sent until the timing window closes or the attack ends.
	/// </summary>
	bool shoot = false;
	bool attacking = false;
	bool reloading = false;
	float attackTimer = 0;
	float reloadTimer = 0;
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
		resetObject();
	}
	
	public override void  OnEnable()
	{
	}
	
	public override void resetObject()
	{
		shoot = false;
		attacking = false;
		reloading = false;
		attackTimer = 0;
		reloadTimer = 0;
	}
	
	public override bool attack()
	{
		if (enemy.getTargetDistance() <= attackDistance && enemy.getTargetSight() >= enemy.getSight())
		{
			// Starts at -1; after the loop it is the last cannon with ammunition.
			shoot = false;
			attackTimer = 0;
			attacking = true;
			attackIndex = -1;
			Attack[] attackList = (Attack[]) attacks;
			for (int i = 0; i < attackList.Length; i++)
			{
				Attack attackEntry = attackList[i];
				// Entries without a cannon component are skipped.
				if (attackEntry)
				{
					cannon script = (cannon) attackEntry.attackObject.GetComponent(typeof(cannon));
					if (script)
					{
						if (script.attackAmunition > 0)
						{
							attackIndex = i;
						}
					}
				}
			}
			// When no cannon has ammunition left, the attack turns into a reload.
			if (attackIndex == -1)
			{
			    enemy.sManager.playSound("reload");
				reload();
			}
			else
			{
				 enemy.aManager.playAnimation(attacks[attackIndex].attackName);
			}
			// Returns true for a reload as well as for a shot.
			return true;
		}
		return false;
	}
	
	void reload()
	{
		attacking = false;
		reloading = true;
		reloadTimer = 0;
		 enemy.aManager.playAnimation("reload");
		Attack[] attackList = (Attack[]) attacks;
		for (int i = 0; i < attackList.Length; i++)
		{
			Attack attackEntry = attackList[i];
			// Every entry's attackObject is sent a reload message with argument 1.
			attackEntry.attackObject.SendMessage("reload", 1);
		}
	}
	
	public override void angry()
	{
	}
	
	/// <summary>
	/// abortAttack leaves shoot and reloading unchanged.
	/// </summary>
	public override void  abortAttack()
	{
		attackTimer = 0;
		attacking = false;
	}
	
	void activateAttack()
	{
		shoot = true;
		enemy.sManager.playSound("shoot");
		attacks[attackIndex].attackObject.SendMessage("fire");
	}
	
	void deactivateAttack()
	{
		shoot = false;
	}
	
	public override void Update()
	{
		bool temp = true;	
		if(attacking == temp)
		{
			if(shoot == false && (attackTimer >= attacks[attackIndex].attackDelay && attackTimer <= attacks[attackIndex].attackDelay + attacks[attackIndex].attackDuration) )
			{
				activateAttack();
			}
			if(shoot ==temp && !(attackTimer <= attacks[attackIndex].attackDelay+attacks[attackIndex].attackDuration))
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
		if(reloading ==temp)
		{
			// The reload ends on the first frame after reloadTimer passes 1 second, because the
			// timer is checked before it is increased.
			if(reloadTimer > 1)
			{
				enemy.activateBrain();
				reloading = false;
			}
			reloadTimer += Time.deltaTime;
		}
	}
	
	public override void Main()
	{
	}
}
