// Stand-in for the Unity engine: Random (int Range excludes max, float Range and value include both ends) and LayerMask, Space.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Both Range overloads draw from one shared, unseeded System.Random. NameToLayer knows only
	/// four built-in names, so a layer defined in project settings gives -1 here, unlike Unity.
	/// </summary>
	public sealed class Random
	{
		static System.Random rng = new System.Random();
		public static float value { get { return rng.Next(0x1000000 + 1) / (float)0x1000000; } }
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static int Range(int min, int max) { return min < max ? min + rng.Next(max - min) : min > max ? min - rng.Next(min - max) : min; }
	}

	public struct LayerMask
	{
		int m_Mask;
		internal static readonly Dictionary<int, string> names = new Dictionary<int, string> { { 0, "Default" }, { 1, "TransparentFX" }, { 2, "Ignore Raycast" }, { 4, "Water" } };
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
		public static int NameToLayer(string layerName) { foreach (var e in names) if (e.Value == layerName) return e.Key; return -1; }
	}

	public enum Space { World = 0, Self = 1 }
}
