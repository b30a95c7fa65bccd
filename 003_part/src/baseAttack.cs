using UnityEngine;
using System.Collections;

/// <summary>
/// Base attack with a distance that can be changed and restored; attack() does nothing by default.
/// </summary>
public class baseAttack : MonoBehaviour 
{
	public float attackDistance;
	public float attackDistanceBase;
	
	public virtual bool attack()
	{return false;}
	
	public virtual void setAttackDistance(float dist)
	{attackDistance=dist;}
	
	public virtual float getAttackDistance( )
	{return attackDistance;}
	
	/// <summary>
	/// Restores the distance set in the inspector after setAttackDistance changed it.
	/// </summary>
	public virtual void resetAttackDistance(){attackDistance = attackDistanceBase;}
	
	public virtual void addAttackDistance(float dist){}
	
	// Unity messages and the messages enemyBase and the player send to the attack; each attack
	// overrides those it answers.
	public virtual void Awake(){}
	public virtual void Start(){}
	public virtual void OnEnable(){}
	public virtual void Update(){}
	public virtual void Main(){}
	public virtual void resetObject(){}
	public virtual void angry(){}
	public virtual void abortAttack(){}
	public virtual void grabDefeat(){}
	public virtual IEnumerator fallImpact(){yield break;}
}
