using UnityEngine;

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
	
}
