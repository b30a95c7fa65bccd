// Stand-in for the Unity engine: MonoBehaviour, the base of scripts (life cycle state, coroutines).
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


		public static void print(object message) { Debug.Log(message); }
	}
}
