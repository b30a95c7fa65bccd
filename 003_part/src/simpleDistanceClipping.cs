using UnityEngine;

/// <summary>
/// Activates or deactivates "simple"-tagged objects by distance from a target transform, which
/// defaults to the main camera. The cutoff is computed per object layer from the global far plane,
/// and a fixed number of objects is checked each frame in round-robin order.
/// </summary>
public class simpleDistanceClipping : MonoBehaviour {
 private globals global;
 public  Transform targetTransform;
 private  GameObject[] simpleObjects;
 private int objectIndex = 0;
 private  float nearPlane = 0;
 private  float farPlane = 0;
 private int renderObjectsPerFrame;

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
  simpleObjects = GameObject.FindGameObjectsWithTag("simple");
  objectIndex = 0;
  farPlane = global.farClippingPlane;
  if(targetTransform == null)
   targetTransform = GameObject.FindWithTag("MainCamera").transform;

  // The batch size comes from the global dOpf and is clamped locally, without writing back.
  renderObjectsPerFrame = global.dOpf;

  if(renderObjectsPerFrame > simpleObjects.Length)
   renderObjectsPerFrame = simpleObjects.Length;

  DiagnosticManager.StartEnd(this);

 }

 public virtual void Update() {
  bool boolPass = true;
  if(simpleObjects != null && simpleObjects.Length > 0) {
   for(int i = 0; i < renderObjectsPerFrame; i++) {
    if(objectIndex < simpleObjects.Length) {
     // Entries destroyed since Start test false here and are skipped, but they still use up a slot
     // in the batch.
     GameObject TemObj = simpleObjects[objectIndex] as GameObject;
     
     if(TemObj) {
      /*
       * Setup our change vector which is the distance between the 2 objects
       */
      float objectDistance = (simpleObjects[objectIndex].transform.position - targetTransform.position).magnitude;

      /*
       * Check if we are outside of our far clipping plane
       */
      if(objectDistance > farPlane * global.clippingPlaneOffset[simpleObjects[objectIndex].gameObject.layer] + global.clippingPlaneAdjust[simpleObjects[objectIndex].gameObject.layer]) {
       if(simpleObjects[objectIndex].active == boolPass) 
        simpleObjects[objectIndex].SetActiveRecursively(false);
      } else if(!simpleObjects[objectIndex].active) 
       simpleObjects[objectIndex].SetActiveRecursively(true);
     }
    }
    objectIndex++;
   }

   // Wrapping happens once per frame after the batch, so a batch that runs past the end checks
   // nothing beyond the last object.
   if(objectIndex >= simpleObjects.Length)
    objectIndex = 0;
  }

 }

 public virtual void Main () {
  
 }
}
