using UnityEngine;

namespace pririTo {
	/// <summary>
	/// An execution for awards.
	/// </summary>
	public class AwardExecution : Execution {
		/// <summary>
		/// Possible operations for this execution.
		/// </summary>
		public enum Operation {
			GiveAward
		}

		/// <summary>
		/// The operation.
		/// </summary>
		public Operation operation = Operation.GiveAward;

		/// <summary>
		/// The award identifier.
		/// </summary>
		public string awardId = null;

		/// <summary>
		/// Execute the AwardExecution.
		/// </summary>
		public override void Execute() {
			// The award id is passed through unchanged; the manager handles unknown or null ids.
			if(operation == Operation.GiveAward) {
				Singleton<AwardManager>.instance.awardById(awardId);
			}
		}
	}
}
