/*
 * Turns grass-tagged objects on or off by squared distance to a target transform, which defaults
 * to the main camera. It checks up to 600 per frame, or 1000 at render detail 5. Below render
 * detail 3 the component removes itself. The cutoff is computed once in Start from the far
 * clipping plane, so later plane changes do not move it.
 */
using UnityEngine;

[System.Serializable]
public class grassDistanceClipping :   MonoBehaviour
{		
	globals global  ;
	
	public Transform targetTransform;
	
	GameObject [] grassObjects;
	int objectIndex;
	
	float farPlaneSq;
	int grassObjectsPerFrame;
	
	int [] clippingPlaneDivision;
	
	public void  Start (){
		// Both values become 2 after the int casts below, so every entry divides the plane by 2.
		float low = 2.55f;
		float high = 2.2f;
		
		DiagnosticManager.StartBegin(this);
		GameObject globalsObject = GameObject.FindWithTag("globals");
		global = globalsObject.GetComponent("globals") as globals;		
		
		if ( lodInfo.getRenderDetail() < 3 ){			
			Destroy(this);
		} else {
			clippingPlaneDivision = new int[6];
			clippingPlaneDivision [0] = (int)low;
			clippingPlaneDivision [1] = (int)low;
			clippingPlaneDivision [2] = (int)low;
			clippingPlaneDivision [3] = (int)low;
			clippingPlaneDivision [4] = (int)low;
			clippingPlaneDivision [5] = (int)high;						
			grassObjects = GameObject.FindGameObjectsWithTag("grass");
			print("grassObjects: "+grassObjects.Length);
			objectIndex = 0;						
			// The value is rounded, then squared, so it can be compared with sqrMagnitude without
			// a square root: a far plane of 100 gives 50, then 2500. A getRenderDetail() above 5
			// would fall outside the six entries.
			farPlaneSq = Mathf.Round(global.farClippingPlane/clippingPlaneDivision[lodInfo.getRenderDetail()]);
			farPlaneSq = farPlaneSq*farPlaneSq;			
			if ( targetTransform == null ){ targetTransform = GameObject.FindWithTag("MainCamera").transform; }			
			grassObjectsPerFrame = grassObjects.Length;
			// The first pass covers all grass objects before the per-frame budget is set.
			clipRenderableObjects();
			
			grassObjectsPerFrame = 600;
			if(lodInfo.getRenderDetail() == 5)
			{
				grassObjectsPerFrame = 1000;
			}
			if( grassObjectsPerFrame > grassObjects.Length ){
				grassObjectsPerFrame = grassObjects.Length;
			}
			DiagnosticManager.StartEnd(this);			
		}
	}
	
	void clipRenderableObjects(){
		bool activeBool = true;
		for( var counter  =  0;  counter  <  grassObjectsPerFrame;  counter++)
		{			
			if ( objectIndex < grassObjects.Length ){
				// A destroyed object fails this test and is skipped. A distance equal to the
				// cutoff counts as near.
				if ( grassObjects[objectIndex] as GameObject ){
					float dist = (grassObjects[objectIndex].transform.position-targetTransform.position).sqrMagnitude;
					if ( dist > farPlaneSq ){						
						if ( grassObjects[objectIndex].active == activeBool ){ grassObjects[objectIndex].active = false; }
					} else {
						if ( !grassObjects[objectIndex].active ){ grassObjects[objectIndex].active = true; }
					}
				}
			}			
			objectIndex++;
		}
		if( objectIndex >= grassObjects.Length ){
			objectIndex = 0;
		}
	}
	
	public void  Update (){
		clipRenderableObjects();
	}
}
