/*
 * Flies an object along a simple arc. resetObject sets up the launch velocity, and once initObject
 * runs, Update applies gravity and optional drag each frame, moves the object in parent space and
 * spins it at fireRotation degrees per second. Launch values can get random offsets on each reset,
 * and initOnStart or initOnEnable choose when flight begins. A rigidbody, if present, is kinematic
 * while idle and released in flight, and destroyAfter schedules removal.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class ballisticMovement : MonoBehaviour
{
	public bool fireInTransformForward;
	public bool initOnStart;
	public bool initOnEnable;
	public Vector3 fireDirection;
	public Vector3 addDirection;
	public Vector3 multDirection;
	public Vector3 addRandomDirection;
	public Vector3 fireRotation;
	public Vector3 addRandomRotation;
	public float objectGravity = 9.81f;
	public float airFriction = 1.0f;
	public float destroyAfter;
	private Vector3 finalDirectionBuffer;
	private bool updateActive = false;
	private Vector3 startPosition;
	private Quaternion startRotation;
	private Vector3 startFireDirection;
	private Vector3 startFireRotation;

	public virtual void Start()
	{
		this.startPosition = this.transform.localPosition;
		this.startRotation = this.transform.localRotation;
		// Kept so every reset starts again from the Inspector values instead of adding to earlier
		// random offsets.
		this.startFireDirection = this.fireDirection;
		this.startFireRotation = this.fireRotation;
		this.resetObject();
		if (this.initOnStart) this.initObject();
	}

	public virtual void OnEnable()
	{
		if (this.initOnEnable) this.initObject();
	}

	public virtual void resetObject()
	{
		Vector3 randomDirection;
		Vector3 randomRotation;
		// Each component is uniform within ± the matching addRandomDirection value, e.g. an x of 2
		// gives -2..2, and a zero gives 0.
		randomDirection = new Vector3(Random.Range(- this.addRandomDirection.x, this.addRandomDirection.x), Random.Range(- this.addRandomDirection.y, this.addRandomDirection.y), Random.Range(- this.addRandomDirection.z, this.addRandomDirection.z));
		randomRotation = new Vector3(Random.Range(- this.addRandomRotation.x, this.addRandomRotation.x), Random.Range(- this.addRandomRotation.y, this.addRandomRotation.y), Random.Range(- this.addRandomRotation.z, this.addRandomRotation.z));
		// The rotation is restored before transform.forward is read, so a forward launch uses the
		// starting facing.
		this.transform.localRotation = this.startRotation;
		// fireDirection and fireRotation are overwritten; in the non-forward case the random
		// offsets are added to the values set at Start, so they don't pile up over resets.
		if (this.fireInTransformForward) this.fireDirection = Vector3.Scale(this.transform.forward + this.addDirection, this.multDirection) + randomDirection;
		else this.fireDirection = this.startFireDirection + randomDirection;
		this.fireRotation = this.startFireRotation + randomRotation;
		this.finalDirectionBuffer = this.fireDirection;
		this.transform.localPosition = this.startPosition;
		// With initOnEnable, reset hides the object and re-enabling it starts flight through
		// OnEnable; since Start calls resetObject, this happens right after Start too.
		if (this.initOnEnable) this.gameObject.active = false;
		if (this.rigidbody != null) this.rigidbody.isKinematic = true;
		this.updateActive = false;
	}

	public virtual void initObject()
	{
		if (this.rigidbody != null) this.rigidbody.isKinematic = false;
		this.updateActive = true;
		// The delay counts from this call, and a zero leaves the object alive.
		if (this.destroyAfter != 0) UnityEngine.Object.Destroy(this.gameObject, this.destroyAfter);
	}

	public virtual void deactivateObject()
	{
		this.updateActive = false;
		if (this.rigidbody != null) this.rigidbody.isKinematic = true;
	}

	public virtual void solveObject()
	{
		this.deactivateObject();
	}

	private void applyGravity()
	{
		// Vertical speed falls by objectGravity × deltaTime; at 9.81 and 60 fps that is about 0.16
		// per frame.
		this.finalDirectionBuffer.y = this.finalDirectionBuffer.y - this.objectGravity * Time.deltaTime;
	}

	private void applyAirFriction()
	{
		// Drag acts on z only; airFriction 1 removes about 1.7% of z speed per frame at 60 fps.
		this.finalDirectionBuffer.z = this.finalDirectionBuffer.z - this.airFriction * this.finalDirectionBuffer.z * Time.deltaTime;
	}

	public virtual void Update()
	{
		if (this.updateActive)
		{
			this.applyGravity();
			if (this.airFriction != 0) this.applyAirFriction();
			// Velocity moves the object in parent space, while the spin below turns it in self
			// space without steering the path.
			this.transform.localPosition = this.transform.localPosition + this.finalDirectionBuffer * Time.deltaTime;
			this.transform.Rotate(this.fireRotation * Time.deltaTime);
		}
	}

	public virtual void Main()
	{
	}

}
