using UnityEngine;

namespace pririTo {
	/// <summary>
	/// Sets the GuiView element's active state.
	/// </summary>
	public class SetGuiViewElementState : Execution {
		/// <summary>
		/// The operation to execute.
		/// </summary>
		public enum Operation {
			Activate,  // Activates the element.
			Deactivate // Deactivates the element.
		}

		/// <summary>
		/// The operation to execute.
		/// </summary>
		public Operation operation = Operation.Activate;

		/// <summary>
		/// The name of the view manager with which the view is associated.
		/// </summary>
		public string viewManagerName = null;

		/// <summary>
		/// The name of the view.
		/// </summary>
		public string viewName = null;

		/// <summary>
		/// The name of the element.
		/// </summary>
		public string elementName = null;

		/// <summary>
		/// Looks the view up by manager name and view name at call time. A missing manager or a
		/// view that is not a GUIView only logs an error; nothing is activated.
		/// </summary>
		public override void Execute() {
			ViewManager viewManager = ViewManager.GetViewManager(this.viewManagerName);
			if(viewManager != null) {
				GUIView view = viewManager.GetView(this.viewName) as GUIView;
				if(view != null) {
					// Two separate ifs rather than else-if; with a two-value enum exactly one
					// branch runs.
					if(this.operation == Operation.Activate) {
						view.ActivateElement(this.elementName);
					}
					if(this.operation == Operation.Deactivate) {
						view.DeactivateElement(this.elementName);
					}
				} else {
					DebugManager.LogError(this, this.viewName + ": View cast to GUIView failed!");
				}
			} else {
				DebugManager.LogError(this, "View Manager with the name " + this.viewManagerName + " not found!");
			}
		}
	}
}
