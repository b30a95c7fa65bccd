/*
 * Each physics step turns this object to face its target, the main camera by default, about the
 * vertical only, since the look point uses this object's own height.
 */
using System;
using UnityEngine;

[Serializable]
public class autoLookAt : MonoBehaviour
{
	public Transform lookTarget;
	private Vector3 lookPos;

	public virtual void Start()
	{
		if (this.lookTarget == null) this.lookTarget = Camera.main.transform;
	}

	public virtual void FixedUpdate()
	{
		this.lookPos = this.lookTarget.position;
		this.lookPos.y = this.transform.position.y;
		this.transform.LookAt(this.lookPos);
	}

	public virtual void Main()
	{
	}

}
