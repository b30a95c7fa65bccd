/*
 * Plain data component holding an attack's name, shoot flag, timing values and linked object.
 */
using UnityEngine;

public class Attack : MonoBehaviour {
	
	public string attackName;
	public bool shootAttack;
	public float attackDelay;
	public float attackPause;
	public float attackSpeed;
	public float attackDuration;
	
	public GameObject attackObject;
}
