/*
 * Keeps a part frozen and unable to collide with the Player-tagged collider. enableRenderer then
 * releases it to physics and kicks it up and forward.
 */
using UnityEngine;
using System;

[Serializable]
public class rbPart : MonoBehaviour
{
	public Renderer meshRenderer;
	private Renderer mRenderer;
	private Collider ignoreCollisionTarget;

	public void Start ()
	{
		rigidbody.isKinematic = true;
		if(meshRenderer == null) mRenderer = gameObject.renderer; else mRenderer = meshRenderer;
		ignoreCollisionTarget = GameObject.FindWithTag("Player").collider;
		Physics.IgnoreCollision(collider, ignoreCollisionTarget);	//don't collide with the player
	}
	
	public void enableRenderer()
	{
		rigidbody.isKinematic = false;
		// AddForce without a mode uses ForceMode.Force, so this push depends on the body's mass.
		rigidbody.AddForce(new Vector3(0, 50, 15));
	}
}
