/*
 * Rotates this object each frame around its local axes by rotationX, rotationY and rotationZ
 * degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class autoRotationXYZ : MonoBehaviour
{
	public float rotationX;
	public float rotationY;
	public float rotationZ;

	public virtual void Update()
	{
		this.transform.Rotate(new Vector3(this.rotationX, this.rotationY, this.rotationZ) * Time.deltaTime);
	}

	public virtual void Main()
	{
	}

}
