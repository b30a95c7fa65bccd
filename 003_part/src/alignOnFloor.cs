/*
 * Keeps a flat shadow-like object lying on the surface below its parent once the frame's movement
 * is done. A ray is cast 100 units down from the parent, and this object is placed just above the
 * hit, shrunk as the parent rises and turned to face along the surface normal. Its renderer is
 * hidden when nothing is hit. setScaleMult scales the result.
 */
using System;
using UnityEngine;

[Serializable]
public class alignOnFloor : MonoBehaviour
{
	public Transform parentTransform;
	public float scaleMult;
	private int groundMask;
	private int obstacleMask;
	private int combMask;
	private RaycastHit hit;
	
	

	public alignOnFloor()
	{
		// Two layer masks ORed together, so the downward ray stops at whichever of the two layers
		// it meets first.
		this.groundMask = 256;
		this.obstacleMask = 4096;
		this.combMask = this.groundMask | this.obstacleMask;
	}

	public virtual void Start()
	{
		if (this.parentTransform == null) this.parentTransform = this.transform.parent;
		// Start overwrites the Inspector value with 1, so only setScaleMult calls made after Start
		// change the scale.
		this.scaleMult = 1.0f;
	}

	public virtual void LateUpdate()
	{
		// Runs in LateUpdate so the parent has already moved this frame.
		this.align();
	}

	public virtual void setScaleMult(float sMult)
	{
		this.scaleMult = sMult;
	}

	public virtual void align()
	{
		float floorY;
		Vector3 position;
		float heightAboveFloor;
		Vector3 localScaleY;
		float shadowScale;
		Vector3 lookPoint;
		float scaleX;
		Vector3 localScaleX;
		if (this.parentTransform != null)
		{
			if (Physics.Raycast(this.parentTransform.position, - Vector3.up, out this.hit, 100, this.combMask))
			{
				this.renderer.enabled = true;
				// Zeroing the local offset puts it under the parent in x and z, then world y is
				// set 0.025 above the hit so it sits slightly over the surface.
				this.transform.localPosition = Vector3.zero;
				floorY = this.hit.point.y + 0.025f;
				position = this.transform.position;
				position.y = floorY;
				this.transform.position = position;
				heightAboveFloor = this.parentTransform.position.y - this.hit.point.y;
				// Scale falls linearly to zero at 2.5 units of height: a parent 1 unit up gives 1
				// - 0.4 = 0.6, times scaleMult; above 2.5 it clamps to 0.
				shadowScale = Mathf.Clamp((1 - heightAboveFloor / 2.5f), (float) 0, 1.0f) * this.scaleMult;
				localScaleY = this.transform.localScale;
				localScaleY.y = shadowScale;
				this.transform.localScale = localScaleY;
				scaleX = shadowScale;
				localScaleX = this.transform.localScale;
				localScaleX.x = scaleX;
				this.transform.localScale = localScaleX;
				// LookAt points local z along the normal, so the object's x–y plane tilts with the
				// slope.
				lookPoint = this.transform.position + this.hit.normal;
				this.transform.LookAt(lookPoint);
			}
			else this.renderer.enabled = false;
		}
	}

	public virtual void Main()
	{
	}

}
