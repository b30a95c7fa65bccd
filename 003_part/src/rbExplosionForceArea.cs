/*
 * After a 0.05-second delay, pushes every rigidbody whose collider lies within exRadius away from
 * this point with AddExplosionForce plus upPower lift. It then destroys its own GameObject, so it
 * fires once.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class rbExplosionForceArea : MonoBehaviour
{
	public float exRadius;
	public float exPower;
	public float upPower = 0.5f;
	
	public IEnumerator Start()
	{
		yield return new WaitForSeconds(0.05f);
		
		Collider[] colliders = Physics.OverlapSphere(transform.position, exRadius);
	    foreach(Collider col in colliders)
	    {
	    	if(!col) continue;
	    	if(col.rigidbody) col.rigidbody.AddExplosionForce(exPower, transform.position, exRadius, upPower);
	    }
	    
		Destroy(gameObject);
	}
}
