// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUILayout, GUIStyle); every text drawn is recorded for the host (EngineHost.GuiTexts) and a button pressed by the host (EngineHost.PressButton) returns true once.
using System;

namespace UnityEngine
{
	public static class GUI
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static bool Button(Rect position, Texture image, GUIStyle style) { return EngineHost.GuiButton(image != null ? image.name : ""); }
		public static void Label(Rect position, string text, GUIStyle style) { EngineHost.guiTexts.Add(text); }
		public static void Box(Rect position, string text) { EngineHost.guiTexts.Add(text); }
		public static void Box(Rect position, Texture image, GUIStyle style) { }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return EngineHost.GuiButton(text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return EngineHost.GuiButton(text); }
		public static void Label(string text, params GUILayoutOption[] options) { EngineHost.guiTexts.Add(text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { EngineHost.guiTexts.Add(text); }
		/// <summary>
		/// Typing is not simulated: the text comes back unchanged, whereas Unity returns it as the
		/// user edited it.
		/// </summary>
		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { EngineHost.guiTexts.Add(text); return text; }
		public static void Space(float pixels) { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption(); }
	}

	public sealed class GUILayoutOption { }

	[Serializable]
	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	[Serializable]
	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
