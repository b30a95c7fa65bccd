/*
 * Offers an UploadVideo operation whose Execute only writes a debug log line naming the
 * USE_EVERYPLAY definition.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class EveryplayExecution : Execution 
	{
		public Operation operation;
		
		public enum Operation
		{
			UploadVideo
		}

		public override void Execute()
		{
			if(operation == Operation.UploadVideo)
			{
				Debug.Log("EveryplayExecution: EveryPlayManager not found! Set USE_EVERYPLAY Definition.");
			}
		}
	}
}
