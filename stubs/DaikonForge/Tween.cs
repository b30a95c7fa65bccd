// Replacement for DaikonForge Tween: tweens of a transform's position, rotation and scale with easing, delay and
// loops, advanced each frame by Time.deltaTime from a hidden TweenManager object.
using System;
using System.Collections.Generic;
using UnityEngine;
using DaikonForge.Tween;

namespace DaikonForge.Tween {
	public enum TweenLoopType { Once, Loop, Pingpong }
	public enum EasingType { Linear, EaseInQuad, EaseOutQuad, EaseInOutQuad, EaseInCubic, EaseOutCubic, EaseInOutCubic, EaseInSine, EaseOutSine, EaseInOutSine, EaseInExpo, EaseOutExpo, EaseInOutExpo, EaseInBack, EaseOutBack, EaseInOutBack, EaseInElastic, EaseOutElastic, EaseInOutElastic, EaseInBounce, EaseOutBounce, EaseInOutBounce }
	public delegate void TweenCallback(TweenBase sender);
	public delegate float TweenEasingCallback(float time);

	public abstract class TweenBase {
		public float Duration = 1f, Delay;
		public int LoopCount = 1;
		public TweenLoopType LoopType;
		public TweenEasingCallback Easing = t => t;
		protected TweenCallback completed;
		float elapsed;

		protected void Start() { elapsed = 0; TweenManager.Add(this); }
		protected abstract void Evaluate(float e);

		// Applies the value for this frame; false once the last loop has ended.
		internal bool Advance(float dt) {
			if((elapsed += dt) < Delay) return true;
			float t = elapsed - Delay;
			int n = LoopType == TweenLoopType.Once ? 1 : LoopCount;
			int pass = Duration > 0 ? (int)(t / Duration) : 0;
			bool done = Duration <= 0 || (n > 0 && pass >= n);
			if(done) pass = Math.Max(n - 1, 0);
			float f = done ? 1f : t / Duration - pass;
			if(LoopType == TweenLoopType.Pingpong && pass % 2 == 1) f = 1 - f;
			Evaluate(Easing(f));
			if(done) completed?.Invoke(this);
			return !done;
		}
	}

	public class Tween<T> : TweenBase {
		public T StartValue, EndValue;
		readonly Func<T, T, float, T> lerp;
		readonly Action<T> apply;

		public Tween(T value, Func<T, T, float, T> lerp, Action<T> apply) { StartValue = EndValue = value; this.lerp = lerp; this.apply = apply; }
		public Tween<T> SetStartValue(T v) { StartValue = v; return this; }
		public Tween<T> SetEndValue(T v) { EndValue = v; return this; }
		public Tween<T> SetDuration(float d) { Duration = d; return this; }
		public Tween<T> SetDelay(float d) { Delay = d; return this; }
		public Tween<T> SetEasing(TweenEasingCallback e) { Easing = e; return this; }
		public Tween<T> SetLoopType(TweenLoopType l) { LoopType = l; return this; }
		public Tween<T> SetLoopCount(int n) { LoopCount = n; return this; }
		public Tween<T> OnCompleted(TweenCallback c) { completed = c; return this; }
		public Tween<T> Play() { Start(); return this; }
		protected override void Evaluate(float e) { apply(lerp(StartValue, EndValue, e)); }
	}

	public class TweenManager : MonoBehaviour {
		static TweenManager instance;
		readonly List<TweenBase> tweens = new List<TweenBase>();

		internal static void Add(TweenBase t) {
			if(instance == null) {
				GameObject go = new GameObject("_TweenManager_");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<TweenManager>();
			}
			if(!instance.tweens.Contains(t)) instance.tweens.Add(t);
		}

		void Update() {
			foreach(TweenBase t in tweens.ToArray())
				if(!t.Advance(Time.deltaTime)) tweens.Remove(t);
		}
	}

	public static class TweenEasingFunctions {
		// Each family's ease-in; ease-out and ease-in-out are built from it.
		public static TweenEasingCallback GetFunction(EasingType type) {
			string n = type.ToString();
			if(type == EasingType.Linear) return t => t;
			bool inOut = n.StartsWith("EaseInOut"), easeIn = !inOut && n.StartsWith("EaseIn");
			Func<float, float> f = In(n.Substring(inOut ? 9 : easeIn ? 6 : 7));
			if(inOut) return t => t < .5f ? f(2 * t) / 2 : 1 - f(2 - 2 * t) / 2;
			if(easeIn) return t => f(t);
			return t => 1 - f(1 - t);
		}

		static Func<float, float> In(string family) {
			switch(family) {
				case "Quad": return t => t * t;
				case "Cubic": return t => t * t * t;
				case "Sine": return t => 1 - MathF.Cos(t * MathF.PI / 2);
				case "Expo": return t => t == 0 ? 0 : MathF.Pow(2, 10 * (t - 1));
				case "Back": return t => t * t * (2.70158f * t - 1.70158f);
				case "Elastic": return t => t == 0 || t == 1 ? t : -MathF.Pow(2, 10 * (t - 1)) * MathF.Sin((t - 1.075f) * 2 * MathF.PI / .3f);
				default: return t => 1 - BounceOut(1 - t);
			}
		}

		static float BounceOut(float t) {
			if(t < 1 / 2.75f) return 7.5625f * t * t;
			if(t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + .75f;
			if(t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + .9375f;
			return 7.5625f * (t -= 2.625f / 2.75f) * t + .984375f;
		}
	}
}

namespace DaikonForge.Tween.Animation { }

// Global, as nGuiButton calls transform.TweenScale() without importing DaikonForge.Tween.
public static class TweenTransformExtensions {
	static Vector3 Lerp(Vector3 a, Vector3 b, float e) { return a + (b - a) * e; }
	static float Angle(float a, float b, float e) { return a + ((((b - a) % 360) + 540) % 360 - 180) * e; }

	public static Tween<Vector3> TweenPosition(this Transform t, bool useLocalPosition) {
		return new Tween<Vector3>(useLocalPosition ? t.localPosition : t.position, Lerp, v => { if(useLocalPosition) t.localPosition = v; else t.position = v; });
	}

	public static Tween<Vector3> TweenScale(this Transform t) {
		return new Tween<Vector3>(t.localScale, Lerp, v => t.localScale = v);
	}

	// Tweens Euler angles; the shortest path turns each angle by less than 180 degrees.
	public static Tween<Vector3> TweenRotation(this Transform t, bool useShortestPath, bool useLocalRotation) {
		Func<Vector3, Vector3, float, Vector3> lerp = Lerp;
		if(useShortestPath) lerp = (a, b, e) => new Vector3(Angle(a.x, b.x, e), Angle(a.y, b.y, e), Angle(a.z, b.z, e));
		return new Tween<Vector3>(useLocalRotation ? t.localEulerAngles : t.eulerAngles, lerp, v => { if(useLocalRotation) t.localEulerAngles = v; else t.eulerAngles = v; });
	}
}
