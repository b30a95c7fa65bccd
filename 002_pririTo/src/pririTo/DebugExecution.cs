/*
 * Graph step that, when executed, either logs logText through DebugManager on its default layer
 * with a "Graph-Log: " prefix or pauses the editor, depending on operation.
 */
using UnityEngine;

namespace pririTo {
	public class DebugExecution : Execution {
	
		public enum Operation {
			Log,
			Pause
		}
	
		public Operation operation;
		public string logText;

		////////////////////////////////////////////////////////////////////
		// Public methods
		////////////////////////////////////////////////////////////////////
	
		public override void Execute() {
			if(operation == Operation.Log) DebugManager.Log(this, "Graph-Log: "+logText);
			if(operation == Operation.Pause) Debug.Break();
		}
	}
}
