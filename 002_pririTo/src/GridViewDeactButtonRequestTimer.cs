/*
 * Deactivates a row's button while the request timer for the uid plus suffix is still running. For
 * the current player with a finished timer, it also hides the medikit object. Both changes wait
 * until the end of the frame.
 */
using UnityEngine;
using System.Collections;
using pririTo;

public class GridViewDeactButtonRequestTimer : MonoBehaviour {
	
	public cButton button;
	public string suffix;
	public GameObject medikit;
	public int restTime;
	
	public void set(string uid){
	  if(!RequestTimers.instance.hasTimerFinished(uid+suffix)){
		  StartCoroutine(delay());
	  }
	}

	public void set(string uid, bool isMe){
	  if(!RequestTimers.instance.hasTimerFinished(uid+suffix)){
		  StartCoroutine(delay());
	  }else{
		  if(isMe){
			StartCoroutine(IsMeDelay());  
		  }
	  }
	}
	
	/// <summary>
	/// Waiting for frame end lets the button finish its own setup before being deactivated.
	/// </summary>
	IEnumerator delay(){
	  yield return new WaitForEndOfFrame();
	  DebugManager.Log(this, "setOwanje !!!");
		button.Deactivate();
	}
	
	IEnumerator IsMeDelay(){
	  yield return new WaitForEndOfFrame();
	  DebugManager.Log(this, "IsMeDelay !!!");
	  button.Deactivate();
	  medikit.SetActive(false);
	}
}
