/*
 * Switches a sphere-collider trap between two states. resetObject arms it as a trigger with centre
 * height 0 on layer 12, showing childA. triggerObject makes it solid, lowers the centre to -0.125,
 * swaps to childB, moves it to layer 0 and plays its sound.
 */
using UnityEngine;

public class trapKiller : MonoBehaviour
{

	public int killAnimation;
	public GameObject childA;
	public GameObject childB;
	public bool destroyCollider;
	
	SphereCollider coll;
	
	public void Awake () 
	{
		// Both state methods use this cached collider, so the object needs a SphereCollider.
		coll = (SphereCollider)gameObject.GetComponent(typeof(SphereCollider));		
	}


	public void resetObject()
	{
		coll.enabled=true;
		coll.isTrigger=true;
		Vector3 tmpVec = coll.center;
		tmpVec.y = 0;
		coll.center = tmpVec;
		
		childA.gameObject.SetActiveRecursively(true);
		childB.gameObject.SetActiveRecursively(false);
		gameObject.layer=12;
	}
	
	
	public void triggerObject() 
	{
		coll.isTrigger=false;
		Vector3 tmpVec = coll.center;
		tmpVec.y = -0.125f;
		coll.center = tmpVec;
		
		childA.gameObject.SetActiveRecursively(false);
		childB.gameObject.SetActiveRecursively(true);
		gameObject.layer=0;
		
		if(destroyCollider)
			coll.enabled=false;
		audio.Play();
							
	}
}
