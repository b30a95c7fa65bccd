using UnityEngine;

/// <summary>
/// Applies one mip-map bias to each listed texture once, at Start.
/// </summary>
public class textureBias : MonoBehaviour {
 public  Texture[] textures;
 public  float bias = 0;

 public virtual void Start () {
  DiagnosticManager.StartBegin(this);
  foreach(Texture t in textures) {
   t.mipMapBias = bias;
  }
  DiagnosticManager.StartEnd(this);
 }
 
 public virtual void Main () {
  
 }
}
