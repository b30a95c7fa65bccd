/*
 * Plays named animation groups on one Animation component, picking a random clip from each group.
 * Awake turns the inspector list enterAnims into a lookup keyed by animName, sets each clip's
 * playback speed and attaches any configured event to one clip, then drops the list.
 * playAnimation, blendAnimation and queueAnimation each look the name up, start one random
 * variation in their own way, record the name and show the render object again; while
 * lockAnimation is true all three ignore calls.
 */
using UnityEngine;
using System.Collections;
using pririTo;

public class AnimationManager : MonoBehaviour
{
	public Animation animObject;
	
	public bool hideRenderObjectOnStart;
	public GameObject renderObject;
	
	[HideInInspector]
	public bool lockAnimation;
	/// <summary>
	/// Holds the group name that was passed in, not the name of the clip that was chosen.
	/// </summary>
	[HideInInspector]
	public string lastAnimation;
	
	[System.Serializable]
	public class animEvent
	{
		public int animVariation;
		public string functionName;
		public float time;
	}
	
	[System.Serializable]
	public class animData
	{
		public string animName;
		
		public float animSpeed = 1;
		public float blendSpeed;
		public animEvent aEvent;
		public string[] anims;
	}
	
	public animData[] enterAnims;
	
	private	System.Collections.Hashtable htAnims;
	
	// Use this for initialization
	void Awake ()
	{
		DiagnosticManager.AwakeBegin(this) ;
		if(hideRenderObjectOnStart)
		{
			renderObject.SetActiveRecursively(false);	
		}
		
		// Hashtable.Add throws on a second entry with the same animName.
		htAnims = new System.Collections.Hashtable();
		foreach(animData anim in enterAnims)
		{
			htAnims.Add(anim.animName, anim);
			
			foreach(string animation in anim.anims)
			{
				if(anim.animSpeed == 0)anim.animSpeed = 1;
				// Clips missing from animObject are skipped, so their speed stays unchanged.
				if(animObject[animation] != null)animObject[animation].speed = anim.animSpeed;
			}
			
			if(anim.anims.Length > 0 && StringExtension.notNullOrEmpty(anim.aEvent.functionName))
			{
				createEvent(anim);
			}
		}
		
		enterAnims = null;
		Debug.Log("Awake OK: " + this.ToString());
		DiagnosticManager.AwakeEnd(this) ;
	}
	
	private void showRenderObject()
	{
		// Activate RenderObject
		if(renderObject)
		{
			if(!renderObject.active)	renderObject.SetActiveRecursively(true);
		}
	}
	
	private void createEvent(animData anim)
	{
		AnimationEvent newEvent = new AnimationEvent();
		// Every event calls forwardEvent, with the wanted function name as its string argument.
		newEvent.functionName = "forwardEvent";
		newEvent.stringParameter = anim.aEvent.functionName;
		
		// For a 2 second clip and aEvent.time 0.5, the event fires at 1 second.
		newEvent.time = animObject[anim.anims[anim.aEvent.animVariation]].clip.length * anim.aEvent.time;
		// AddEvent changes the shared clip, so an event already on it is not added again.
		AnimationClip clip = animObject[anim.anims[anim.aEvent.animVariation]].clip;
		foreach(AnimationEvent existing in clip.events)
		{
			if(existing.functionName == newEvent.functionName && existing.stringParameter == newEvent.stringParameter && Mathf.Approximately(existing.time, newEvent.time)) return;
		}
		clip.AddEvent(newEvent);
	}
	
	public void playAnimation(string aName)
	{
		if(!lockAnimation)
		{
			if(htAnims.ContainsKey(aName))
			{
				animData animType = new animData();
				animType = htAnims[aName] as animData;
				
				// The upper bound is exclusive, so three clips give 0, 1 or 2.
				int randomVariation = UnityEngine.Random.Range(0, animType.anims.Length);
				animObject.CrossFade(animType.anims[randomVariation], animType.blendSpeed);	
				
				lastAnimation = aName;
				showRenderObject();
			}
		}
	}
	
	public void blendAnimation(string aName)
	{
		if(!lockAnimation)
		{
			if(htAnims.ContainsKey(aName))
			{
				animData animType = new animData();
				animType = htAnims[aName] as animData;
				
				int randomVariation = UnityEngine.Random.Range(0, animType.anims.Length);
				// Fades the clip to full weight over 0.05 seconds while the other clips keep
				// playing.
				animObject.Blend(animType.anims[randomVariation], 1, 0.05f);	
				
				lastAnimation = aName;
				showRenderObject();
			}
		}
	}
	
	public void queueAnimation(string aName)
	{
		if(!lockAnimation)
		{
			if(htAnims.ContainsKey(aName))
			{
				animData animType = new animData();
				animType = htAnims[aName] as animData;
				
				int randomVariation = UnityEngine.Random.Range(0, animType.anims.Length);
				// Starts once the clips now playing finish, then fades in over blendSpeed seconds.
				animObject.CrossFadeQueued(animType.anims[randomVariation], animType.blendSpeed);		
				
				lastAnimation = aName;
				showRenderObject();
			}
		}
	}
}
