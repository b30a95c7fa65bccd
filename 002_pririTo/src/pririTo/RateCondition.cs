/*
 * Graph step that asks RateManager whether the app can be rated or has been rated. It then runs
 * the success or the fail execution, skipping either one when unassigned. With executeOnStart set,
 * it runs itself once from Start.
 */
using pririTo;
using UnityEngine;

namespace pririTo {
	public class RateCondition : Execution, ICondition {
		
		public enum Operation {
			CanAppBeRated,
			HasAppBeenRated
		}
	
		public Operation operation;
		public bool executeOnStart;
		public Execution executeOnSuccess;
		public Execution executeOnFail;
	
		void Start() {
			if(executeOnStart) Execute();
		}

		public override void Execute() {
			bool result = Check();
			if(result) {
				if(executeOnSuccess != null) executeOnSuccess.Execute();
			}
			else {
				if(executeOnFail != null) executeOnFail.Execute();
			}
		}
	
		public bool Check() {
			if(operation == Operation.CanAppBeRated) return Singleton<RateManager>.instance.CanAppBeRated();
			if(operation == Operation.HasAppBeenRated) return Singleton<RateManager>.instance.HasAppBeenRated();
			// Unreachable for the two defined operations, so every defined operation gets a real
			// answer.
			return false;
		}
	}
}
