/*
 * Moves an object each frame while it is switched on and the shared globals object is not paused.
 * It moves along its own forward axis, a fixed world direction or a direction in parent space.
 * Other code drives it through initObject, startObject, stopObject and resetObject, and
 * resetObject puts it back at its start and, unless told not to, hides it. Once its local z passes
 * that of finalPosition, it either jumps back to rewindPosition's z or sinks until it drops below
 * world y -10 and stops.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class AutoMoverTriggered : MonoBehaviour
{
	/// <summary>
	/// Found by tag in Start; its animPause flag halts all movement in Update.
	/// </summary>
	private globals global;
	public float forwardSpeed;
	/// <summary>
	/// When set, initObject switches movement on only on the first call after each reset.
	/// </summary>
	public bool oneTimeInit;
	private bool initDone;
	private GameObject target;
	private Vector3 startPosition;
	private bool autoMoverActive;
	public bool globalTransition;
	public bool forwardTransition;
	public Vector3 moveDir;
	public bool autoStart;
	public bool dontDisableOnReset;
	public Transform finalPosition;
	public Transform rewindPosition;
	
	

	public virtual void Start()
	{
		GameObject globalsObject;
		globalsObject = GameObject.FindWithTag("globals");
		// Start needs a GameObject tagged "globals"; FindWithTag returns null otherwise and the
		// GetComponent call on it throws.
		this.global = (globals) globalsObject.GetComponent("globals");
		this.startPosition = this.transform.localPosition;
		this.autoMoverActive = false;
		// A zero moveDir would leave the object still, so it falls back to (0,0,1).
		if (this.moveDir.magnitude == 0) this.moveDir = new Vector3((float) 0, (float) 0, (float) 1);
		if (this.autoStart) this.autoMoverActive = true;
		// Without an assigned finalPosition, a child of the parent named "finalPosition" is used;
		// if none exists it stays null and Update skips the end check.
		if (this.transform.parent != null && this.finalPosition == null) this.finalPosition = this.transform.parent.Find("finalPosition");
	}

	/// <summary>
	/// Runs as a coroutine: position and flags reset at once, and the object and its children are
	/// deactivated one 0.01 s wait later unless dontDisableOnReset is set.
	/// </summary>
	public virtual IEnumerator resetObject()
	{
		this.transform.localPosition = this.startPosition;
		this.autoMoverActive = false;
		this.initDone = false;
		if (!this.dontDisableOnReset)
		{
			yield return new WaitForSeconds(0.01f);
			this.gameObject.SetActiveRecursively(false);
		}
	}

	public virtual void rewindObject()
	{
		float rewindZ;
		Vector3 localPos;
		// Only z comes from rewindPosition, so x and y stay where they are and the object restarts
		// its run along z without shifting sideways.
		rewindZ = this.rewindPosition.localPosition.z;
		localPos = this.transform.localPosition;
		localPos.z = rewindZ;
		this.transform.localPosition = localPos;
	}

	public virtual void initObject()
	{
		if (this.oneTimeInit)
		{
			// With oneTimeInit, a repeat call before resetObject leaves the active flag as it is.
			if (!this.initDone) this.autoMoverActive = true;
		}
		else this.autoMoverActive = true;
		this.initDone = true;
	}

	public virtual void stopObject()
	{
		this.autoMoverActive = false;
	}

	public virtual void startObject()
	{
		this.autoMoverActive = true;
	}

	public virtual void Update()
	{
		float fallY;
		Vector3 localPos;
		if (!this.global.animPause && this.autoMoverActive)
		{
			// forwardTransition takes priority over globalTransition, and only the last branch
			// moves in parent space; each frame covers forwardSpeed × deltaTime, e.g. 4 units/s at
			// 60 fps is about 0.067.
			if (this.forwardTransition) this.transform.position = this.transform.position + this.transform.forward * this.forwardSpeed * Time.deltaTime;
			else if (this.globalTransition) this.transform.position = this.transform.position + this.moveDir * this.forwardSpeed * Time.deltaTime;
			else this.transform.localPosition = this.transform.localPosition + this.moveDir * this.forwardSpeed * Time.deltaTime;
			if (this.finalPosition != null)
			{
				// The end test compares local z only, so it suits movers heading toward +z in
				// parent space.
				if (!(this.transform.localPosition.z <= this.finalPosition.localPosition.z))
				{
					if (this.rewindPosition != null) this.rewindObject();
					else
					{
						// Sinks at a constant 9.81 units per second rather than accelerating; at
						// 60 fps that is about 0.16 per frame.
						fallY = this.transform.localPosition.y - 9.8100004f * Time.deltaTime;
						localPos = this.transform.localPosition;
						localPos.y = fallY;
						this.transform.localPosition = localPos;
						// Below world y -10 the mover switches off and stays off until initObject
						// or startObject.
						if (!(this.transform.position.y >= -10.0f)) this.autoMoverActive = false;
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}

}
