/*
 * Moves a 0..1 progress value forward or back over duration seconds, and turns it into an output
 * linearly, through an AnimationCurve, or through the curve and then the linear mapping. Update
 * advances it only while auto-update is on, and stops auto-update as soon as progress reaches 0 or
 * 1.
 */
using UnityEngine;

public class ValueTransform : MonoBehaviour 
{

	public string name;
	public AnimationCurve curve;
	
	public float duration = 1.0f;
	
	public float startValue = 0.0f;
	public float endValue = 0.0f;
	
	
	
	private int addDirection = 1;
	
	private int addDirectionBase;
	
	private float _progress = 0.0f;
	private float progress
	{
		get { return _progress; }
		
		set
		{
			_progress = value;
			_progress = Mathf.Clamp01(progress);
		}
	}
	
	private bool autoUpdate = false;
	
	void Start() {
		addDirectionBase = addDirection;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (autoUpdate)
		{
			addDeltaTime();
			
			if (progress <= 0.0f || progress >= 1.0f)
			{
				autoUpdate = false;
			}
		} 
	}
	
	/// <summary>
	/// Starting backward from 0, or forward from 1, ends auto-update in the first frame, because
	/// the clamped value is still at that bound.
	/// </summary>
	public void startAutoUpdate(int direction)
	{
		autoUpdate = true;
		addDirection = direction;
	}
	
	public bool isAutoUpdating()
	{
		return autoUpdate;
	}
	
	public void addDeltaTime()
	{
		// Each call moves progress by deltaTime / duration in the chosen direction, so duration 2
		// with direction 1 goes from 0 to 1 in 2 seconds.
		progress += (Time.deltaTime * (1.0f / duration) * addDirection);		
	}
	
	public void reset()
	{
		autoUpdate = false;
		addDirection = addDirectionBase;
		progress = 0.0f;
	}
	
	public float getProgress()
	{
		return progress;
	}
	
	public float getLinearValue()
	{
		return pririTo.hlpManager.valueMapper.rangeMapper( progress, 0.0f, 1.0f, startValue, endValue);
	}
	
	public float getValueFromCurve()
	{
		return curve.Evaluate(progress);
	}
	
	public float getMappedValueFromCurve() 
	{
		float curveVal = curve.Evaluate(progress);
		
		return pririTo.hlpManager.valueMapper.rangeMapper( curveVal, 0.0f, 1.0f, startValue, endValue);
	}
}
