/*
 * Activates halo-tagged objects within the near clipping plane's distance of a target transform
 * (the main camera by default) and deactivates the rest, checking 15 per frame in turn.
 */
using UnityEngine;

[System.Serializable]
public class haloDistanceClipping :   MonoBehaviour
{			
	globals global;
	
	public Transform targetTransform;
	
	GameObject[] lightObjects;
	
	int objectIndex;
	
	float nearPlane;
	float farPlane;
	
	public void  Start (){
		DiagnosticManager.StartBegin(this);
		GameObject globalsObject = GameObject.FindWithTag("globals");
		global = globalsObject.GetComponent("globals") as globals;		
		
		lightObjects = GameObject.FindGameObjectsWithTag("halo");
		
		objectIndex = 0;
	
		// The cutoff is global.nearClippingPlane, read once here, so later plane changes are not
		// picked up.
		farPlane = global.nearClippingPlane;
		
		if ( targetTransform == null ){ targetTransform = GameObject.FindWithTag("MainCamera").transform; }		
		DiagnosticManager.StartEnd(this);
	}
	
	public void  Update (){
		bool activeBool = true;
		if( lightObjects != null && lightObjects.Length > 0 )	{						
			// The budget is fixed at 15 per frame. With 40 halos, a full sweep takes three frames;
			// the last covers 30 to 39 and skips 40 to 44 before the wrap.
			for( var counter  =  0;  counter  <  15 ;  counter++)
			{			
				if ( objectIndex < lightObjects.Length && lightObjects[objectIndex]){
					float dist = (lightObjects[objectIndex].transform.position-targetTransform.position).magnitude;
					
					if( dist > farPlane ){						
						if ( lightObjects[objectIndex].active == activeBool ){ lightObjects[objectIndex].SetActiveRecursively(false); }
					} else {
						if ( !lightObjects[objectIndex].active ){ lightObjects[objectIndex].SetActiveRecursively(true); }
					}
				}
				
				objectIndex++;
			}
			
			if( objectIndex >= lightObjects.Length ){
				objectIndex = 0;
			}
		}
	}
}
