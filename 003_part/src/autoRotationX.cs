/*
 * Spins this object about its local x axis at rotationSpeed degrees per second, independent of
 * frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class autoRotationX : MonoBehaviour
{
	public float rotationSpeed;

	public virtual void Update()
	{
		this.transform.Rotate(new Vector3(Time.deltaTime * this.rotationSpeed, 0, 0));
	}

	public virtual void Main()
	{
	}

}
