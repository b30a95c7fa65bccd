/*
 * Forwards playerEntered as enableRenderer to this object and its children.
 */
using UnityEngine;

public class stoneWall : MonoBehaviour {
 public virtual void playerEntered () {
  gameObject.BroadcastMessage("enableRenderer"); 
 }

 public virtual void Main () {
  
 }
}
