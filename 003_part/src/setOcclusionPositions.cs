using UnityEngine;
using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Each frame publishes this object's position and the nearest enemies and dynamic objects within
/// targetRadius to global shader vectors.
/// </summary>
public class setOcclusionPositions : MonoBehaviour {

 private int enemyMask = 1<<15;
 private int dynObjectMask = 1<<25;
 private int combMask;
 public int maxOcclusionPositions;
 public int targetRadius;


 public setOcclusionPositions () {
  combMask = enemyMask | dynObjectMask;
 }

 public virtual void Update () {
  vp();
 }

 private float getColliderSize ( Collider coll ) {
  float colExtent = 0.5f;
  SphereCollider sColl = coll as SphereCollider;
  
  if(sColl) 
   colExtent = sColl.radius;
  
  return colExtent;
 }

 private void vp() {
  /*
   * All locations are to be captured in the alpha channel by default to provide
   * The main spotlight position
  */
  Shader.SetGlobalVector("_OcclusionPos1", new Vector4(transform.position.x, transform.position.y, transform.position.z, 1.0f));

  Collider[] colliderArray = Physics.OverlapSphere(transform.position, targetRadius, combMask);
  
  int i = 0;
  // Every slot is zeroed first, so stale positions from earlier frames never remain.
  while(i < maxOcclusionPositions) {
   Shader.SetGlobalVector("_OcclusionPos"+(i+2).ToString(), new Vector4(0,0,0,0));
   i++;
  }
  
  /*
   * If any targets were found within radius pack them into data buffer
   */
  if(colliderArray.Length != 0) {
   /*
    * Only pass the nearest targets, as many as our specified number of positions
    * in the scene
    */
   int limitedArrayCount = maxOcclusionPositions;
   if(colliderArray.Length < limitedArrayCount)
    limitedArrayCount = colliderArray.Length;
     
   Array enemyDistArr = new Array();
   Array returnArray = null;
   Hashtable enemyPosHT = new Hashtable();
   for(int j = 0; j < colliderArray.Length; j++) {
    // Scaling by a million keeps sub-unit differences in the integer key, and colliders with equal
    // keys keep only the first.
    int eDist = (int)((colliderArray[j].transform.position - transform.position).sqrMagnitude * 1000000);
    if(!enemyPosHT.ContainsKey(eDist)) {
     enemyDistArr.Add(eDist);
     enemyPosHT.Add(eDist, j);
    }
   }

   returnArray = new Array((IEnumerable)enemyDistArr);
   returnArray.Sort();

   for(int k = 0; k < Mathf.Min(returnArray.length, limitedArrayCount); k++) {
    int tSkey = (int)returnArray[k];
    int tKey = (int)enemyPosHT[tSkey];
    Vector4 tPos = (Vector4)colliderArray[tKey].transform.position;
    // The shader range is the sphere diameter, or 1 for other colliders, and never less than 1; a
    // radius of 0.3 gives 1.
    float tRange = Mathf.Max(1f, getColliderSize(colliderArray[tKey]) * 2);
    
    Shader.SetGlobalVector("_OcclusionPos"+(k+2).ToString(), new Vector4(tPos.x, tPos.y, tPos.z, tRange));
   }
  } 
 }

 public virtual void Main () {
  
 }
}
