// Stand-in for the Unity engine: Debug, writing the log to the console and to Application's log callback.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static bool inCallback;
		static void Write(string prefix, object message, string stack, LogType type)
		{
			string s = message == null ? "Null" : message.ToString();
			Console.Out.WriteLine(prefix + s + (type == LogType.Exception ? "\n" + stack : ""));
			Application.LogCallback cb = Application.logCallback;
			if (cb == null || inCallback) return;
			inCallback = true;
			try { cb(s, stack ?? "", type); } finally { inCallback = false; }
		}
		public static void Log(object message) { Write("Log: ", message, null, LogType.Log); }
		public static void LogWarning(object message) { Write("Warning: ", message, null, LogType.Warning); }
		public static void LogError(object message) { Write("Error: ", message, null, LogType.Error); }
		/// <summary>
		/// The context object is ignored.
		/// </summary>
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception); }
		/// <summary>
		/// Does nothing; in Unity it pauses the editor.
		/// </summary>
		public static void Break() { }
	}
}
