// Stand-in for the Unity engine: Animation keeps its clips, the playing states and the queue; a state's time runs with Time.time (no pose is computed) and clip events are sent as they are passed.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }
	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1, BasedOnClipBounds = 2, BasedOnUserBounds = 3 }

	public class TrackedReference
	{
		public static implicit operator bool(TrackedReference exists) { return exists != null; }
	}

	public sealed class AnimationEvent
	{
		public string functionName = "", stringParameter = "";
		public float time, floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
		public SendMessageOptions messageOptions = SendMessageOptions.RequireReceiver;
		public AnimationState animationState;
	}

	public sealed class AnimationClip : Object
	{
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public float length, frameRate = 60f;
		public WrapMode wrapMode;
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	[System.Serializable]
	public sealed class AnimationState : TrackedReference
	{
		internal Animation owner;
		internal bool on;
		float t, stamp, w, sp = 1f;
		WrapMode wm;
		public string name;
		public AnimationClip clip;
		public int layer;
		public AnimationBlendMode blendMode;
		AnimationState() { }
		internal AnimationState(Animation owner, AnimationClip clip, string name) { this.owner = owner; this.clip = clip; this.name = name; wm = clip.wrapMode; }
		public bool enabled { get { owner.Tick(); return on; } set { owner.Tick(); on = value; stamp = Time.time; } }
		public float time { get { owner.Tick(); return t; } set { owner.Tick(); t = value; } }
		public float speed { get { owner.Tick(); return sp; } set { owner.Tick(); sp = value; } }
		public float weight { get { return w; } set { w = value; } }
		public WrapMode wrapMode { get { return wm; } set { wm = value; } }
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		internal void Start(float weight) { if (!on) { t = 0f; stamp = Time.time; } on = true; w = weight; }
		void Send(AnimationEvent e)
		{
			e.animationState = this;
			object arg = e;
			foreach (Component b in owner.gameObject.comps)
			{
				if (!(b is MonoBehaviour)) continue;
				var mi = b.GetType().GetMethod(e.functionName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
				if (mi == null || mi.GetParameters().Length != 1) continue;
				System.Type pt = mi.GetParameters()[0].ParameterType;
				arg = pt == typeof(string) ? e.stringParameter : pt == typeof(float) ? e.floatParameter : pt == typeof(int) ? (object)e.intParameter : pt == typeof(AnimationEvent) ? e : e.objectReferenceParameter;
				break;
			}
			owner.gameObject.SendMessage(e.functionName, arg, e.messageOptions);
		}
		internal void Advance()
		{
			if (!on) { stamp = Time.time; return; }
			float from = t; t += (Time.time - stamp) * sp; stamp = Time.time;
			WrapMode m = wm == WrapMode.Default ? owner.wrapMode : wm;
			float end = clip.length;
			if (t > from && sp > 0f) foreach (AnimationEvent e in clip.events.ToArray())
				if (m == WrapMode.Loop && end > 0f ? Mathf.Floor((t - e.time) / end) > Mathf.Floor((from - e.time) / end) : e.time > from && e.time <= t || from == 0f && e.time == 0f) Send(e);
			if ((m == WrapMode.Once || m == WrapMode.Default) && (sp > 0f ? t >= end : t <= 0f)) { on = false; t = 0f; }
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		readonly List<KeyValuePair<string, PlayMode>> queue = new List<KeyValuePair<string, PlayMode>>();
		bool ticking;
		int liveId;
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public AnimationCullingType cullingType;
		internal static void TickAll() { foreach (Animation a in FindObjectsOfType(typeof(Animation))) a.Tick(); }
		internal override void Refresh()
		{
			bool want = enabled && gameObject.activeInHierarchy;
			if (want && liveId != gameObject.GetInstanceID() && playAutomatically && clip != null) Play();
			liveId = want ? gameObject.GetInstanceID() : 0;
		}
		internal void Tick()
		{
			if (ticking) return;
			ticking = true;
			foreach (AnimationState s in states.ToArray()) s.Advance();
			ticking = false;
			if (queue.Count > 0 && !states.Exists(s => s.on)) { var q = queue[0]; queue.RemoveAt(0); Play(q.Key, q.Value); }
		}
		public AnimationState this[string name] { get { Tick(); return states.Find(s => s.name == name); } }
		public bool isPlaying { get { Tick(); return states.Exists(s => s.on); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.on; }
		public IEnumerator GetEnumerator() { Tick(); return states.ToArray().GetEnumerator(); }
		public int GetClipCount() { return states.Count; }
		public AnimationClip GetClip(string name) { AnimationState s = states.Find(x => x.name == name); return s != null ? s.clip : null; }
		public void AddClip(AnimationClip clip, string newName) { RemoveClip(newName); states.Add(new AnimationState(this, clip, newName)); }
		public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }
		public void RemoveClip(AnimationClip clip) { states.RemoveAll(s => s.clip == clip); }
		public bool Play() { return Play(PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode) { if (clip == null) return false; if (GetClip(clip.name) == null) AddClip(clip, clip.name); return Play(clip.name, mode); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in states) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.on = false; o.Advance(); }
			s.Start(1f); return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
		public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
		public void Blend(string animation, float targetWeight, float fadeLength) { AnimationState s = this[animation]; if (s != null) s.Start(targetWeight); }
		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
		public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }
		public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) return null;
			if (queue == QueueMode.PlayNow || !isPlaying) Play(animation, mode); else this.queue.Add(new KeyValuePair<string, PlayMode>(animation, mode));
			return s;
		}
		public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { return PlayQueued(animation, queue, mode); }
		public void Stop() { queue.Clear(); foreach (AnimationState s in states) { s.on = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.on = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }
		public void Sample() { Tick(); }
	}
}
