// Stand-in for the Unity engine: GameObject, a named, tagged, activatable holder of components in the scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal Transform _t;
		internal List<Component> comps = new List<Component>();
		internal bool keep, asset, _active = true;
		/// <summary>
		/// Any string is stored as the tag here, while Unity throws when a tag that is not defined
		/// in the project is assigned.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is stored here, while Unity accepts only layers 0 to 31 and logs an error for
		/// any other value.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			_t = new Transform { go = this };
			comps.Add(_t);
			EngineHost.all.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return _t; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && !destroyed && (_t._parent != null ? _t._parent.go.activeInHierarchy : !asset); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value) { if (_active == value) return; _active = value; EngineHost.Refresh(this); }
		public void SetActiveRecursively(bool state) { foreach (GameObject g in Tree()) g._active = state; EngineHost.Refresh(this); }

		internal List<GameObject> Tree(List<GameObject> l = null)
		{
			l = l ?? new List<GameObject>();
			l.Add(this);
			foreach (Transform c in _t.kids.ToArray()) c.go.Tree(l);
			return l;
		}

		public Component GetComponent(Type type) { foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { foreach (Component c in comps) if (c.GetType().Name == type || c.GetType().FullName == type) return c; return null; }
		public T[] GetComponents<T>() { return comps.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray(); }
		public Component GetComponentInChildren(Type type)
		{
			foreach (GameObject g in Tree()) if (g.activeInHierarchy) { Component c = g.GetComponent(type); if (c != null) return c; }
			return null;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var l = new List<Component>();
			foreach (GameObject g in Tree()) if (includeInactive || g.activeInHierarchy) l.AddRange(g.comps.FindAll(c => type.IsInstanceOfType(c)));
			return (Component[])EngineHost.Typed(l, type);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c); }
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = _t; t != null; t = t._parent) if (t.go.activeInHierarchy) { Component c = t.go.GetComponent(type); if (c != null) return c; }
			return null;
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component AddComponent(Type componentType) { return EngineHost.AddComponent(this, componentType); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { Type t = EngineHost.FindType(className); if (t == null) { Debug.LogError("AddComponent: class '" + className + "' not found"); return null; } return AddComponent(t); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { EngineHost.Message(new List<GameObject> { this }, methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { EngineHost.Message(Tree(), methodName, parameter, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			var l = new List<GameObject>();
			for (Transform t = _t; t != null; t = t._parent) l.Add(t.go);
			EngineHost.Message(l, methodName, value, options);
		}
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool abs = name[0] == '/';
			string p = abs ? name.Substring(1) : name;
			int s = p.IndexOf('/');
			string first = s < 0 ? p : p.Substring(0, s);
			foreach (GameObject g in EngineHost.all.ToArray())
			{
				if (g.name != first || (abs && g._t._parent != null)) continue;
				Transform t = s < 0 ? g._t : g._t.Find(p.Substring(s + 1));
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}
		/// <summary>
		/// An unknown tag just finds nothing and gives null in this stub, unlike Unity, which
		/// throws for a tag that is not defined in the project.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return EngineHost.all.Find(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineHost.all.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}
}
