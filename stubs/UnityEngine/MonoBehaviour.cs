// Stand-in for the Unity engine: MonoBehaviour, the base of scripts (life cycle state, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;
		public bool useGUILayout = true;

		internal override void Refresh()
		{
			if (destroyed || go == null) return;
			if (go.activeInHierarchy && !awoken) { awoken = true; EngineHost.Send(this, "Awake", null); }
			bool want = _enabled && go.activeInHierarchy && !destroyed;
			if (want != live) { live = want; EngineHost.Send(this, want ? "OnEnable" : "OnDisable", null); }
			if (!go.activeInHierarchy) StopAllCoroutines();
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Coroutine.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			object r = EngineHost.Call(this, methodName, value, false);
			if (!(r is IEnumerator)) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Coroutine.Start(this, (IEnumerator)r, methodName);
		}
		public void StopCoroutine(string methodName) { Coroutine.Stop(c => ReferenceEquals(c.owner, this) && c.name == methodName); }
		public void StopAllCoroutines() { Coroutine.Stop(c => ReferenceEquals(c.owner, this)); }

		internal class Inv { public MonoBehaviour mb; public string name; public float at, rate; }
		internal static List<Inv> invokes = new List<Inv>();
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new Inv { mb = this, name = methodName, at = Time.time + time, rate = repeatRate }); }
		public void CancelInvoke() { invokes.RemoveAll(i => ReferenceEquals(i.mb, this)); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => ReferenceEquals(i.mb, this) && i.name == methodName); }
		public bool IsInvoking() { return invokes.Exists(i => ReferenceEquals(i.mb, this)); }
		public bool IsInvoking(string methodName) { return invokes.Exists(i => ReferenceEquals(i.mb, this) && i.name == methodName); }
		internal static void RunInvokes()
		{
			foreach (Inv i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || Time.time < i.at) continue;
				if (i.rate > 0f) i.at += i.rate; else invokes.Remove(i);
				if (!Alive(i.mb)) invokes.Remove(i);
				else if (EngineHost.Call(i.mb, i.name, null, false) == EngineHost.NoMethod) Debug.LogError("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.name + " couldn't be called.");
			}
		}

		public static void print(object message) { Debug.Log(message); }
	}
}
