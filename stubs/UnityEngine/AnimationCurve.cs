// Stand-in for the Unity engine: AnimationCurve and Keyframe, evaluated with Hermite tangents as Unity does (clamped at both ends, the default wrap mode).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keys stay sorted by time; Evaluate picks the key pair around the clamped time and blends
	/// them with the cubic Hermite basis, tangents scaled by the pair's gap.
	/// </summary>
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		List<Keyframe> k = new List<Keyframe>();
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public AnimationCurve() { }
		public Keyframe[] keys { get { return k.ToArray(); } set { k = new List<Keyframe>(value ?? new Keyframe[0]); k.Sort((a, b) => a.time.CompareTo(b.time)); } }
		public int AddKey(Keyframe key)
		{
			int i = 0;
			while (i < k.Count && k[i].time < key.time) i++;
			if (i < k.Count && k[i].time == key.time) return -1;
			k.Insert(i, key); return i;
		}
		public void SmoothTangents(int index, float weight)
		{
			if (k.Count < 2) return;
			Keyframe c = k[index]; float m;
			if (index == 0) m = (k[1].value - c.value) / (k[1].time - c.time);
			else if (index == k.Count - 1) m = (c.value - k[index - 1].value) / (c.time - k[index - 1].time);
			else
			{
				Keyframe p = k[index - 1], n = k[index + 1];
				float m1 = Div(c.value - p.value, c.time - p.time), m2 = Div(n.value - c.value, n.time - c.time);
				m = (1f + weight) * 0.5f * m1 + (1f - weight) * 0.5f * m2;
			}
			c.inTangent = c.outTangent = m; k[index] = c;
		}
		static float Div(float a, float b) { return Mathf.Abs(b) > 0.0001f ? a / b : 0f; }
		public float Evaluate(float time)
		{
			if (k.Count == 0) return 0f;
			if (k.Count == 1) return k[0].value;
			float a = k[0].time, b = k[k.Count - 1].time;
			// Always clamps, since this stub has no preWrapMode or postWrapMode, unlike Unity's
			// curve.
			time = Mathf.Clamp(time, a, b);
			int i = 0;
			while (i < k.Count - 2 && time >= k[i + 1].time) i++;
			Keyframe k0 = k[i], k1 = k[i + 1];
			float dt = k1.time - k0.time;
			if (dt <= 0f) return k0.value;
			float t = (time - k0.time) / dt, m0 = k0.outTangent * dt, m1 = k1.inTangent * dt;
			if (float.IsInfinity(m0) || float.IsInfinity(m1)) return k0.value;
			float t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * m0 + (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * m1;
		}
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float m = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, m), new Keyframe(timeEnd, valueEnd, m, 0f));
		}
	}
}
