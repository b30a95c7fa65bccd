/*
 * Swings this object back and forth on the axes set in swingAxis. Each cycle follows a curve from
 * +swingAngle through -swingAngle and back. Start waits half a second before swinging, and the
 * shared globals pause flag holds it still. resetObject restores the starting rotation and
 * restarts the cycle.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class autoSwing : MonoBehaviour
{
	private globals global;
	public float swingAngle;
	public float swingSpeed;
	public Vector3 swingAxis;
	private AnimationCurve swingCurve;
	private float swingTime;
	private Quaternion startRotation;
	private bool swingActive;

	public virtual IEnumerator Start()
	{
		GameObject globalsObject;
		globalsObject = GameObject.FindWithTag("globals");
		this.global = (globals) globalsObject.GetComponent("globals");
		this.swingCurve = new AnimationCurve(new Keyframe[]{new Keyframe(0, this.swingAngle), new Keyframe(0.5f, - this.swingAngle), new Keyframe(1.0f, this.swingAngle)});
		this.swingTime = 0;
		this.startRotation = this.transform.rotation;
		this.swingActive = false;
		yield return new WaitForSeconds(0.5f);
		this.swingActive = true;
	}

	public virtual void resetObject()
	{
		this.transform.rotation = this.startRotation;
		this.swingTime = 0;
	}

	public virtual void Update()
	{
		float swingValue;
		Vector3 swingEuler;
		Quaternion localRot;
		if (!this.global.animPause && this.swingActive)
		{
			// swingSpeed is cycles per second: at 0.5, a full swing takes 2 s.
			this.swingTime = this.swingTime + Time.deltaTime * this.swingSpeed;
			swingValue = this.swingCurve.Evaluate(this.swingTime);
			// The wrap comes after evaluation, so one frame may sample slightly past 1.
			if (!(this.swingTime <= 1.0f)) this.swingTime = 0;
			swingEuler = new Vector3(swingValue * this.swingAxis.x, swingValue * this.swingAxis.y, swingValue * this.swingAxis.z);
			localRot = this.transform.localRotation;
			// Local Euler angles are replaced rather than added to: swingAxis (0,0,1) at a curve
			// value of 30 gives (0,0,30), whatever the starting local tilt.
			localRot.eulerAngles = swingEuler;
			this.transform.localRotation = localRot;
		}
	}

	public virtual void Main()
	{
	}

}
