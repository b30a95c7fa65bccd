/*
 * Holds a killAnimation value and records the object's starting rotation at Start.
 */
using UnityEngine;

public class trimmKiller : MonoBehaviour
{

	public int killAnimation;
	public Quaternion baseRotation;
	
	public void Start () {
		baseRotation=transform.rotation;
	}
		
}
