/*
 * Records a component's starting local position, scale and rotation, and lets callers restore any
 * one of them, or all three, to those recorded values.
 */
using UnityEngine;

public class BaseData : MonoBehaviour 
{
	private bool initialized;

	public Vector3 BaseLocalPosition { get; set; }
    public Vector3 BaseLocalScale { get; set; }
    public Quaternion BaseLocalRotation { get; set; }

	private void Awake()
	{
		Init();
	}
	
	/// <summary>
	/// Captures the current transform as the base. Awake runs it once, and each reset method runs
	/// it itself if Awake has not run yet, as on an object that has never been active.
	/// </summary>
	private void Init()
	{
        BaseLocalPosition = transform.localPosition;
        BaseLocalScale = transform.localScale;
        BaseLocalRotation = transform.localRotation;
		initialized = true;
	}

	public void ResetPosition()
	{
		if (!initialized) Init();
		transform.localPosition = BaseLocalPosition;
	}

	public void ResetRotation()
	{
		if (!initialized) Init();
		transform.localRotation = BaseLocalRotation;
	}

	public void ResetScale()
	{
		if (!initialized) Init();
		transform.localScale = BaseLocalScale;
	}

	public void ResetTransform()
	{
		if (!initialized) Init();
		
		transform.localPosition = BaseLocalPosition;
		transform.localRotation = BaseLocalRotation;
		transform.localScale = BaseLocalScale;
	}
}
