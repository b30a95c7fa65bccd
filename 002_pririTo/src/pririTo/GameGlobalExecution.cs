/*
 * Raises one of the four global game delegates in GameGlobals, picked by operation. Each call is
 * guarded by a null check because a delegate with no subscribers is null and invoking it would
 * throw.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class GameGlobalExecution : Execution 
	{
		public enum Operation
		{
			InvokeStartGameEvent,
			InvokeEndGameEvent,
			InvokePauseOnEvent,
			InvokePauseOffEvent
		}
		
		public Operation operation;
		
		public override void Execute()
		{
			if(operation == Operation.InvokeStartGameEvent && GameGlobals.gameStartEvent != null)
				GameGlobals.gameStartEvent();
			
			if(operation == Operation.InvokeEndGameEvent && GameGlobals.gameEndEvent != null)
				GameGlobals.gameEndEvent();
			
			if(operation == Operation.InvokePauseOnEvent && GameGlobals.pauseOnEvent != null)
				GameGlobals.pauseOnEvent();
			
			if(operation == Operation.InvokePauseOffEvent && GameGlobals.pauseOffEvent != null)
				GameGlobals.pauseOffEvent();
		}
	}
}
