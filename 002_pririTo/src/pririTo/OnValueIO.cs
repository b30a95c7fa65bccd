/*
 * Condition that compares an integer read from ValueManagerIO under valueId with compareValue,
 * using the chosen compareType. It then runs the success or fail Execution if one is set, and
 * executeOnStart runs it from Start.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class OnValueIO : Execution, ICondition
	{
		public bool executeOnStart = false;
		public Execution executeOnSuccess;
		public Execution executeOnFail;

		public string valueId;
		public int compareValue;
		public CustomDataType.CompareType compareType;
	
		private void Start()
		{
			if (executeOnStart) Execute();
		}
		
		//ExecutionInterface.Execute
		public override void Execute()
		{
			bool checkReturn = Check();
			if (checkReturn)
			{
				if (executeOnSuccess != null) executeOnSuccess.Execute();
			}
			else
			{
				if (executeOnFail != null) executeOnFail.Execute();
			}
		}
		
		//ConditionInterface.Check
		public bool Check()
		{
			// The stored value is the left operand: with value 5, compareValue 3 and Greater, 5 >
			// 3 gives true. Because of &&, only the line whose compareType matches reads the
			// value.
			if (compareType == CustomDataType.CompareType.Equal && ValueManagerIO.instance.GetValue(valueId) == compareValue) return true;
			if (compareType == CustomDataType.CompareType.NotEqual && ValueManagerIO.instance.GetValue(valueId) != compareValue) return true;
			if (compareType == CustomDataType.CompareType.Greater && ValueManagerIO.instance.GetValue(valueId) > compareValue) return true;
			if (compareType == CustomDataType.CompareType.Smaller && ValueManagerIO.instance.GetValue(valueId) < compareValue) return true;
			if (compareType == CustomDataType.CompareType.GreaterOrEqual && ValueManagerIO.instance.GetValue(valueId) >= compareValue) return true;
			if (compareType == CustomDataType.CompareType.SmallerOrEqual && ValueManagerIO.instance.GetValue(valueId) <= compareValue) return true;
		
			// A compareType matched by none of the lines above returns false.
			return false;
		}
	}
}
