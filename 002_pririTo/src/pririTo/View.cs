using UnityEngine;

namespace pririTo {
	/// <summary>
	/// A view base class.
	/// </summary>
	public class View : MonoBehaviour {
		/// <summary>
		/// The root object.
		/// </summary>
		[SerializeField]
		private GameObject rootObject = null;

		/// <summary>
		/// Gets the root.
		/// </summary>
		/// <value>The root.</value>
		public GameObject RootObject { get { return this.rootObject; } }

		/// <summary>
		/// Properties for the View.
		/// </summary>
		#region Properties

		/// <summary>
		/// A value indicating whether the view will be opened when the view is created.
		/// </summary>
		[SerializeField]
		private bool openViewOnAwake = false;

		/// <summary>
		/// Property to access the open view on awake value.
		/// </summary>
		public bool OpenViewOnAwake {
			get {
				return this.openViewOnAwake;
			}
			set {
				this.openViewOnAwake = value;
			}
		}

		/// <summary>
		/// A reference to an action to be executed when the view opens.
		/// </summary>
		[SerializeField]
		private Execution executeOnOpen = null;

		/// <summary>
		/// Property to access the execute on open value.
		/// </summary>
		public Execution ExecuteOnOpen { get { return this.executeOnOpen; } }

		/// <summary>
		/// A reference to an action to be executed when the view closes.
		/// </summary>
		[SerializeField]
		private Execution executeOnClose = null;

		/// <summary>
		/// Property to access the execute on close value.
		/// </summary>
		public Execution ExecuteOnClose { get { return this.executeOnClose; } }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is a dynamically created view.
		/// </summary>
		/// <value><c>true</c> if this instance is dynamic; otherwise, <c>false</c>.</value>
		public bool IsDynamic { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="View"/> is open.
		/// </summary>
		/// <value><c>true</c> if is open; otherwise, <c>false</c>.</value>
		public bool IsOpen { get; set; }

		#endregion

		/// <summary>
		/// Awake is called when the script instance is being loaded.
		/// </summary>
		public virtual void Awake() {
			// Without an assigned root, the first child becomes the root. A view with no children
			// keeps a null root, and Open or Close would then throw in SetActive.
			if(this.rootObject == null && this.transform.childCount > 0) {
				this.rootObject = this.transform.GetChild(0).gameObject;
			}

			// IsOpen is first forced to the opposite state so the guard in Open or Close does not
			// skip. That way the root's active state and the open/close action always run once on
			// Awake.
			if(this.openViewOnAwake) {
				this.IsOpen = false;
				this.Open();
			} else {
				this.IsOpen = true;
				this.Close();
			}
		}

		/// <summary>
		/// Create the specified viewType.
		/// </summary>
		/// <param name="viewType">View type.</param>
		public static View Create(GameObject viewType) {
			GameObject viewObject = Instantiate(viewType) as GameObject;
			View view = viewObject.GetComponent<View>();
			return view;
		}

		#region DefaultMethods

		/// <summary>
		/// Opens the view.
		/// </summary>
		public void Open() {
			if(this.IsOpen) {
				return;
			}

			this.ActivateRoot();
			if(this.executeOnOpen != null) {
				this.executeOnOpen.Execute();
			}
		}

		/// <summary>
		/// Closes the view.
		/// </summary>
		public void Close() {
			if(!this.IsOpen) {
				return;
			}

			// A close action replaces the root deactivation and does not add to it. The action
			// itself must then deactivate the root, or IsOpen stays true.
			if(this.executeOnClose != null) {
				this.executeOnClose.Execute();
			} else {
				this.DeactivateRoot();
			}
		}

		#endregion

		/// <summary>
		/// Activates the root.
		/// </summary>
		public void ActivateRoot() {
			this.rootObject.SetActive(true);
			this.IsOpen = true;
		}

		/// <summary>
		/// Deactivates the root.
		/// </summary>
		public void DeactivateRoot() {
			// Dynamic views are destroyed instead of hidden, so they cannot be reopened.
			// ViewManager re-instantiates them from its prefab list.
			if(this.IsDynamic) {
				Destroy(this.gameObject);
			} else {
				this.rootObject.SetActive(false);
			}
			this.IsOpen = false;
		}
	}
}
