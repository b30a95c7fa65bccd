/*
 * Makes direct children use one material with the parent and lets callers toggle them together.
 */
using UnityEngine;

public class shareMaterial : MonoBehaviour {
 public  GameObject[] children;
 private bool childrenActive = false;

 public virtual void Awake () {
  /*
   * Give every child object our material as its shared material
   */
  
  foreach(Transform child in gameObject.transform) {
   // renderer.material yields this object's own material instance, which all children then share.
   child.renderer.sharedMaterial = renderer.material;
  }

  childrenActive = true;
 }

 public virtual void deactivateChildren () {
  // The flag blocks repeated calls. It changes only inside the loop, so with no children it keeps
  // its value.
  if(childrenActive == true) {
   foreach(Transform child  in gameObject.transform) {

    child.gameObject.active = false;
    childrenActive = false;
   }
  }
 }

 public virtual void activateChildren () {
  if(childrenActive == false) {
   bool boolPass = true;
   foreach(Transform child  in gameObject.transform) {
    child.gameObject.active = boolPass;
    childrenActive = true;
   }
  }
 }

 public virtual void Main () {
  
 }
}
