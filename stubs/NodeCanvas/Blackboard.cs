// Replacement for the NodeCanvas framework: the blackboard, its variables (VariableData components on its
// GameObject) and the BB variables that tasks read by name.
using System;
using NodeCanvas.Variables;
using UnityEngine;

namespace NodeCanvas
{
	public class Blackboard : MonoBehaviour
	{
		private VariableData GetData(string dataName)
		{
			foreach (VariableData data in GetComponents<VariableData>())
				if (data.dataName == dataName) return data;
			return null;
		}

		public T GetDataValue<T>(string dataName)
		{
			VariableData data = GetData(dataName);
			return data != null && data.objectValue is T ? (T)data.objectValue : default(T);
		}

		// Adds the variable when the blackboard has none of that name.
		public void SetDataValue(string dataName, object value)
		{
			VariableData data = GetData(dataName);
			if (data == null)
			{
				data = gameObject.AddComponent<VariableData>();
				data.dataName = dataName;
			}
			data.objectValue = value;
		}
	}
}

namespace NodeCanvas.Variables
{
	public class VariableData : MonoBehaviour
	{
		public string dataName;
		public virtual object objectValue { get; set; }

		// Nothing listens for value changes here.
		protected void OnValueChanged(object value) { }
	}

	// With a dataName the value lives in the task's blackboard under that name, else in the variable itself.
	[Serializable]
	public abstract class BBVariable
	{
		public string dataName;
		internal Blackboard bb;

		protected bool useBlackboard { get { return !string.IsNullOrEmpty(dataName) && bb != null; } }
	}

	[Serializable]
	public class BBString : BBVariable
	{
		[SerializeField]
		private string _value;

		public string value
		{
			get { return useBlackboard ? bb.GetDataValue<string>(dataName) : _value; }
		}
	}
}
