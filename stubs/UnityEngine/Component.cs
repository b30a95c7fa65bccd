// Stand-in for the Unity engine: Component (a part of a GameObject, with its shortcuts) and Behaviour (a component that can be enabled).
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go != null ? go._t : null; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
		public bool active { get { return go.active; } set { go.active = value; } }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(methodName, parameter, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(methodName, value, options); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { go.SendMessageUpwards(methodName, null, options); }

		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public AudioSource audio { get { return go.audio; } }
		public Camera camera { get { return go.camera; } }
		public GUIText guiText { get { return go.guiText; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled { get { return _enabled; } set { if (_enabled == value) return; _enabled = value; Refresh(); } }
		/// <summary>
		/// The base does nothing. For Light, Camera, GUILayer, GUITexture and GUIText, enabled is
		/// therefore only a stored flag, whereas in Unity disabling them stops their lighting,
		/// rendering or drawing.
		/// </summary>
		internal virtual void Refresh() { }
	}
}
