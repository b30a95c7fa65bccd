/*
 * Runs the assigned execution every frame while this component is enabled.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class StartExecutionOnUpdate : MonoBehaviour 
	{
		public Execution execution;
		
		void Update()
		{
			if(execution != null)
				execution.Execute();
		}
	}
}
