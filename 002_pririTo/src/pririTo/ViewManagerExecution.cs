using UnityEngine;

namespace pririTo {
	/// <summary>
	/// An Execution for a ViewManager.
	/// </summary>
	public class ViewManagerExecution : Execution {
		/// <summary>
		/// The available operations for this execution.
		/// </summary>
		public enum Operation {
			Open, // Opens the view.
			Close // Closes the view.
		}

		/// <summary>
		/// The name of the ViewManager managing the view.
		/// </summary>
		public string viewManagerName = null;

		/// <summary>
		/// The operation.
		/// </summary>
		public Operation operation = Operation.Open;

		/// <summary>
		/// Name of the View to open or close.
		/// </summary>
		public string viewName = null;

		/// <summary>
		/// The seconds after which to close the view. Use only with Operation.Open!
		/// </summary>
		public float closeViewAfterSeconds = 0f;

		/// <summary>
		/// Execute the specified ViewManagerExecution.
		/// </summary>
		public override void Execute() {
			ViewManager viewManager = ViewManager.GetViewManager(this.viewManagerName);
			if(viewManager != null) {
				if(this.operation == Operation.Open) {
					viewManager.OpenView(this.viewName);
				}
				if(this.operation == Operation.Close) {
					viewManager.CloseView(this.viewName);
				}
				// Any non-zero delay schedules a close, even for a Close operation. Negative
				// values close on the next frame.
				if(this.closeViewAfterSeconds != 0) {
					viewManager.CloseViewAfter(this.viewName, this.closeViewAfterSeconds);
				}
			} else {
				DebugManager.LogError(this, "View Manager with the name " + this.viewManagerName + " not found!");
			}
		}
	}
}
