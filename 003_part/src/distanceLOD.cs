/*
 * Switches between a high-detail and a low-detail object by enabling exactly one of their two
 * renderers. Nothing here measures distance, so callers decide when to switch.
 */
using UnityEngine;

[System.Serializable]
public class distanceLOD :  MonoBehaviour
{		
	public Transform playerObject;
	public GameObject highPolyObject;
	public GameObject lowPolyObject;
	
	public void  showLowPoly (){
		highPolyObject.renderer.enabled = false;
		lowPolyObject.renderer.enabled = true;
	}
	
	public void  showHighPoly (){
		highPolyObject.renderer.enabled = true;
		lowPolyObject.renderer.enabled = false;
	}
}
