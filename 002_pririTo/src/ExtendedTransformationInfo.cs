/*
 * Holds per-prefab layout values; GridView reads position x as the horizontal placement and
 * position y as the vertical space the object takes.
 */
using UnityEngine;
using pririTo;

public class ExtendedTransformationInfo : MonoBehaviour {
		
	public Vector3 position;
	public Vector3 rotation;
	public Vector3 scale;
	
	public Vector3 getPosition(){
		return position;
	}
	
	public Vector3 getRotation(){
		return rotation;
	}
	
	public Vector3 getScale(){
		return scale;
	}
	
}
