// Stand-in for the Unity engine: UnityEngine.Object, the base of engine objects (name, id, destroyed objects compare as null, Destroy, Instantiate, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
		internal static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { bool an = !Alive(a), bn = !Alive(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		internal Object CloneRaw() { var o = (Object)MemberwiseClone(); o.id = ++lastId; o.destroyed = false; return o; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if ((object)obj != null) EngineHost.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target) { GameObject g = target as GameObject ?? (target is Component c ? c.gameObject : null); if (g != null) g.keep = true; }
		public static Object Instantiate(Object original) { return EngineHost.Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineHost.Clone(original, true, position, rotation); }
		public static Object FindObjectOfType(Type type) { var a = EngineHost.FindObjects(type, true); return a.Count > 0 ? a[0] : null; }
		public static Object[] FindObjectsOfType(Type type) { return (Object[])EngineHost.Typed(EngineHost.FindObjects(type, false), type); }
	}
}
