/*
 * Tweens its target between its starting local position and that position plus pressed, and its
 * scale between the starting scale and scaleAmount, over duration seconds. With switchMove set,
 * each call flips direction so repeated calls go back and forth; without it, every call tweens to
 * the offset position or scaleAmount.
 */
using UnityEngine;
using pririTo;

public class mmMoveWin : MonoBehaviour {
	
	public float duration = 0.6f;
	public Vector3 pressed;
	public Transform tweenTarget;
	public Vector3 scaleAmount;
	public bool switchMove;
	
	private Vector3 mPos;
	private Vector3 mScale;
	private bool moveForward = true;
	private bool scaleForward = true;
	
	void Start () {
		if (tweenTarget == null) tweenTarget = transform;
		
		mPos = tweenTarget.localPosition;
		mScale = tweenTarget.localScale;
	}
	
	public void moveIt(){
		DebugManager.Log(this, "MoveIt");
			
		TweenPosition.Begin(tweenTarget.gameObject, duration, moveForward ? mPos + pressed : mPos).method = UITweener.Method.EaseInOut;
		if(switchMove) {
			moveForward = moveForward ? false : true;
		}
	}
	
	public void scaleIt(){
		TweenScale.Begin(tweenTarget.gameObject, duration, scaleForward ? scaleAmount : mScale).method = UITweener.Method.EaseInOut;
		if(switchMove) {
			scaleForward = scaleForward ? false : true;
		}
	}
	
	public void setPressedVal(Vector3 input){
		DebugManager.Log(this, input);
		pressed = input;
	}
}
