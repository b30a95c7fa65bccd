using UnityEngine;
using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Makes an alpha-fading clone of each static-batched mesh on the listed layers, then per object
/// shows the original up close, the clone in the middle band and neither far away.
/// </summary>
public class staticDistanceClipping : MonoBehaviour {

private globals global;
public Shader replaceShader;
private int renderIndex = 0;
private Renderer[] renderObjects;
private Renderer[] renderObjectsAlpha;
private int renderObjectsPerFrame;
private Hashtable combineObjectsHt;
private Array htKeyList;


 public virtual void Start() {
  bool boolPass = true;
  DiagnosticManager.StartBegin(this);
  combineObjectsHt = new Hashtable();
  htKeyList = new Array();

  GameObject gObj = GameObject.FindWithTag("globals");
  if(gObj)
   global = (globals)gObj.GetComponent("globals");
   
  Renderer[] allRenderers = null;
  allRenderers = (Renderer[])Object.FindObjectsOfType(typeof(Renderer));
  
  /*
   * Loop through all of our meshes in the scene to make a clipped version
   * We only want to get the static objects here based off of what layer they
   * are on first and make a count
   */
  int tempCount = 0;
  for(int i = 0; i < allRenderers.Length; i++)
  {
   // Objects tagged "simple" are left out because simpleDistanceClipping handles them.
   if(allRenderers[i].isPartOfStaticBatch == boolPass && allRenderers[i].gameObject.tag != "simple")
   {
    // This layer test must match the one in the second pass, or the arrays sized by the count
    // would be too small or too large.
    if(allRenderers[i].gameObject.layer == 0 || 
          allRenderers[i].gameObject.layer == 16 || 
          allRenderers[i].gameObject.layer == 17 || 
          allRenderers[i].gameObject.layer == 18 || 
          allRenderers[i].gameObject.layer == 19 || 
          allRenderers[i].gameObject.layer == 21 || 
          allRenderers[i].gameObject.layer == 23) {
   
     tempCount++;

    }
   }
  }
  
  renderObjects = new Renderer[tempCount];
  // Index k in both arrays refers to the same source and clone pair.
  renderObjectsAlpha = new Renderer[tempCount];
  tempCount = 0;

  /*
   * Loop through all non "simple" static meshes in the scene (see above) to create 
   * duplicates and alpha clipping
   */
  for(int i = 0; i < allRenderers.Length; i++)
  {
   if( allRenderers[i].isPartOfStaticBatch == boolPass && allRenderers[i].gameObject.tag != "simple")
   {
    if(allRenderers[i].gameObject.layer == 0 || 
          allRenderers[i].gameObject.layer == 16 || 
          allRenderers[i].gameObject.layer == 17 || 
          allRenderers[i].gameObject.layer == 18 || 
          allRenderers[i].gameObject.layer == 19 || 
          allRenderers[i].gameObject.layer == 21 || 
          allRenderers[i].gameObject.layer == 23) {
   
     /*
      * First get our source mesh
      */
     renderObjects[tempCount] = allRenderers[i].renderer;

     /*
      * Instantiate a clone at the source mesh's location
      */
     GameObject newClippedObj = (GameObject)Object.Instantiate(renderObjects[tempCount].gameObject, renderObjects[tempCount].transform.position, renderObjects[tempCount].transform.rotation);
     // Keeping the source's parent and local scale preserves the clone's placement under moving
     // parents.
     newClippedObj.transform.parent = renderObjects[tempCount].transform.parent;
     newClippedObj.transform.localScale = renderObjects[tempCount].transform.localScale;

     /*
      * Get our shader replacer values
      */
     shaderReplacer sc = (shaderReplacer)newClippedObj.GetComponent(typeof(shaderReplacer));
     
     Shader tenShader = null;
     if(sc != null)
      tenShader = sc.replaceShader;
     else
      tenShader = replaceShader;
      
     /*
      * Setup our duplicated clipped object with a new shader and clipping values
      */
     foreach(Material tenMats in newClippedObj.renderer.materials) {
      tenMats.shader = tenShader;
      tenMats.SetFloat("_NearPlane", global.nearClippingPlane * global.clippingPlaneOffset[allRenderers[i].gameObject.layer]);
      tenMats.SetFloat("_FarPlane", global.farClippingPlane * global.clippingPlaneOffset[allRenderers[i].gameObject.layer] - 3f);
      
      /*
       * Group the clones by material name for sharing materials later
       */	 
      if(combineObjectsHt.ContainsKey(tenMats.name)) {
       Array temVal = new Array();
       temVal = (Array)combineObjectsHt[tenMats.name];
       temVal.Push(newClippedObj.gameObject);
      }	else {
       Array tAA = new Array();
       tAA.Push(newClippedObj.gameObject);
       combineObjectsHt.Add(tenMats.name, tAA);

       htKeyList.Push(tenMats.name);
      }
     } 

     /*
      * Setup our new alpha version of the clipped object
      */
     renderObjectsAlpha[tempCount] = newClippedObj.renderer;
     
     tempCount++;
    }
   }
  }



  /* 
   * Give every clone in a group the group's material from the group's first clone
   */  
  foreach(string tKey in htKeyList) {
   Array tGameObjArr = (Array)combineObjectsHt[tKey];
   
   // Entry 0 is the reference, and every later clone in the group takes its material of this name.
   for(int i = 0; i < tGameObjArr.length; i++) {
    if(i != 0) {
     GameObject builder1 = (GameObject)tGameObjArr[i];
     GameObject builder0 = (GameObject)tGameObjArr[0];
     
     shareGroupMaterial(builder1.renderer, builder0.renderer, tKey);
    }
   }
  }
  
  renderObjectsPerFrame = renderObjects.Length;
  
  DiagnosticManager.StartEnd(this);
  
  // The first pass runs over every object before the per-frame count is cut to sOpf.
  clipRenderableObjects();
  
  // The clamp is written back into the shared globals.
  if(global.sOpf > renderObjects.Length)
   global.sOpf = renderObjects.Length;

  renderObjectsPerFrame = global.sOpf;
 }

