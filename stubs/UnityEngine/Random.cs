// Stand-in for the Unity engine: Random (int Range excludes max, float Range and value include both ends) and LayerMask, Space.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Random
	{
		static System.Random rng = new System.Random();
		static int s;
		public static int seed { get { return s; } set { s = value; rng = new System.Random(value); } }
		public static float value { get { return rng.Next(0x1000000 + 1) / (float)0x1000000; } }
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static int Range(int min, int max) { return min < max ? min + rng.Next(max - min) : min > max ? min - rng.Next(min - max) : min; }
		public static Vector3 onUnitSphere { get { float z = Range(-1f, 1f), a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(1f - z * z); return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), z); } }
		public static Vector3 insideUnitSphere { get { return onUnitSphere * Mathf.Pow(value, 1f / 3f); } }
		public static Vector2 insideUnitCircle { get { float a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(value); return new Vector2(r * Mathf.Cos(a), r * Mathf.Sin(a)); } }
		public static Quaternion rotation { get { return Quaternion.AngleAxis(Range(0f, 360f), onUnitSphere); } }
	}

	public struct LayerMask
	{
		int m_Mask;
		internal static readonly Dictionary<int, string> names = new Dictionary<int, string> { { 0, "Default" }, { 1, "TransparentFX" }, { 2, "Ignore Raycast" }, { 4, "Water" } };
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
		public static string LayerToName(int layer) { string n; return names.TryGetValue(layer, out n) ? n : ""; }
		public static int NameToLayer(string layerName) { foreach (var e in names) if (e.Value == layerName) return e.Key; return -1; }
	}

	public enum Space { World = 0, Self = 1 }
}
