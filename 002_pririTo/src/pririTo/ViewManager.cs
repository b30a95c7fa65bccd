using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace pririTo {
	/// <summary>
	/// A class responsible for holding a collection of views.
	/// </summary>
	public class ViewManager : MonoBehaviour {
		/// <summary>
		/// Dictionary of all dynamicly loaded ViewManagers
		/// </summary>
		private static Dictionary<string, ViewManager> viewManagers = new Dictionary<string, ViewManager>();

		/// <summary>
		/// Get and return a Viewmanger from a static collection
		/// </summary>
		/// <returns>The viewmanager.</returns>
		/// <param name="viewManagerName">View manager name.</param>
		public static ViewManager GetViewManager(string viewManagerName) {
			// Lookup by GameObject name. Unknown names return null, and a null name throws in
			// ContainsKey.
			if(viewManagers.ContainsKey(viewManagerName)) {
				return viewManagers[viewManagerName];
			}

			return null;
		}

		/// <summary>
		/// A list of dynamic views.
		/// </summary>
		public List<GameObject> dynamicViews = null;

		/// <summary>
		/// A collection of views.
		/// </summary>
		private Dictionary<string, View> views = new Dictionary<string, View>();

		/// <summary>
		/// The last Event that this view manager received.
		/// </summary>
		private string lastEvent = string.Empty;

		/// <summary>
		/// Gets or sets the last Event.
		/// </summary>
		/// <value>The last Event.</value>
		public string LastEvent {
			get {
				return this.lastEvent;
			}
			private set {
				this.lastEvent = value;
			}
		}

		/// <summary>
		/// Awake called when the component is first initialized.
		/// </summary>
		private void Awake() {
			// Includes inactive children, so views whose roots start hidden are still registered.
			View[] components = this.GetComponentsInChildren<View>(true);
			hlpManager.list.ComponentArrayToDictionary<View>(this.views, components);
			
			// Removes Unity's "(Clone)" suffix so instantiated managers register under their
			// prefab name. A second instance with the same name replaces the first.
			if(this.gameObject.name.Contains("(Clone)")) {
				this.gameObject.name = this.gameObject.name.Replace("(Clone)", string.Empty);
			}
			viewManagers.AddOrUpdate(this.gameObject.name, this);
		}

		#region ViewManagement

		/// <summary>
		/// Adds the view to the collection.
		/// </summary>
		/// <param name="view">view to add.</param>
		/// <param name="viewName">Name of the view.</param>
		public void AddView(string viewName, View view) {
			// Duplicates are only warned about; the new view overwrites the old entry.
			if(this.views.ContainsKey(viewName)) {
				DebugManager.LogWarning(this, "View with id: " + viewName + " already added to collection.");
			}

			this.views.AddOrUpdate(viewName, view);
		}

		/// <summary>
		/// Gets the view.
		/// </summary>
		/// <returns>The view.</returns>
		/// <param name="viewName">View name.</param>
		public View GetView(string viewName) {
			if(this.views.ContainsKey(viewName)) {
				return this.views[viewName];
			}

			DebugManager.LogWarning(this, "View with id: " + viewName + " not found in the collection.");
			return null;
		}

		/// <summary>
		/// Opens the view.
		/// </summary>
		/// <param name="viewId">View identifier.</param>
		public void OpenView(string viewId) {
			// Names not registered are looked up in dynamicViews and instantiated from there.
			if(this.views.ContainsKey(viewId)) {
				this.views[viewId].Open();
			} else {
				OpenDynamicView(viewId);
			}
		}

		/// <summary>
		/// Closes the view.
		/// </summary>
		/// <param name="viewId">View identifier.</param>
		public void CloseView(string viewId) {
			if(this.views.ContainsKey(viewId)) {
				this.views[viewId].Close();
				// Dynamic views destroy themselves on close, so their entry is removed. The next
				// OpenView then creates a fresh instance.
				if(this.views[viewId].IsDynamic) {
					this.views.Remove(viewId);
				}
			}
		}

		/// <summary>
		/// Closes the view after the specified seconds.
		/// </summary>
		/// <param name="viewId">View identifier.</param>
		/// <param name="seconds">Seconds.</param>
		public void CloseViewAfter(string viewId, float seconds) {
			StartCoroutine(CloseViewRoutine(viewId, seconds));
		}

		/// <summary>
		/// Routine for closing a view after a couple of seconds.
		/// </summary>
		/// <returns>The view routine.</returns>
		/// <param name="viewId">View identifier.</param>
		/// <param name="seconds">Seconds.</param>
		private IEnumerator CloseViewRoutine(string viewId, float seconds) {
			yield return new WaitForSeconds(seconds);
			this.CloseView(viewId);
		}

		/// <summary>
		/// Method to open dynamic views.
		/// </summary>
		/// <param name="viewId">View identifier.</param>
		private void OpenDynamicView(string viewId) {
			// dynamicViews must not be null for unknown ids. Every prefab whose name matches is
			// instantiated, and each one overwrites the previous entry.
			foreach(GameObject dynamicView in this.dynamicViews) {
				if(dynamicView != null && dynamicView.name == viewId) {
					View view = View.Create(dynamicView);
					if(view != null) {
						view.transform.parent = this.transform;
						// Resets the scale after reparenting so the new view is not scaled by the
						// parent's transform.
						view.transform.localScale = Vector3.one;
						view.IsDynamic = true;
						this.AddView(viewId, view);
						view.Open();
					} else {
						DebugManager.LogError(this, "The View you are trying to create has no View script attached!");
					}
				}
			}
		}
		
		#endregion

		/// <summary>
		/// Sends an event to all active Views in this ViewManger
		/// </summary>
		/// <param name="eventName">Event name.</param>
		public void SendEvent(string eventName) {
			DebugManager.Log(this, "SendEvent: " + eventName);
			this.LastEvent = eventName;
			// SendMessage reaches only components on this GameObject, not its children. A missing
			// receiver raises an error.
			this.gameObject.SendMessage("OnCustomEvent", eventName);
		}
	}
}
