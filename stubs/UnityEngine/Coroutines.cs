// Stand-in for the Unity engine: coroutines and the yield instructions they wait on, run by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame { }
	public class AsyncOperation
	{
		/// <summary>
		/// Unity exposes isDone and progress to scripts. Here completion is only an internal flag
		/// set from the engine side, and a coroutine that yields the operation resumes once it is
		/// set.
		/// </summary>
		internal bool done;
	}

	public sealed class Coroutine
	{
		internal static List<Coroutine> all = new List<Coroutine>();
		internal MonoBehaviour owner;
		internal IEnumerator e;
		internal string name;
		internal bool done;
		object wait;
		int frame;
		float until;

		internal static Coroutine Start(MonoBehaviour mb, IEnumerator e, string name)
		{
			if (e == null) return null;
			if (mb.go == null || !mb.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!"); return null; }
			var c = new Coroutine { owner = mb, e = e, name = name };
			all.Add(c);
			c.Advance();
			return c;
		}

		void Advance()
		{
			bool more;
			try { more = e.MoveNext(); }
			catch (Exception x) { Debug.LogException(x); more = false; }
			if (done) return;
			if (!more) { done = true; all.Remove(this); return; }
			wait = e.Current;
			if (wait is IEnumerator n) wait = Start(owner, n, null);
			frame = Time.frameCount + (wait is WaitForEndOfFrame && EngineHost.inEof ? 1 : 0);
			if (wait is WaitForSeconds s) until = Time.time + s.seconds;
		}

		internal static void Stop(Predicate<Coroutine> p) { foreach (Coroutine c in all.FindAll(p)) { c.done = true; all.Remove(c); } }

		// phase 0: after Update, 2: end of frame
		internal static void Run(int phase)
		{
			foreach (Coroutine c in all.ToArray())
			{
				if (c.done) continue;
				if (!Object.Alive(c.owner) || !c.owner.go.activeInHierarchy) { Stop(x => x == c); continue; }
				object w = c.wait;
				bool ready = phase == 2 ? w is WaitForEndOfFrame && Time.frameCount >= c.frame
					: w is WaitForEndOfFrame ? false
					: w is Coroutine k ? k.done
					: w is WWW www ? www.isDone
					: w is AsyncOperation a ? a.done
					: Time.frameCount > c.frame && (!(w is WaitForSeconds) || Time.time >= c.until);
				if (ready) c.Advance();
			}
		}
	}
}
