/*
 * Spins the object every LateUpdate at the given degrees per second on each axis.
 */
using UnityEngine;

[System.Serializable]
public class lateAutoRotationXYZ : MonoBehaviour {
    		
	public float rotationX;
	 
	public float rotationY;
	 
	public float rotationZ;
	 
	 
	public void  LateUpdate (){
		transform.Rotate (new Vector3(rotationX,rotationY,rotationZ) * Time.deltaTime);	 	
	}
}
