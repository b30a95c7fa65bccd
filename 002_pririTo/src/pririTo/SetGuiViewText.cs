using UnityEngine;

namespace pririTo {
	/// <summary>
	/// Sets the GuiView's text.
	/// </summary>
	public class SetGuiViewText : Execution {
		/// <summary>
		/// How to interpret the input string.
		/// </summary>
		public enum TextType {
			Localized, // Input is a key to use for a localized string.
			Direct     // Input is interpreted directly as the text that will be displayed.
		}

		/// <summary>
		/// The name of the view manager with which the view is associated.
		/// </summary>
		public string viewManagerName = null;

		/// <summary>
		/// The name of the view.
		/// </summary>
		public string viewName = null;

		/// <summary>
		/// The name of the text field.
		/// </summary>
		public string textFieldName = null;

		/// <summary>
		/// How to interpret the input string.
		/// </summary>
		public TextType textType = TextType.Localized;

		/// <summary>
		/// Only if the textType is "Localized"! The category of the localized string.
		/// </summary>
		public string textCategory = null;

		/// <summary>
		/// The actual text input.
		/// </summary>
		public string textValue = null;

		/// <summary>
		/// Resolves manager and view on each call. A missing manager or a view that is not a
		/// GUIView only logs an error.
		/// </summary>
		public override void Execute() {
			ViewManager viewManager = ViewManager.GetViewManager(this.viewManagerName);
			if(viewManager != null) {
				GUIView view = viewManager.GetView(this.viewName) as GUIView;
				if(view != null) {
					if(this.textType == TextType.Direct) {
						view.SetText(this.textFieldName, this.textValue);
					}
					// In Localized mode textValue is passed as the key together with textCategory.
					// In Direct mode textCategory is ignored.
					if(this.textType == TextType.Localized) {
						view.SetLocalizedText(this.textFieldName, this.textValue, this.textCategory);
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
