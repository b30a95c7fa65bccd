// Stand-in for the Unity engine: the legacy ParticleEmitter and the ParticleSystem keep their settings and count their particles, which live for their energy or lifetime in Time.time; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Particle
	{
		public Vector3 position, velocity;
		public float energy, size;
		public Color color;
	}

	public class ParticleEmitter : Component
	{
		List<Particle> list = new List<Particle>();
		float last = -1f, due;
		public bool enabled { get; set; } = true;
		public bool emit = true;
		public float minEnergy = 3f, maxEnergy = 3f, minEmission = 50f, maxEmission = 50f;
		public Vector3 worldVelocity, localVelocity;
		void Age()
		{
			float dt = last < 0f ? 0f : Time.time - last; last = Time.time;
			if (dt <= 0f) return;
			for (int i = list.Count - 1; i >= 0; i--) { Particle p = list[i]; p.energy -= dt; p.position += p.velocity * dt; if (p.energy <= 0f) list.RemoveAt(i); else list[i] = p; }
			if (emit && enabled) { due += dt * Random.Range(minEmission, maxEmission); Emit((int)due); due -= (int)due; }
		}
		public Particle[] particles { get { Age(); return list.ToArray(); } set { Age(); list = new List<Particle>(value); } }
		public int particleCount { get { Age(); return list.Count; } }
		public void Emit(int count)
		{
			Age();
			for (int i = 0; i < count; i++)
			{
				float e = Random.Range(minEnergy, maxEnergy);
				list.Add(new Particle { position = transform.position, velocity = worldVelocity + transform.TransformDirection(localVelocity), energy = e, size = 1f, color = Color.white });
			}
		}
	}

	public sealed class ParticleSystem : Component
	{
		bool playing;
		float start = float.NegativeInfinity, end = float.NegativeInfinity;
		public float duration = 5f;
		public bool loop = true, playOnAwake = true;
		float stopAt { get { return playing ? loop ? float.PositiveInfinity : start + duration : end; } }
		public bool isPlaying { get { return playing && Time.time < stopAt; } }
		ParticleSystem[] All(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }; }
		public void Play(bool withChildren = true) { foreach (ParticleSystem p in All(withChildren)) { if (!p.isPlaying) p.start = Time.time; p.playing = true; } }
		public void Stop(bool withChildren = true) { foreach (ParticleSystem p in All(withChildren)) { if (p.playing) p.end = Mathf.Min(Time.time, p.stopAt); p.playing = false; } }
		/// <summary>
		/// After playback stops, this counts the system as alive for a fixed five seconds without
		/// tracking any real particles, while Unity reports alive only while the system plays or
		/// still has live particles.
		/// </summary>
		public bool IsAlive(bool withChildren = true) { foreach (ParticleSystem p in All(withChildren)) if (p.isPlaying || Time.time < p.stopAt + 5f) return true; return false; }
	}
}
