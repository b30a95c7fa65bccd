/*
 * One-call helpers acting on this object: destroy it, retag it, toggle its BoxCollider or set its
 * Rigidbody kinematic flag; the last two need that component on the same object.
 */
using UnityEngine;

public class GameObjectAction : MonoBehaviour {
	
	public void destroyObject()
	{
		GameObject.Destroy(this.gameObject);
	}
	
	public void setObjectTag(string tagName)
	{
		this.gameObject.tag = tagName;
	}
	
	public void setBoxColliderEnableState(bool state)
	{
		BoxCollider boxCollider = this.gameObject.GetComponent<BoxCollider>();
		boxCollider.enabled = state;
	}
	
	public void setRigidbodyCinematicState(bool state)
	{
		Rigidbody body = this.gameObject.GetComponent<Rigidbody>();
		body.isKinematic = state;
	}
}
