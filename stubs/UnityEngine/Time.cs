// Stand-in for the Unity engine: Time, driven by the host's frame loop (EngineHost.Step).
namespace UnityEngine
{
	/// <summary>
	/// realtimeSinceStartup sums the host's unscaled steps instead of reading a real clock, unlike
	/// Unity.
	/// </summary>
	public static class Time
	{
		internal static float dt;
		internal static bool inFixed;
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : dt; } }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime = 0.02f, timeScale = 1f, maximumDeltaTime = 1f / 3f;

		internal static void Advance(float unscaled)
		{
			frameCount++;
			dt = Mathf.Min(unscaled, maximumDeltaTime) * timeScale;
			time += dt;
			realtimeSinceStartup += unscaled;
		}
		internal static void Reset() { dt = time = realtimeSinceStartup = 0f; frameCount = 0; inFixed = false; fixedDeltaTime = 0.02f; timeScale = 1f; maximumDeltaTime = 1f / 3f; }
	}
}
