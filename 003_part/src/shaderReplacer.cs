/*
 * Holds the shader that staticDistanceClipping gives to this object's clipped clone.
 */
using UnityEngine;

public class shaderReplacer : MonoBehaviour {
 public Shader replaceShader;
 
 public virtual void Main () {
 }
}
