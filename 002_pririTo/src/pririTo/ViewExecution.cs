using UnityEngine;

namespace pririTo {
	/// <summary>
	/// An Execution for a View.
	/// </summary>
	public class ViewExecution : Execution {
		/// <summary>
		/// The available operations for this execution.
		/// </summary>
		public enum Operation {
			Open, // Opens the view.
			Close // Closes the view.
		}

		/// <summary>
		/// The view.
		/// </summary>
		public View view = null;

		/// <summary>
		/// The name of the view manager.
		/// </summary>
		public string viewManagerName = null;

		/// <summary>
		/// The name of the view.
		/// </summary>
		public string viewName = null;

		/// <summary>
		/// The selected operation.
		/// </summary>
		public Operation operation = Operation.Open;

		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start() {
			this.FindObject();
		}

		/// <summary>
		/// Finds the target view object.
		/// </summary>
		private void FindObject() {
			// A directly assigned view wins; the name lookup runs only once in Start. A view
			// created after Start is not found, and Execute then throws on the null view.
			if(this.view == null) {
				ViewManager viewManager = ViewManager.GetViewManager(this.viewManagerName);
				if(viewManager != null) {
					this.view = viewManager.GetView(this.viewName);
				}
			}
		}

		/// <summary>
		/// Execute the specified ViewtExecution.
		/// </summary>
		public override void Execute() {
			if(this.operation == Operation.Open) {
				this.view.Open();
			}
			if(this.operation == Operation.Close) {
				this.view.Close();
			}
		}
	}
}
