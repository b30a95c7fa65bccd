/*
 * Moves an object according to the slope beneath it and stops while the shared globals object is
 * paused. The slope normal comes from the parent's up axis or from a ray cast down from height 500
 * onto one layer. In free mode, the horizontal part of the normal builds up a velocity that
 * friction damps and maxSpeed caps. In fixed mode, chosen local axes are set directly from how far
 * the slope tilts along the parent's flattened right axis. Either mode can roll the object to
 * match its travel.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class autoSlopeMover : MonoBehaviour
{
	private globals global;
	public float moveSpeed;
	public float maxSpeed;
	public float friction;
	public bool globalTransition;
	public float rotSpeed;
	public bool getNormalFromParent;
	public bool fixedTranslation;
	public Vector3 fixedDirection;
	public Vector3 freezeAxis;
	private Vector3 startPosition;
	private Vector3 startLocalPosition;
	private Quaternion startRotation;
	private Transform parentTransform;
	/// <summary>
	/// In free mode this is the velocity carried between frames; in fixed mode it holds only the
	/// latest change of local position.
	/// </summary>
	private Vector3 dirBuffer;
	private Vector3 lastLocalPosition;
	private bool moverActive = false;

	public virtual IEnumerator Start()
	{
		GameObject globalsObject;
		globalsObject = GameObject.FindWithTag("globals");
		this.global = (globals) globalsObject.GetComponent("globals");
		this.startPosition = this.transform.position;
		this.startRotation = this.transform.rotation;
		if (this.getNormalFromParent) this.parentTransform = this.transform.parent;
		this.moverActive = true;
		// resetObject runs 0.01 s later, restoring the world pose captured above and recording the
		// local position that freezeAxis restores.
		yield return new WaitForSeconds(0.01f);
		this.resetObject();
	}

	public virtual void resetObject()
	{
		this.transform.position = this.startPosition;
		this.transform.rotation = this.startRotation;
		// Taken here rather than in Start, so it reflects the parent at reset time.
		this.startLocalPosition = this.transform.localPosition;
	}

	public virtual void Update()
	{
		Vector3 slopeNormal;
		int floorMask;
		RaycastHit floorHit;
		Vector3 rayOrigin;
		Vector3 flatRight;
		float slopeFactor;
		float axisValue;
		Vector3 localPos;
		Vector3 rotationAxis;
		if (!this.global.animPause && this.moverActive)
		{
			slopeNormal = new Vector3();
			// fixedTranslation also reads parentTransform, which is assigned only when
			// getNormalFromParent is set.
			if (this.getNormalFromParent) slopeNormal = this.parentTransform.up;
			else
			{
				floorMask = 1024;
				floorHit = new RaycastHit();
				rayOrigin = this.transform.position;
				rayOrigin.y = 500;
				// If the ray misses, slopeNormal stays zero, so free mode adds nothing and fixed
				// mode gets a factor of 0.
				if (Physics.Raycast(rayOrigin, - Vector3.up, out floorHit, 1000, floorMask)) slopeNormal = floorHit.normal;
			}
			if (this.fixedTranslation)
			{
				flatRight = new Vector3(this.parentTransform.right.x, 0, this.parentTransform.right.z);
				// Negated dot of the normal with the parent's right axis flattened onto the
				// ground; a normal leaning 0.3 toward right gives -0.3, so a fixedDirection.x of 2
				// sets local x to -0.6.
				slopeFactor = Vector3.Dot(flatRight.normalized, slopeNormal) * - 1;
				if (this.fixedDirection.x != 0)
				{
					axisValue = this.fixedDirection.x * slopeFactor;
					localPos = this.transform.localPosition;
					localPos.x = axisValue;
					this.transform.localPosition = localPos;
				}
				if (this.fixedDirection.y != 0)
				{
					axisValue = this.fixedDirection.y * slopeFactor;
					localPos = this.transform.localPosition;
					localPos.y = axisValue;
					this.transform.localPosition = localPos;
				}
				if (this.fixedDirection.z != 0)
				{
					axisValue = this.fixedDirection.z * slopeFactor;
					localPos = this.transform.localPosition;
					localPos.z = axisValue;
					this.transform.localPosition = localPos;
				}
				// A freezeAxis component counts only when exactly 1, and freezes run after
				// fixedDirection, so a frozen axis wins.
				if (this.freezeAxis.x == 1.0f)
				{
					axisValue = this.startLocalPosition.x;
					localPos = this.transform.localPosition;
					localPos.x = axisValue;
					this.transform.localPosition = localPos;
				}
				if (this.freezeAxis.y == 1.0f)
				{
					axisValue = this.startLocalPosition.y;
					localPos = this.transform.localPosition;
					localPos.y = axisValue;
					this.transform.localPosition = localPos;
				}
				if (this.freezeAxis.z == 1.0f)
				{
					axisValue = this.startLocalPosition.z;
					localPos = this.transform.localPosition;
					localPos.z = axisValue;
					this.transform.localPosition = localPos;
				}
				this.dirBuffer = this.transform.localPosition - this.lastLocalPosition;
				// lastLocalPosition moves only once the change reaches 0.01, so small moves add up
				// over frames; the axis (z, 0, -x) lies flat and at right angles to the travel,
				// giving a rolling turn.
				if (!(this.dirBuffer.magnitude < 0.01f) && this.rotSpeed != 0)
				{
					rotationAxis = new Vector3(this.dirBuffer.z, 0, - this.dirBuffer.x);
					this.transform.Rotate(rotationAxis * 1000 * this.rotSpeed * Time.deltaTime, Space.Self);
					this.lastLocalPosition = this.transform.localPosition;
				}
			}
			else
			{
				// The normal is turned by the root's rotation, and its vertical part is then
				// dropped, leaving a horizontal push that points downhill.
				if (this.transform.root != null) slopeNormal = this.transform.root.rotation * slopeNormal;
				slopeNormal.y = 0;
				this.dirBuffer = this.dirBuffer + slopeNormal;
				// Each frame removes friction × deltaTime of x and z, e.g. friction 2 at 60 fps
				// takes off about 3.3%.
				this.dirBuffer.x = this.dirBuffer.x - this.friction * this.dirBuffer.x * Time.deltaTime;
				this.dirBuffer.z = this.dirBuffer.z - this.friction * this.dirBuffer.z * Time.deltaTime;
				// Scaling keeps the direction: a length of 10 with maxSpeed 5 is halved.
				if (!(this.dirBuffer.magnitude <= this.maxSpeed)) this.dirBuffer = this.dirBuffer * (this.maxSpeed / this.dirBuffer.magnitude);
				if (this.globalTransition) this.transform.position = this.transform.position + this.dirBuffer * this.moveSpeed * Time.deltaTime;
				else this.transform.localPosition = this.transform.localPosition + this.dirBuffer * this.moveSpeed * Time.deltaTime;
				if (this.rotSpeed != 0)
				{
					rotationAxis = new Vector3(this.dirBuffer.z, 0, - this.dirBuffer.x);
					// Roll grows with speed because the axis is scaled by the buffer's magnitude.
					this.transform.Rotate(rotationAxis * this.dirBuffer.magnitude * this.rotSpeed * Time.deltaTime);
				}
			}
		}
	}

	public virtual void Main()
	{
	}

}
