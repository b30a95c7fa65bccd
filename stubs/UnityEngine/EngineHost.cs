// Stand-in for the Unity engine: EngineHost, a host API that Unity itself does not have (step frames, feed input, press IMGUI buttons, answer raycasts,
// send physics messages, reset), and the engine's internals behind it (scene registry, life cycle, messages, Instantiate, Destroy, levels).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static List<string> guiTexts = new List<string>(), presses = new List<string>();
		static List<string> lastGui = new List<string>();
		internal static bool inStep, inEof;
		static float fixedAcc;
		static string pendingLevel, dataPath;

		public static string DataPath
		{
			get { if (dataPath == null) DataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? "./gamedata"; return dataPath; }
			set { dataPath = value; if (value != null) Directory.CreateDirectory(value); }
		}
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static RuntimePlatform Platform { get { return Application.platform; } set { Application.platform = value; } }
		public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool GenuineCheckAvailable, QuitRequested;
		internal static List<string> LevelNames = new List<string>();
		public static event Action<string> LevelLoaded;
		public static Func<Ray, float, int, RaycastHit?> RaycastHandler;
		public static List<string> GuiTexts { get { return new List<string>(lastGui); } }

		public static void Reset(string dataPath = null)
		{
			foreach (GameObject g in all.ToArray()) if (g._t._parent == null) DestroyNow(g);
			foreach (GameObject g in all) { g.destroyed = true; g.comps.ForEach(c => c.destroyed = true); }
			all.Clear(); destroyQueue.Clear(); resources.Clear(); Resources.files.Clear(); Coroutine.all.Clear();
			guiTexts.Clear(); presses.Clear(); lastGui.Clear(); LevelNames.Clear(); LevelLoaded = null;
			inStep = inEof = false; fixedAcc = 0f; pendingLevel = null;
			Time.Reset(); Input.Reset(); PlayerPrefs.Reset();
			Application.logCallback = null; Application.platform = RuntimePlatform.Android; Application.loadedLevelName = ""; Application.loadedLevel = 0;
			Reachability = NetworkReachability.ReachableViaLocalAreaNetwork; GenuineCheckAvailable = QuitRequested = false;
			Screen.orientation = ScreenOrientation.LandscapeLeft; Screen.sleepTimeout = SleepTimeout.SystemSetting;
			GUI.color = Color.white; GUI.matrix = Matrix4x4.identity;
			RaycastHandler = null; Physics.Reset(); Shader.ResetGlobals(); RenderSettings.Reset(); Caching.Reset(); AudioListener.volume = 1f; AudioListener.pause = false;
			EngineHost.dataPath = null;
			if (dataPath != null) DataPath = dataPath;
		}

		public static void Step(int frames, float dt = 1f / 30f) { for (int i = 0; i < frames; i++) Step(dt); }
		public static void Step(float dt = 1f / 30f)
		{
			inStep = true;
			try
			{
				Time.Advance(dt);
				foreach (MonoBehaviour m in Behaviours()) if (m.live && !m.started) { m.started = true; Send(m, "Start", null); }
				fixedAcc += Time.dt;
				for (int n = 0; Time.fixedDeltaTime > 0f && fixedAcc >= Time.fixedDeltaTime && n < 50; n++)
				{
					fixedAcc -= Time.fixedDeltaTime;
					Time.inFixed = true;
					Phase("FixedUpdate");
					Time.inFixed = false;
				}
				Phase("Update");
				Coroutine.Run(0);
				Animation.TickAll();
				Phase("LateUpdate");
				guiTexts.Clear();
				// OnGUI runs once per frame here. Unity calls it at least twice per frame (layout
				// and repaint) and again for each input event.
				Phase("OnGUI");
				lastGui = new List<string>(guiTexts);
				presses.Clear();
				inEof = true;
				Coroutine.Run(2);
				inEof = false;
				for (int n = 0; n < 8; n++)
				{
					var due = destroyQueue.FindAll(kv => kv.Value <= Time.time);
					if (due.Count == 0) break;
					destroyQueue.RemoveAll(kv => kv.Value <= Time.time);
					foreach (var kv in due) DestroyNow(kv.Key);
				}
				if (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; DoLoad(l); }
			}
			finally { Time.inFixed = inEof = inStep = false; Input.EndFrame(); }
		}

		public static void SetTouches(params Touch[] touches) { Input._touches = touches ?? new Touch[0]; }
		public static void SetMouse(Vector3 position, bool button0 = false, bool button1 = false, bool button2 = false)
		{
			Input.mousePosition = position;
			bool[] b = { button0, button1, button2 };
			for (int i = 0; i < 3; i++) { if (b[i] && !Input.mHeld[i]) Input.mDown[i] = true; Input.mHeld[i] = b[i]; }
		}
		public static void SetKey(KeyCode key, bool down) { Input.Set(Input.held, Input.down, key, down); }
		public static void SetButton(string name, bool down) { Input.Set(Input.bHeld, Input.bDown, name, down); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }
		public static void PressButton(string text) { presses.Add(text); }
		public static void SendTrigger(GameObject target, GameObject other, string message = "OnTriggerEnter") { target.SendMessage(message, other.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver); }
		public static void SendCollision(GameObject target, GameObject other, string message = "OnCollisionEnter") { target.SendMessage(message, new Collision { collider = other.GetComponent<Collider>() }, SendMessageOptions.DontRequireReceiver); }
		public static void ApplicationPause(bool paused) { Message(all.ToArray(), "OnApplicationPause", paused, SendMessageOptions.DontRequireReceiver); }
		public static void RegisterResource(string path, Object obj)
		{
			resources[path] = obj;
			if (obj is GameObject g && g._t._parent == null) { g.asset = true; Refresh(g); }
		}

		internal static bool GuiButton(string text)
		{
			guiTexts.Add(text);
			return presses.Remove(text);
		}

		static List<MonoBehaviour> Behaviours()
		{
			var l = new List<MonoBehaviour>();
			foreach (GameObject g in all.ToArray()) foreach (Component c in g.comps) if (c is MonoBehaviour m) l.Add(m);
			return l;
		}
		static void Phase(string name) { foreach (MonoBehaviour m in Behaviours()) if (m.live && m.started && !m.destroyed) Send(m, name, null); }

		internal static void Refresh(GameObject g) { foreach (GameObject x in g.Tree()) foreach (Component c in x.comps.ToArray()) if (c is Behaviour b) b.Refresh(); }

		static Dictionary<string, Type> types = new Dictionary<string, Type>();
		internal static Type FindType(string name)
		{
			Type t;
			if (types.TryGetValue(name, out t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				try { t = a.GetTypes().FirstOrDefault(x => (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x)); } catch (ReflectionTypeLoadException) { }
				if (t != null) return types[name] = t;
			}
			return null;
		}

		internal static Component AddComponent(GameObject g, Type t)
		{
			if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract) { Debug.LogError("AddComponent asking for invalid type " + t); return null; }
			if (t == typeof(Transform)) return g._t;
			// Only the first type named by a RequireComponent attribute is added. Unity's
			// attribute can name up to three types and adds each one that is missing.
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (g.GetComponent(r.m_Type0) == null) AddComponent(g, r.m_Type0);
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = g;
			Fill(c, new HashSet<Type>());
			g.comps.Add(c);
			if (c is Behaviour b) b.Refresh();
			return c;
		}

		const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static bool Core(Type t) { return t == null || t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object); }
		static bool Serializable(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& !(t.Namespace ?? "").StartsWith("System") && !t.ContainsGenericParameters && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}
		// Unity's serializer leaves no serialized field null: strings "", arrays and lists empty, [Serializable] classes new.
		static void Fill(object o, HashSet<Type> stack)
		{
			for (Type t = o.GetType(); !Core(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(o) != null) continue;
					Type ft = f.FieldType;
					object v = null;
					if (ft == typeof(string)) v = "";
					else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
					else if (Serializable(ft) && stack.Add(ft)) { v = Activator.CreateInstance(ft, true); Fill(v, stack); stack.Remove(ft); }
					if (v != null) f.SetValue(o, v);
				}
		}

		internal static Object Clone(Object orig, bool place, Vector3 pos, Quaternion rot)
		{
			if ((object)orig == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject og = orig as GameObject ?? (orig is Component oc ? oc.go : null);
			if (og == null) { Object o = orig.CloneRaw(); o.name = orig.name + "(Clone)"; map[orig] = o; RemapFields(o, map); return o; }
			GameObject ng = CopyTree(og, map);
			ng.name = og.name + "(Clone)";
			ng._t.lp = place ? pos : og._t.position;
			ng._t.lr = place ? rot : og._t.rotation;
			foreach (object c in map.Values.ToArray()) if (c is Component && !(c is Transform)) RemapFields(c, map);
			Refresh(ng);
			return (Object)map[orig];
		}
		static GameObject CopyTree(GameObject g, Dictionary<object, object> map)
		{
			var n = new GameObject(g.name) { tag = g.tag, layer = g.layer };
			n._active = g._active;
			map[g] = n; map[g._t] = n._t;
			n._t.lp = g._t.lp; n._t.lr = g._t.lr; n._t.ls = g._t.ls;
			foreach (Component c in g.comps)
				if (!(c is Transform))
				{
					var k = (Component)c.CloneRaw();
					k.go = n;
					if (k is MonoBehaviour m) m.awoken = m.live = m.started = false;
					n.comps.Add(k);
					map[c] = k;
				}
			foreach (Transform ch in g._t.kids) { GameObject cc = CopyTree(ch.go, map); cc._t._parent = n._t; n._t.kids.Add(cc._t); }
			return n;
		}
		// Instantiate copies every field; references into the copied hierarchy point at the copies; arrays, lists, dictionaries and [Serializable] classes are copied.
		static void RemapFields(object o, Dictionary<object, object> map)
		{
			for (Type t = o.GetType(); !Core(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsLiteral) continue;
					object v = f.GetValue(o), nv = Remap(v, map);
					if (!ReferenceEquals(v, nv)) f.SetValue(o, nv);
				}
		}
		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object m;
			if (map.TryGetValue(v, out m)) return m;
			if (v is Object) return v;
			Type t = v.GetType();
			if (v is Array a && t.GetArrayRank() == 1)
			{
				var n = (Array)a.Clone();
				map[v] = n;
				if (!t.GetElementType().IsValueType) for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				map[v] = l;
				foreach (object x in (IList)v) l.Add(Remap(x, map));
				return l;
			}
			// Dictionaries are copied with their entries, with values remapped and keys shared.
			// Unity's Instantiate does not do this, because its serializer skips dictionaries.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				var d = (IDictionary)Activator.CreateInstance(t);
				map[v] = d;
				foreach (DictionaryEntry e in (IDictionary)v) d[e.Key] = Remap(e.Value, map);
				return d;
			}
			if (!Serializable(t)) return v;
			object c = memberwise.Invoke(v, null);
			map[v] = c;
			RemapFields(c, map);
			return c;
		}

		internal static void DestroyNow(Object o)
		{
			if (!Object.Alive(o)) return;
			if (o is GameObject g)
			{
				List<GameObject> tree = g.Tree();
				foreach (GameObject x in tree) foreach (Component c in x.comps.ToArray()) if (c is MonoBehaviour m && m.live) { m.live = false; Send(m, "OnDisable", null); }
				foreach (GameObject x in tree) foreach (Component c in x.comps.ToArray()) if (c is MonoBehaviour m && m.awoken) Send(m, "OnDestroy", null);
				if (g._t._parent != null) g._t._parent.kids.Remove(g._t);
				foreach (GameObject x in tree) { all.Remove(x); x.destroyed = true; foreach (Component c in x.comps) Kill(c); }
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component c)
			{
				if (c is MonoBehaviour m) { if (m.live) { m.live = false; Send(m, "OnDisable", null); } if (m.awoken) Send(m, "OnDestroy", null); }
				if (c.go != null) c.go.comps.Remove(c);
				Kill(c);
			}
			else o.destroyed = true;
		}
		static void Kill(Component c) { c.destroyed = true; if (c is MonoBehaviour m) m.StopAllCoroutines(); }

		internal static Array Typed<T>(List<T> l, Type t) { Array a = Array.CreateInstance(t.IsInterface || t == typeof(object) ? typeof(T) : t, l.Count); for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i); return a; }
		internal static List<Object> FindObjects(Type t, bool first)
		{
			var l = new List<Object>();
			foreach (GameObject g in all.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				if (t.IsInstanceOfType(g)) l.Add(g);
				foreach (Component c in g.comps) if (t.IsInstanceOfType(c)) l.Add(c);
				if (first && l.Count > 0) break;
			}
			return l;
		}

		internal static void LoadLevel(string name) { if (inStep) pendingLevel = name; else DoLoad(name); }
		static void DoLoad(string name)
		{
			var keep = new List<GameObject>();
			// No scene data is read. Every root that is neither kept nor a registered resource is
			// destroyed, so the new level starts with only what LevelLoaded handlers create.
			foreach (GameObject g in all.ToArray()) if (g._t._parent == null && !g.destroyed) { if (g.keep || g.asset) keep.Add(g); else DestroyNow(g); }
			Application.loadedLevelName = name;
			// The level index comes from LevelNames rather than from a build index as in Unity. A
			// name not yet listed is appended, so starting from an empty list, loading "Menu",
			// then "Game", then "Menu" gives 0, 1, 0.
			int i = LevelNames.IndexOf(name);
			if (i < 0) { LevelNames.Add(name); i = LevelNames.Count - 1; }
			Application.loadedLevel = i;
			LevelLoaded?.Invoke(name);
			// Only kept roots and their children get OnLevelWasLoaded. Objects made by LevelLoaded
			// handlers do not, whereas Unity also sends it to the scripts of the new scene.
			foreach (GameObject g in keep) if (!g.asset && Object.Alive(g)) Message(g.Tree(), "OnLevelWasLoaded", i, SendMessageOptions.DontRequireReceiver);
		}

		// Messages and life-cycle methods: found by name (public or private, on the class or its bases), 0 or 1 parameter.
		internal static readonly object NoMethod = new object();
		static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static object Call(MonoBehaviour mb, string name, object arg, bool runCoroutine)
		{
			MethodInfo[] ms;
			if (!methods.TryGetValue((mb.GetType(), name), out ms))
			{
				var l = new List<MethodInfo>();
				for (Type b = mb.GetType(); !Core(b); b = b.BaseType)
					l.AddRange(b.GetMethods(Fields).Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.ContainsGenericParameters));
				methods[(mb.GetType(), name)] = ms = l.ToArray();
			}
			if (ms.Length == 0) return NoMethod;
			MethodInfo m = Array.Find(ms, x => arg != null ? x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg) : x.GetParameters().Length == 0) ?? ms[0];
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (arg == null) args = new[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
				else if (pt.IsInstanceOfType(arg)) args = new[] { arg };
				else try { args = new[] { Convert.ChangeType(arg, pt) }; }
					catch (Exception) { Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": the argument is a " + arg.GetType().Name); return null; }
			}
			try
			{
				object r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
				if (runCoroutine && r is IEnumerator e) mb.StartCoroutine(e);
				return r;
			}
			catch (Exception x) { Debug.LogException(x); return null; }
		}
		internal static void Send(MonoBehaviour mb, string name, object arg) { Call(mb, name, arg, true); }
		internal static void Message(IEnumerable<GameObject> gs, string name, object value, SendMessageOptions options)
		{
			bool any = false;
			foreach (GameObject g in gs)
				if (g.activeInHierarchy)
					foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour m && !m.destroyed && Call(m, name, value, true) != NoMethod) any = true;
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}
	}
}
