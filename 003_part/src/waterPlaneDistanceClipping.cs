/*
 * Toggles "waterPlane"-tagged objects by horizontal distance from a target transform, which
 * defaults to the main camera. It checks one object per frame in rotation against a fixed 125-unit
 * range.
 */
using UnityEngine;

public class waterPlaneDistanceClipping : MonoBehaviour {
 private globals global;
 public  Transform targetTransform;
 private  GameObject[] waterObjects;
 private int objectIndex = 0;
 private  float nearPlane = 0;
 private  float farPlane = 0;

 public virtual void Start() {
  DiagnosticManager.StartBegin(this);

  /*
   * Grab our globals script/object
   */
  GameObject gObj = GameObject.FindWithTag("globals");
  global = gObj.GetComponent("globals") as globals;

  /*
   * Setup our distance variables and target objects
   */ 
  waterObjects = GameObject.FindGameObjectsWithTag("waterPlane");
  // With no water objects, targetTransform stays unset, and Update's identical guard skips all
  // work.
  if(waterObjects != null && waterObjects.Length > 0) {
   objectIndex = 0;
   farPlane = 125;
   if(targetTransform == null)
    targetTransform = GameObject.FindWithTag("MainCamera").transform;
  }
  DiagnosticManager.StartEnd(this);
 }

 public virtual void Update() {
  bool boolPass = true;
  if(waterObjects != null && waterObjects.Length > 0) {
   if(waterObjects[objectIndex]) {
    /*
     * Setup our change vector which is the distance between the 2 objects
     */
    var diffVec = targetTransform.position;
    // Copying the object's height onto the target removes vertical separation. A camera at
    // (0,50,0) and water at (100,0,0) are 100 apart, which stays within 125.
    diffVec.y = waterObjects[objectIndex].transform.position.y;
    float objectDistance = (waterObjects[objectIndex].transform.position - diffVec).magnitude;

    /*
     * Check if we are outside of our far plane
     */
    if(objectDistance > farPlane) {
     if(waterObjects[objectIndex].active == boolPass) 
      waterObjects[objectIndex].SetActiveRecursively(false);
    } else if(!waterObjects[objectIndex].active) 
     waterObjects[objectIndex].SetActiveRecursively(true);
   }
   // Checking one object per frame means each of n objects is checked every n frames.
   objectIndex++;
   
   if(objectIndex >= waterObjects.Length)
    objectIndex = 0;
  }
 }

 public virtual void Main () {
  
 }
}
