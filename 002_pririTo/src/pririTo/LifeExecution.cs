/*
 * Adds or subtracts value lives through the LifeManager singleton, or handles GiveMax as its own
 * case.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class LifeExecution : Execution 
	{
		public Operation operation;
		
		public int value;
		
		public enum Operation
		{
			Add,
			Sub,
			GiveMax
		}
		
		public override void Execute()
		{
			if(operation == Operation.Add)
				Singleton<LifeManager>.instance.AddLife(value);
			
			if(operation == Operation.Sub)
				Singleton<LifeManager>.instance.SubLife(value);

			// GiveMax ignores value and passes MaxLifeCount to AddLife.
			if(operation == Operation.GiveMax)
				Singleton<LifeManager>.instance.AddLife(Singleton<LifeManager>.instance.MaxLifeCount);
		}
	}
}
