/*
 * Runs the assigned execution on every physics step.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class StartExecutionOnFixedUpdate : MonoBehaviour 
	{
		public Execution execution;
		
		void FixedUpdate()
		{
			if(execution != null)
				execution.Execute();
		}
	}
}
