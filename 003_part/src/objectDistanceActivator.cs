/*
 * Turns "cMine"-tagged objects on or off by distance from a target transform, which defaults to
 * the main camera, checking a batch each frame in round-robin order.
 */
using UnityEngine;

public class objectDistanceActivator : MonoBehaviour {
 private globals global;
 public  Transform targetTransform;
 private int objectsPerFrame;
 private GameObject[] gObjects;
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
  gObjects = GameObject.FindGameObjectsWithTag("cMine");
  objectIndex = 0;
  // The cutoff is three times the global near clipping plane, not the far one.
  farPlane = global.nearClippingPlane * 3f;
  if(targetTransform == null)
   targetTransform = GameObject.FindWithTag("MainCamera").transform;

  objectsPerFrame = gObjects.Length;
  // Clamps the shared global batch size to the object count and writes it back, so other readers
  // of aOpF see the reduced value.
  if(global.aOpF > gObjects.Length)
   global.aOpF = gObjects.Length;

  objectsPerFrame = global.aOpF;

  DiagnosticManager.StartEnd(this);

 }

 public virtual void Update() {
  bool boolPass = true;
  if(gObjects != null && gObjects.Length > 0) {
   for(var i = 0; i < objectsPerFrame; i++) {
    if(objectIndex < gObjects.Length && gObjects[objectIndex]) {
     /*
      * Setup our change vector which is the distance between the 2 objects
      */
     float objectDistance = (gObjects[objectIndex].transform.position - targetTransform.position).magnitude;

     /*
      * Check if we are outside of our far plane
      */
     if(objectDistance > farPlane) {
      if(gObjects[objectIndex].active == boolPass) 
       gObjects[objectIndex].SetActiveRecursively(false);
     } else if(!gObjects[objectIndex].active) 
      gObjects[objectIndex].SetActiveRecursively(true);
    }
    // The index advances even for destroyed or out-of-range entries. It wraps only after the loop,
    // so with 10 objects and a batch of 4, frames check 0–3, 4–7, then 8–9 while 10 and 11 are
    // skipped, and the index resets.
    objectIndex++;
   }

   if(objectIndex >= gObjects.Length)
    objectIndex = 0;
  }
 }

 public virtual void Main () {
  
 }
}
