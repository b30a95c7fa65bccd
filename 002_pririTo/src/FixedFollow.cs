/*
 * Copies selected position axes from sourceTransform onto targetTransform (this transform by
 * default) once per frame. updateType chooses Update or LateUpdate. LateUpdate runs after every
 * Update, so it picks up movement the source made that same frame.
 */
using UnityEngine;

public class FixedFollow : MonoBehaviour 
{
        
    public Transform sourceTransform;
    public Transform targetTransform;
       
    public bool followX;
    public bool followY;
    public bool followZ;
    
    public enum uType
    {
        UPDATE,
        LATEUPDATE
    }
    
    public uType updateType;         
          
    void Start ()
    {
        DiagnosticManager.StartBegin(this);
        if(targetTransform == null)
        {
            targetTransform = transform;
        }
        DiagnosticManager.StartEnd(this);
    }
    
    void Update()
    {
		if(updateType == uType.UPDATE){
			updatePosition();
		}
    }
    
    void LateUpdate()
    {
          if(updateType == uType.LATEUPDATE){
				updatePosition();
		  }
    }
	
	void updatePosition(){
        // Each axis rebuilds the vector from the target's current position, so unfollowed axes
        // keep their values and earlier writes in this method are kept.
        if(followX)
        {
            targetTransform.position = new Vector3(
                sourceTransform.position.x, 
                targetTransform.position.y, 
                targetTransform.position.z);
        }
        if(followY)
        {
            targetTransform.position = new Vector3(
                targetTransform.position.x, 
                sourceTransform.position.y, 
                targetTransform.position.z);
        }
        if(followZ)
        {
            targetTransform.position = new Vector3(
                targetTransform.position.x, 
                targetTransform.position.y, 
                sourceTransform.position.z);
        }
	}
}
