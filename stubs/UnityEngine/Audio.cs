// Stand-in for the Unity engine: audio plays nothing; AudioSource keeps its clip, settings and isPlaying (a clip that does not loop ends after its length in Time.time).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length;
	}

	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public sealed class AudioSource : Behaviour
	{
		bool playing, paused;
		int liveId;
		float start, pausedAt;
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f;
		public bool loop, mute, playOnAwake = true;
		public int priority = 128;
		public AudioRolloffMode rolloffMode;
		public float time { get { return !isPlaying ? 0f : paused ? pausedAt : (Time.time - start) * Mathf.Abs(pitch) % Mathf.Max(clip.length, float.Epsilon); } set { start = Time.time - value / Mathf.Max(Mathf.Abs(pitch), 0.0001f); pausedAt = value; } }
		public bool isPlaying { get { if (playing && !paused && !loop && clip != null && (Time.time - start) * Mathf.Abs(pitch) >= clip.length) playing = false; return playing && clip != null; } }
		internal override void Refresh()
		{
			bool want = enabled && gameObject.activeInHierarchy;
			if (want == (liveId == gameObject.GetInstanceID())) return;
			liveId = want ? gameObject.GetInstanceID() : 0;
			if (!want) Stop(); else if (playOnAwake && clip != null) Play();
		}
		public void Play() { if (playing && paused) time = pausedAt; else start = Time.time; playing = true; paused = false; }
		public void Play(ulong delay) { Play(); }
		public void Stop() { playing = paused = false; }
		public void Pause() { if (isPlaying) { pausedAt = time; paused = true; } }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}
}