 private void clipRenderableObjects() {
  // While visBetaData is set, no renderer is changed at all.
  if(global.visBetaData)
   return;
  
  for(int i = 0; i < renderObjectsPerFrame; i++) {
   if(renderIndex < renderObjects.Length && renderObjects[renderIndex] != null) {
    float objectDistance = Vector3.Distance(renderObjects[renderIndex].transform.position, transform.position);
    
    /*
     * Setup an empty space, disabling both versions of the mesh
     */
    if(objectDistance > (global.farClippingPlane * global.clippingPlaneOffset[renderObjects[renderIndex].gameObject.layer] + global.clippingPlaneAdjust[renderObjects[renderIndex].gameObject.layer])) {
     renderObjects[renderIndex].enabled = false;
     renderObjectsAlpha[renderIndex].enabled = false;
    }

    /*
     * Show the non-alpha version of the mesh
     */
    else if(objectDistance < (global.nearClippingPlane * global.clippingPlaneOffset[renderObjects[renderIndex].gameObject.layer])) {
     renderObjects[renderIndex].enabled = true;
     renderObjectsAlpha[renderIndex].enabled = false;
    }

    /*
     * Show the alpha mesh
     */
    else if((objectDistance > (global.nearClippingPlane * global.clippingPlaneOffset[renderObjects[renderIndex].gameObject.layer])) && (objectDistance < (global.farClippingPlane * global.clippingPlaneOffset[renderObjects[renderIndex].gameObject.layer]))) {
     renderObjects[renderIndex].enabled = false;
     renderObjectsAlpha[renderIndex].enabled = true;
    }
   }
   
   renderIndex++;
   
   if(renderIndex >= renderObjects.Length)
    renderIndex = 0;
  }
 }
 
 public virtual void Update () {
  clipRenderableObjects();
 }
 
 /*
  * The clone takes the head's material of this name in every slot holding a material of that
  * name, so clones share one material; their other materials stay. dynamicDistanceClipping uses
  * it too.
  */
 public static void shareGroupMaterial(Renderer clone, Renderer head, string materialName) {
  Material[] mats = clone.sharedMaterials;
  foreach(Material mat0 in head.sharedMaterials) {
   if(mat0 != null && mat0.name == materialName) {
    for(int j = 0; j < mats.Length; j++) {
     if(mats[j] != null && mats[j].name == materialName)
      mats[j] = mat0;
    }
    break;
   }
  }
  clone.sharedMaterials = mats;
 }
 
 public virtual void Main () {
  
 }
}
