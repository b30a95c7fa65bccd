/*
 * Runs each execution in the array in order, as one grouped step.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class ExecutionList : Execution {

		public string description;
		
		public Execution[] executions;
		
		public override void Execute()
		{
			foreach(Execution ex in executions)
				ex.Execute();
		}
	}
}
