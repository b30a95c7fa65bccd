/*
 * Records a transform's local position and scale in Awake, then lets callers add fixed offsets
 * that accumulate and later restore the recorded values.
 */
using UnityEngine;

public class TransformAction : MonoBehaviour {
	
	public Transform targetTransform;
	public Vector3 positionOffset;
	public Vector3 scaleOffset;
	private Vector3 baseLocalPosition;
	private Vector3 baseLocalScale;
	
	
	// Use this for initialization
	void Awake () {
		// Without an assigned target, the component's own transform is used.
		if (this.targetTransform == null) {
			this.targetTransform = this.transform;
		}
		// The baseline is captured only here, so the reset methods return to the Awake-time
		// values.
		this.baseLocalPosition = this.targetTransform.localPosition;
		this.baseLocalScale = this.targetTransform.localScale;
	}
	
	public void offsetPosition()
	{
		// Offsets accumulate: two calls with (0,1,0) move the target up by 2 from wherever it was.
		this.targetTransform.localPosition += this.positionOffset;
	}
	
	public void offsetScale()
	{
		this.targetTransform.localScale += this.scaleOffset;
	}
	
	public void resetLocalPosition()
	{
		this.targetTransform.localPosition = this.baseLocalPosition;
	}
	
	public void resetLocalScale()
	{
		this.targetTransform.localScale = this.baseLocalScale;
	}
	
}
