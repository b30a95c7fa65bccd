/*
 * Stores an event name as a string variable. Setting objectValue casts the new value to string and
 * raises OnValueChanged only when it differs. The serialized system type is read-only.
 */
using NodeCanvas;
using UnityEngine;

namespace NodeCanvas.Variables
{
	[AddComponentMenu("")]
	public class EventNameData : VariableData
	{
		[SerializeField]
		private pririTo.Enums.SystemType _objectType;
        
		[SerializeField]
		private string value = string.Empty;

		public override object objectValue
		{
			get
			{
				return this.value;
			}
			set
			{
				if (this.value != (string)value)
				{
					this.value = (string)value;
					this.OnValueChanged(value);
				}
			}
		}

		public pririTo.Enums.SystemType objectType
		{
			get
			{
				return this._objectType;
			}
		}
	}
}
