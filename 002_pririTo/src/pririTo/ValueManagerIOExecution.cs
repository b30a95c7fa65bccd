/*
 * Sets, adds to or subtracts from valueId in the ValueManagerIO singleton by value, or saves the
 * values; Save ignores valueId and value.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class ValueManagerIOExecution : Execution 
	{
		public string valueId;
		
		public Operation operation;
		
		public int value;

		public enum Operation
		{
			Set,
			Add,
			Subtract,
			Save
		}
		
		public override void Execute()
		{
			if(operation == Operation.Set)
				Singleton<ValueManagerIO>.instance.SetValue(valueId, value);
			
			if(operation == Operation.Add)
				Singleton<ValueManagerIO>.instance.AddValue(valueId, value);
			
			if(operation == Operation.Subtract)
				Singleton<ValueManagerIO>.instance.SubValue(valueId, value);

			if(operation == Operation.Save)
				Singleton<ValueManagerIO>.instance.SaveValues();
		}
	}
}
