/*
 * Graph step that forwards its operation to RateManager: rate now, which opens the store page;
 * reset the counter to ask later; or never ask again.
 */
using UnityEngine;

namespace pririTo {
	public class RateExecution : Execution {
	
		public enum Operation {
			RateApp,
			RateAppLater,
			NeverRateApp
		}
	
		public Operation operation;
	
		public override void Execute() {
			if(operation == Operation.RateApp) Singleton<RateManager>.instance.RateApp();
			if(operation == Operation.RateAppLater) Singleton<RateManager>.instance.RateAppLater();
			if(operation == Operation.NeverRateApp) Singleton<RateManager>.instance.NeverRateApp();
		}
	}
}
