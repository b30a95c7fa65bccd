/*
 * Turns this object to face a target after the frame's movement and can clamp each local Euler
 * angle to a min/max range. The target is the Inspector value, or else the player or the main
 * camera. If both flags are set, the camera wins because it is assigned second.
 */
using System;
using UnityEngine;

[Serializable]
public class autoLookAtLate : MonoBehaviour
{
	public Transform lookTarget;
	public bool lookAtPlayer;
	public bool lookAtCamera;
	public bool restrictRotation;
	public float xRotMin;
	public float xRotMax;
	public float yRotMin;
	public float yRotMax;
	public float zRotMin;
	public float zRotMax;
	private Vector3 lookPos;

	public virtual void Start()
	{
		if (this.lookTarget == null)
		{
			// Needs an object tagged "Player" when lookAtPlayer is set; with no target and neither
			// flag on, lookTarget stays null.
			if (this.lookAtPlayer) this.lookTarget = GameObject.FindWithTag("Player").transform;
			if (this.lookAtCamera) this.lookTarget = Camera.main.transform;
		}
	}

	public virtual void LateUpdate()
	{
		float xMin;
		Vector3 anglesXMin;
		float xMax;
		Vector3 anglesXMax;
		float yMin;
		Vector3 anglesYMin;
		float yMax;
		Vector3 anglesYMax;
		float zMin;
		Vector3 anglesZMin;
		float zMax;
		Vector3 anglesZMax;
		this.lookPos = this.lookTarget.position;
		this.transform.LookAt(this.lookPos);
		if (this.restrictRotation)
		{
			// Unity reports local Euler angles in 0–360, so limits must use that scale; 350 stands
			// for -10 degrees, and a negative minimum never triggers.
			if (!(this.transform.localEulerAngles.x >= this.xRotMin))
			{
				xMin = this.xRotMin;
				anglesXMin = this.transform.localEulerAngles;
				anglesXMin.x = xMin;
				this.transform.localEulerAngles = anglesXMin;
			}
			// Each check reads the angles as already clamped by the checks before it.
			if (!(this.transform.localEulerAngles.x <= this.xRotMax))
			{
				xMax = this.xRotMax;
				anglesXMax = this.transform.localEulerAngles;
				anglesXMax.x = xMax;
				this.transform.localEulerAngles = anglesXMax;
			}
			if (!(this.transform.localEulerAngles.y >= this.yRotMin))
			{
				yMin = this.yRotMin;
				anglesYMin = this.transform.localEulerAngles;
				anglesYMin.y = yMin;
				this.transform.localEulerAngles = anglesYMin;
			}
			if (!(this.transform.localEulerAngles.y <= this.yRotMax))
			{
				yMax = this.yRotMax;
				anglesYMax = this.transform.localEulerAngles;
				anglesYMax.y = yMax;
				this.transform.localEulerAngles = anglesYMax;
			}
			if (!(this.transform.localEulerAngles.z >= this.zRotMin))
			{
				zMin = this.zRotMin;
				anglesZMin = this.transform.localEulerAngles;
				anglesZMin.z = zMin;
				this.transform.localEulerAngles = anglesZMin;
			}
			if (!(this.transform.localEulerAngles.z <= this.zRotMax))
			{
				zMax = this.zRotMax;
				anglesZMax = this.transform.localEulerAngles;
				anglesZMax.z = zMax;
				this.transform.localEulerAngles = anglesZMax;
			}
		}
	}

	public virtual void Main()
	{
	}

}
