/*
 * Condition that checks whether the running platform equals the chosen one, then runs
 * executeOnSuccess or executeOnFail, either of which may be unset; executeOnStart triggers this
 * from Start.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class OnOS : Execution, ICondition
	{
		public bool executeOnStart = false;
		public Execution executeOnSuccess;
		public Execution executeOnFail;

		public RuntimePlatform platform;
	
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
			if (Application.platform == platform) {
				return true;
			}

			return false;
		}
	}
}
