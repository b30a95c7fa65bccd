/*
 * Runs executeOnSuccess or executeOnFail depending on Check, optionally from Start; Check returns
 * false, so the fail branch is the one taken.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class OnEveryplayVideoAvailable : Execution, ICondition 
	{
		public bool executeOnStart;
		public Execution executeOnSuccess;
		public Execution executeOnFail;
		
		void Start()
		{
			if(executeOnStart)
				Execute();
		}

		public override void Execute()
		{
			if(Check())
			{		
				if(executeOnSuccess != null)
					executeOnSuccess.Execute();
			}		
			else
			{		
				if(executeOnFail != null)
					executeOnFail.Execute();
			}
		}
		
		public bool Check()
		{
			return false;
		}
	}
}
