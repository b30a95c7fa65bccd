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
		bool playing;
		int liveId;
		float start;
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f;
		public bool loop, playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying { get { if (playing && !loop && clip != null && (Time.time - start) * Mathf.Abs(pitch) >= clip.length) playing = false; return playing && clip != null; } }
		internal override void Refresh()
		{
			bool want = enabled && gameObject.activeInHierarchy;
			if (want == (liveId == gameObject.GetInstanceID())) return;
			liveId = want ? gameObject.GetInstanceID() : 0;
			if (!want) Stop(); else if (playOnAwake && clip != null) Play();
		}
		public void Play() { start = Time.time; playing = true; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}
}
