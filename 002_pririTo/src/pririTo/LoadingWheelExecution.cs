/*
 * Graph step that calls LoadingWheel.Show or LoadingWheel.Hide according to its operation; the two
 * checks are independent, and each operation value matches only one of them.
 */
using UnityEngine;

namespace pririTo {
	public class LoadingWheelExecution : Execution {
	
		public enum Operation {
			Show,
			Hide
		}
	
		public Operation operation;

		////////////////////////////////////////////////////////////////////
		// Public methods
		////////////////////////////////////////////////////////////////////
	
		public override void Execute() {
			if(operation == Operation.Show) LoadingWheel.Show();
			if(operation == Operation.Hide) LoadingWheel.Hide();
		}
	}
}
