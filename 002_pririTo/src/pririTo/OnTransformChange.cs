/*
 * Condition on a Transform: HasChildren is true when target has at least one child. Execute then
 * runs the success or fail Execution and skips one that is unset; executeOnStart triggers the
 * check in Start.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class OnTransformChange : Execution, ICondition
	{
		public bool executeOnStart = false;
		public Execution executeOnSuccess;
		public Execution executeOnFail;

		public Operation operation;
		public Transform target;
		
		public enum Operation {HasChildren};
	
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
		
		//conditionInterface.Check
		public bool Check()
		{
			switch (operation)
			{
			case Operation.HasChildren:
				if (target.childCount > 0) {
					return true;
				}
				else {
					return false;
				}
			}

			// Reached only for an operation the switch does not handle.
			return false;
		}
	}
}
