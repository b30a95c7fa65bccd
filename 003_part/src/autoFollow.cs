/*
 * Copies the chosen world axes of a target's position onto this object each frame and leaves the
 * other axes alone. With no target set, it follows the main camera.
 */
using System;
using UnityEngine;

[Serializable]
public class autoFollow : MonoBehaviour
{
	public Transform targetTransform;
	public bool followX;
	public bool followY;
	public bool followZ;
	
	

	public virtual void Start()
	{
		// Camera.main needs a camera tagged MainCamera; with no target set and no such camera,
		// Update fails.
		if (this.targetTransform == null) this.targetTransform = Camera.main.transform;
	}

	public virtual void Update()
	{
		float targetX;
		Vector3 positionX;
		float targetY;
		Vector3 positionY;
		float targetZ;
		Vector3 positionZ;
		if (this.followX)
		{
			targetX = this.targetTransform.position.x;
			positionX = this.transform.position;
			positionX.x = targetX;
			this.transform.position = positionX;
		}
		if (this.followY)
		{
			targetY = this.targetTransform.position.y;
			positionY = this.transform.position;
			positionY.y = targetY;
			this.transform.position = positionY;
		}
		if (this.followZ)
		{
			targetZ = this.targetTransform.position.z;
			positionZ = this.transform.position;
			positionZ.z = targetZ;
			this.transform.position = positionZ;
		}
	}

	public virtual void Main()
	{
	}

}
