/*
 * Controls an explosive enemy that panics near the target and later blows up. attack() detonates
 * at once if these all hold: more than 3 seconds have passed, the target is within explodeDistance
 * and faced, the player's gameplay mode is not -1, and the game is not paused. Otherwise, in
 * attack range, it starts the panic run once. Update explodes on its own once explodeTimer reaches
 * explodeIn while the target is more than 3 away, and repeats the attack sound at random. Setting
 * exploded stops all further action.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class tntAttack : baseAttack
{
	globals global;
	enemyBase enemy;
	public float explodeDistance = 0;
	/// <summary>
	/// Random fuse of 2 to 5 seconds, counted only while panicking.
	/// </summary>
	float explodeIn;
	float explodeTimer = 0;
	float saveExplodeTimer;
	bool exploded = false;
	bool attacking = false;
	float attackSoundDelay;
	float attackSoundTime;

	public override void Awake()
	{
		enemy = (enemyBase) gameObject.GetComponent(typeof(enemyBase));
		enemy.ignoreSelfCollision();
	}
	
	public override void Start()
	{
		GameObject temp = GameObject.FindWithTag("globals");
		global = (globals) temp.GetComponent("globals");
		attackDistanceBase = attackDistance;
		explodeIn = Random.Range(2.0f, 5.0f);
		// Each instance gets up to 2 extra units of attack distance, added after
		// attackDistanceBase was recorded.
		attackDistance += Random.Range(0, 2.0f);
		attackSoundDelay = Random.Range(2.0f, 3.5f);
		resetObject();
	}
	
	public override void resetObject()
	{
		// Only the fuse resets; exploded, attacking and saveExplodeTimer keep their values.
		explodeTimer = 0;
	}
	
	public override bool attack()
	{
		if(!exploded)
		{
			if (saveExplodeTimer > 3 && enemy.getTargetDistance() <= explodeDistance && enemy.getTargetSight() >= enemy.getSight() && global.playerCtrl.getGameplayMode() != -1 && !global.gamePause)
			{
				enemy.internalExplode();
				exploded = true;
				return true;
			}
			else if(!attacking && enemy.getTargetDistance() <= attackDistance && enemy.getTargetSight() >= enemy.getSight())
			{
				enemy.setEnemySpeed(2.65f);
			     enemy.aManager.playAnimation("panik");
			     enemy.sManager.playSound("attack");
			     attackSoundTime = Time.time;
				 attacking = true;
				 gameObject.layer = 25;
			}
		}
		// Returns false after starting the panic run; only a detonation returns true.
		return false;
	}
	
	/// <summary>
	/// abortAttack does nothing, so the panic run and the fuse continue.
	/// </summary>
	public override void  abortAttack()
	{
	}
	
	public override void Update()
	{
	    bool temp = true;
		if(!exploded)
		{
			if(explodeTimer >= explodeIn && enemy.getTargetDistance() > 3)
			{
				enemy.internalExplode();
				exploded = true;
			}
			if(attacking == temp)
			{
			    // Once attackSoundDelay has passed since the last sound, each frame has a 75%
			    // chance to play it again.
			    if(Time.time > attackSoundTime + attackSoundDelay && Random.value > 0.25f)
			    {
			        attackSoundTime = Time.time;
			        enemy.sManager.playSound("attack");
			    }
				explodeTimer += Time.deltaTime;
			}
			saveExplodeTimer += Time.deltaTime;
		}
	}
}
