// Stand-in for the Unity engine: Animation keeps its clips, the playing states and the queue; a state's time runs with Time.time (no pose is computed) and clip events are sent, with their string parameter, as they are passed; a blend or cross-fade starts the state at once.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Time moves lazily here: Tick runs when the component or a state is read, or on TickAll,
	/// advancing each playing state by elapsed Time.time times its speed and stopping Once or
	/// Default states at the clip's end, then plays the first queued name once none is on; Refresh
	/// plays the default clip each time the object becomes live.
	/// </summary>
	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1, BasedOnClipBounds = 2, BasedOnUserBounds = 3 }

	public class TrackedReference
	{
		public static implicit operator bool(TrackedReference exists) { return exists != null; }
	}

	public sealed class AnimationEvent
	{
		public string functionName = "", stringParameter = "";
		public float time;
	}

	public sealed class AnimationClip : Object
	{
		List<AnimationEvent> eventList = new List<AnimationEvent>();
		public float length;
		public WrapMode wrapMode;
		public AnimationEvent[] events { get { return eventList.ToArray(); } }
		public void AddEvent(AnimationEvent evt) { eventList.Add(evt); }
	}

	[System.Serializable]
	public sealed class AnimationState : TrackedReference
	{
		internal Animation owner;
		internal bool on;
		float t, stamp, sp = 1f;
		WrapMode wm;
		public string name;
		public AnimationClip clip;
		public int layer;
		internal AnimationState(Animation owner, AnimationClip clip, string name) { this.owner = owner; this.clip = clip; this.name = name; wm = clip.wrapMode; }
		public float time { get { owner.Tick(); return t; } set { owner.Tick(); t = value; } }
		public float speed { get { owner.Tick(); return sp; } set { owner.Tick(); sp = value; } }
		public float length { get { return clip.length; } }
		internal void Start() { if (!on) { t = 0f; stamp = Time.time; } on = true; }
		internal void Advance()
		{
			if (!on) { stamp = Time.time; return; }
			float from = t; t += (Time.time - stamp) * sp; stamp = Time.time;
			WrapMode m = wm == WrapMode.Default ? owner.wrapMode : wm;
			float end = clip.length;
			if (t > from && sp > 0f) foreach (AnimationEvent e in clip.events)
				if (m == WrapMode.Loop && end > 0f ? Mathf.Floor((t - e.time) / end) > Mathf.Floor((from - e.time) / end) : e.time > from && e.time <= t || from == 0f && e.time == 0f) owner.gameObject.SendMessage(e.functionName, e.stringParameter);
			if ((m == WrapMode.Once || m == WrapMode.Default) && (sp > 0f ? t >= end : t <= 0f)) { on = false; t = 0f; }
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		readonly List<string> queue = new List<string>();
		bool ticking;
		int liveId;
		public AnimationClip clip;
		public WrapMode wrapMode;
		public AnimationCullingType cullingType;
		internal static void TickAll() { foreach (Animation a in FindObjectsOfType(typeof(Animation))) a.Tick(); }
		internal override void Refresh()
		{
			bool want = enabled && gameObject.activeInHierarchy;
			if (want && liveId != gameObject.GetInstanceID() && clip != null) Play();
			liveId = want ? gameObject.GetInstanceID() : 0;
		}
		internal void Tick()
		{
			if (ticking) return;
			ticking = true;
			foreach (AnimationState s in states.ToArray()) s.Advance();
			ticking = false;
			if (queue.Count > 0 && !states.Exists(s => s.on)) { string q = queue[0]; queue.RemoveAt(0); Play(q); }
		}
		public AnimationState this[string name] { get { Tick(); return states.Find(s => s.name == name); } }
		public bool isPlaying { get { Tick(); return states.Exists(s => s.on); } }
		public IEnumerator GetEnumerator() { Tick(); return states.ToArray().GetEnumerator(); }
		AnimationClip GetClip(string name) { AnimationState s = states.Find(x => x.name == name); return s != null ? s.clip : null; }
		public void AddClip(AnimationClip clip, string newName) { RemoveClip(newName); states.Add(new AnimationState(this, clip, newName)); }
		void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }
		public bool Play() { if (clip == null) return false; if (GetClip(clip.name) == null) AddClip(clip, clip.name); return Play(clip.name); }
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in states) if (o != s && o.layer == s.layer) { o.on = false; o.Advance(); }
			s.Start(); return true;
		}
		/// <summary>
		/// Plays at once with no fade, unlike Unity, which fades in over fadeLength.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		/// <summary>
		/// targetWeight and fadeLength are ignored, unlike Unity, which blends the weight in over
		/// fadeLength.
		/// </summary>
		public void Blend(string animation, float targetWeight, float fadeLength) { AnimationState s = this[animation]; if (s != null) s.Start(); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength)
		{
			AnimationState s = this[animation];
			if (s != null) { if (isPlaying) queue.Add(animation); else Play(animation); }
			return s;
		}
		public void Stop() { queue.Clear(); foreach (AnimationState s in states) { s.on = false; s.time = 0f; } }
	}
}
