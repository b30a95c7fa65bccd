/*
 * Drives a target's local position along a curve built from keyFrames, scaled per axis by
 * pingPongMagnitude and looping every pingPongDuration seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class autoPingPong : MonoBehaviour
{
	public Transform pingPongTarget;
	public float pingPongDuration;
	public Vector3 pingPongMagnitude;
	public Vector2[] keyFrames;
	private AnimationCurve pingPongCurve;
	private float pingPongTime;
	private Vector3 basePosition;

	public virtual void Start()
	{
		int i;
		if (this.pingPongTarget == null) this.pingPongTarget = this.transform;
		this.pingPongCurve = new AnimationCurve();
		// Each pair is (time, value) with tangents of 1; the loop only samples times from 0 to
		// just past 1.
		for (i = 0; i < this.keyFrames.Length; i++) this.pingPongCurve.AddKey(new Keyframe(this.keyFrames[i].x, this.keyFrames[i].y, (float) 1, (float) 1));
		this.pingPongTime = 0;
	}

	public virtual void Update()
	{
		float curveValue;
		// Time advances 1/duration per second, e.g. duration 2 gives 0.5 per second; the wrap
		// comes after evaluation, so one frame samples slightly past 1.
		this.pingPongTime += Time.deltaTime * (1 / this.pingPongDuration);
		curveValue = this.pingPongCurve.Evaluate(this.pingPongTime);
		if (!(this.pingPongTime <= 1.0f)) this.pingPongTime = 0;
		// Position is set, not offset: a curve value of 0.5 with magnitude (0,2,0) puts the target
		// at (0,1,0) in its parent.
		this.pingPongTarget.localPosition = new Vector3(curveValue * this.pingPongMagnitude.x, curveValue * this.pingPongMagnitude.y, curveValue * this.pingPongMagnitude.z);
	}

	public virtual void Main()
	{
	}

}
