/*
 * A component with only an empty Main, so it does nothing.
 */
using UnityEngine;

public class testClipping : MonoBehaviour {
 public virtual void Main () {
  
 }
}
