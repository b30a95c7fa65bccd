/*
 * Plays a set of Animation components while a target transform is within actDistance of this
 * object, and stops them when it leaves. Start finds the tagged globals object and gives every
 * animation the same wrap mode. Update checks the distance only on frames where the globals
 * delay25 flag is set. startAnim runs as a coroutine that waits startDelay before playing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class c4dAnimCtrl : MonoBehaviour 
{
	private globals global;
	private float dist;
	private bool animationsActive;
	
	public Animation[] animations;
	public Transform targetTransform;
	public string defaultAnimation;
	public WrapMode wMode;
	public float actDistance = 22.0f;
	public float startDelay;

	public float blendSpeed = 0.5f;
	
	public void  Start (){
		GameObject g1Obj = GameObject.FindWithTag("globals");
		global = (globals)g1Obj.GetComponent("globals");
		animationsActive = false;
		
		foreach (Animation anim in animations)
			anim.wrapMode = wMode;
	}
	
	public void  resetObject (){
		if (defaultAnimation != string.Empty)
		       foreach (Animation anim in animations)
			anim.Play(defaultAnimation);
	}

	public void  Update (){
		// An actDistance of zero, or no target, turns the proximity check off entirely.
		if (actDistance != 0 && targetTransform && global.delay25 == true){
			dist = (transform.position - targetTransform.position).magnitude;
			
			if (dist < actDistance){
				// animationsActive keeps the coroutine from being started again on every frame
				// spent inside the range, and keeps stopAnim from running on every frame outside
				// it.
				if (animationsActive == false){
					StartCoroutine(startAnim(string.Empty));
					animationsActive = true;
				}
			}
			else if (animationsActive == true){
				stopAnim();
				animationsActive = false;
			}
		}
	}
	
	public IEnumerator startAnim (string animName){
		if(startDelay != 0){
			yield return new WaitForSeconds( startDelay);
		}
		// An empty name or "default" plays each Animation's default clip; any other name
		// cross-fades to that clip over blendSpeed seconds.
		foreach (Animation anim in animations)
			if (animName == string.Empty || animName == "default")
				anim.Play();
			else
		       		anim.CrossFade (animName, blendSpeed);
	}

	public void  stopAnim (){
		foreach (Animation anim in animations)
			anim.Stop();
	}
}
