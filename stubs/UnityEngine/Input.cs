// Stand-in for the Unity engine: Input, fed by the host (EngineHost.SetKey/SetButton/SetAxis/SetMouse/SetTouches/SetAcceleration); Down states and touches last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static HashSet<string> bHeld = new HashSet<string>(), bDown = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool[] mHeld = new bool[3], mDown = new bool[3];
		internal static Touch[] _touches = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static Touch[] touches { get { return (Touch[])_touches.Clone(); } }
		public static int touchCount { get { return _touches.Length; } }
		public static Touch GetTouch(int index) { return _touches[index]; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// A button name that was never set reads as not held here, unlike Unity, which throws
		/// ArgumentException for a button that is not set up in the input manager.
		/// </summary>
		public static bool GetButton(string buttonName) { return bHeld.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return bDown.Contains(buttonName); }
		/// <summary>
		/// An axis name that was never set gives 0 here, unlike Unity, which throws
		/// ArgumentException for an axis that is not set up in the input manager.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetMouseButton(int button) { return mHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return mDown[button]; }

		internal static void Set<T>(HashSet<T> h, HashSet<T> d, T k, bool on) { if (!on) h.Remove(k); else if (h.Add(k)) d.Add(k); }
		internal static void EndFrame()
		{
			down.Clear(); bDown.Clear(); mDown = new bool[3];
			_touches = new Touch[0];
		}
		internal static void Reset()
		{
			EndFrame(); held.Clear(); bHeld.Clear(); axes.Clear(); mHeld = new bool[3];
			mousePosition = acceleration = Vector3.zero;
		}
	}

	public struct Touch
	{
		public Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase) : this()
		{
			this.fingerId = fingerId; this.position = position; this.deltaPosition = deltaPosition; this.phase = phase;
		}
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2
	}
}
