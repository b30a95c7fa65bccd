// Stand-in for the Unity engine: Application (platform, levels, quit, log callback; OpenURL only logs; no copy is genuine) and its enums.
namespace UnityEngine
{
	/// <summary>
	/// Platform starts as Android, isPlaying is always true, and Quit only flags EngineHost and
	/// sends OnApplicationQuit, unlike Unity, which ends the player.
	/// </summary>
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback logCallback;
		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
		public static bool isPlaying { get { return true; } }
		public static bool genuine { get { return false; } }
		public static bool genuineCheckAvailable { get { return EngineHost.GenuineCheckAvailable; } }
		public static NetworkReachability internetReachability { get { return EngineHost.Reachability; } }
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }
		public static void Quit() { EngineHost.QuitRequested = true; EngineHost.Message(EngineHost.all.ToArray(), "OnApplicationQuit", null, SendMessageOptions.DontRequireReceiver); }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, PS3 = 9, XBOX360 = 10, Android = 11, LinuxPlayer = 13, MetroPlayerX86 = 18, MetroPlayerX64 = 19, MetroPlayerARM = 20, WP8Player = 21 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
