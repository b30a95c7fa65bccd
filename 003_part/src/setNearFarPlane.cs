/*
 * Writes this object's near and far alpha-clipping distances into its renderer's shared material
 * once at Start, using the global planes scaled by its layer's offset.
 */
using UnityEngine;

public class setNearFarPlane : MonoBehaviour {
private globals global;

public Renderer ren = null;
 // Use this for initialization
 public virtual void Start () {
  DiagnosticManager.StartBegin(this);
  GameObject gObj = GameObject.FindWithTag("globals");
  if(gObj == null) return;
  global = (globals)gObj.GetComponent("globals");

  if(global == null) return;

  /*
   * Set Near/FarPlane values for alpha clipping depth in shaders
   */
  if(ren == null && renderer)
    ren = renderer;
   
  if(ren) {
   // Because the material is shared, every renderer using it gets these values. The last object to
   // run Start sets them.
   ren.sharedMaterial.SetFloat("_NearPlane", global.nearClippingPlane * global.clippingPlaneOffset[this.gameObject.layer]);
   // The far value is pulled in by 3 units, so a far plane of 100 with offset 1 gives 97.
   ren.sharedMaterial.SetFloat("_FarPlane", global.farClippingPlane * global.clippingPlaneOffset[this.gameObject.layer] - 3f);
  }
  DiagnosticManager.StartEnd(this);
 }
 
 public virtual void Main () {
  
 }
}
