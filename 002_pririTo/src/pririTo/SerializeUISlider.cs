/*
 * Loads a stored number into a UISlider each time it is enabled and writes the slider value back
 * under dataId on change.
 */
using UnityEngine;

namespace pririTo
{
	public class SerializeUISlider : DataConnection 
	{
		public UISlider label;
		
		public string dataId;
		
		void OnEnable()
		{
			object value = GetData(dataId);
			
			if(value != null)
			{
				float buffer = System.Convert.ToSingle(value);
				
				label.sliderValue = buffer;
			}
		}
		public void OnChange(float value)
		{
			SetData(dataId, value);
		}
	}
}
