/*
 * Counts a UILabel from startValue toward endValue over several frames after Execute, then runs
 * executeOnFinish. Execute only computes the step and sets active; Update does the counting.
 */
using UnityEngine;

namespace pririTo
{
	public class NumericFiller : Execution 
	{
		public UILabel label;
		
		[HideInInspector]
		public bool active;
		
		private float currentValue;
		
		public float startValue;
		public float endValue;
		
		public bool adaptiveStepsize = false;
		public float steps;
		
		[HideInInspector]
		public float stepValue;
		
		public Execution executeOnFinish;
		
		void OnValidate()
		{
			// Keeps steps at 1 or more so the adaptive division never divides by zero.
			if(steps < 1.0f)
				steps = 1.0f;
		}
		
		void Awake()
		{
			currentValue = startValue;
		}
		
		public override void Execute()
		{
			FillValue();
		}
		
		public float GetCurrentValue()
		{
			return currentValue;
		}
		
		public void SetStartValue(float value)
		{
			startValue = value;
			currentValue = value;
		}
		
		public void SetValue(float value)
		{
			currentValue = value;
		}
		
		public void SetEndValue(float value)
		{
			endValue = value;
		}
		
		void FillValue()
		{
			active = true;
			
			// Example: start 0, end 100, steps 10 gives 10 per frame; without adaptiveStepsize,
			// steps is the step itself.
			stepValue = adaptiveStepsize ? Mathf.Ceil((endValue - startValue)/steps) : steps;
		}
		
		public void Finish()
		{
			active = false;
			currentValue = endValue;
			label.text = "" + (int)currentValue;
			
			if(executeOnFinish != null)
				executeOnFinish.Execute();
		}
		
		void Update()
		{
			if(active)
			{		
				// The value can pass endValue: start 0, end 25, adaptive steps 10 gives 3 per
				// frame, so 24 becomes 27 and Finish sets 25 on the next frame. An endValue below
				// the current value finishes on the first frame.
				if(currentValue >= endValue)
					Finish();
				else
				{
					currentValue += stepValue;
				}
				
				label.text = "" + (int)currentValue;
			}
		}
	}
}
