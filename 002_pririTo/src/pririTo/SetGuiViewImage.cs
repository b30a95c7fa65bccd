using UnityEngine;

namespace pririTo {
	/// <summary>
	/// Sets the GuiView's image.
	/// </summary>
	public class SetGuiViewImage : Execution {
		/// <summary>
		/// How to select the image.
		/// </summary>
		public enum ReferenceType {
			Texture2D,   // Takes in a Texture2D to use as the image.
			ResourcePath // Takes in a path relative to the project's Resources folder to use as the image.
		}

		/// <summary>
		/// How to select the image.
		/// </summary>
		public ReferenceType referenceType = ReferenceType.Texture2D;

		/// <summary>
		/// The name of the view manager with which the view is associated.
		/// </summary>
		public string viewManagerName = null;

		/// <summary>
		/// The name of the view.
		/// </summary>
		public string viewName = null;

		/// <summary>
		/// The name of the element whose image will be set.
		/// </summary>
		public string imageName = null;

		/// <summary>
		/// If referenceType is "Texture2D", then use this Texture2D as the image.
		/// </summary>
		public Texture2D texture = null;

		/// <summary>
		/// If referenceType is "ResourcePath", then use this path to a texture relative to the project's Resources folder as the image.
		/// </summary>
		public string imagePath = null;

		/// <summary>
		/// The image size is multiplied by this value.
		/// </summary>
		public Vector3 sizeRatio = Vector3.zero;

		/// <summary>
		/// Resolves manager and view on every call, so views opened later are still found. Failures
		/// log an error and set no image.
		/// </summary>
		public override void Execute() {
			ViewManager viewManager = ViewManager.GetViewManager(this.viewManagerName);
			if(viewManager != null) {
				GUIView view = viewManager.GetView(this.viewName) as GUIView;
				if(view != null) {
					// Only the branch matching referenceType runs. The texture is used for
					// Texture2D and imagePath for ResourcePath; the other field is ignored.
					if(this.referenceType == ReferenceType.Texture2D) {
						// sizeRatio defaults to Vector3.zero, so it must be set in the inspector
						// if SetImage multiplies the size by it.
						view.SetImage(this.imageName, this.texture, this.sizeRatio);
					}
					if(this.referenceType == ReferenceType.ResourcePath) {
						view.SetImage(this.imageName, this.imagePath, this.sizeRatio);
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
