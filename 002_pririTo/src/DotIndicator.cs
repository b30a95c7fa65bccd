/*
 * Places dot markers evenly between two transforms and moves one highlighted dot among them.
 * createIndicator rebuilds everything, so setActiveDot works only after it and only with an index
 * below the count.
 */
using UnityEngine;
using pririTo;

public class DotIndicator : MonoBehaviour {
	
	public GameObject defaultObjectType;
	public GameObject activeObjectType;
	
	public Transform startTransform;
	                                       
	public Transform endTransform;
	
	public Vector3 localScale;
	
	public Transform parentObject;
	
	private GameObject[] defaultObjects;
	private Vector3[] segmentPositions;
	
	private GameObject activeObject;
	
	public void createIndicator(int count){
		destroyIndicator();
		
		defaultObjects = new GameObject[count];
		
		// A single dot goes at the midpoint of start and end rather than on a segment.
		if(count == 1){
			segmentPositions = new Vector3[1];
			segmentPositions[0] = hlpManager.vector.getCenterPoint(startTransform.localPosition,endTransform.localPosition);
		}else{
			segmentPositions = hlpManager.vector.startEndVectorToSegmentedPositionArray(startTransform.localPosition,endTransform.localPosition,count);
		}
		
		for (int i = 0; i < count; i++)
		{
			defaultObjects[i] = Instantiate( defaultObjectType) as GameObject;
			defaultObjects[i].transform.parent = parentObject;
			defaultObjects[i].transform.localPosition = segmentPositions[i];
			defaultObjects[i].transform.localScale = localScale;
		}
		
		// The highlighted dot starts on the first position.
		activeObject = Instantiate( activeObjectType) as GameObject;
		activeObject.transform.parent = parentObject;
		activeObject.transform.localPosition = segmentPositions[0];
		activeObject.transform.localScale = localScale;
	}
	
	
	public void setActiveDot(int index){
		activeObject.transform.localPosition = segmentPositions[index];
	}
	
	public void destroyIndicator(){
		// The highlighted dot is destroyed only when default dots existed.
		if(defaultObjects != null && defaultObjects.Length > 0){
			for (int i = 0; i < defaultObjects.Length; i++)
			{
				Destroy(defaultObjects[i]);
			}
			
			Destroy(activeObject);
		}
	}
}
