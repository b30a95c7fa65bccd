// Stand-in for the Unity engine: iPhoneTouch (Unity 3's touch type, only named by fields), SystemInfo reports this machine (no graphics device), Caching records the bundles that WWW.LoadFromCacheOrDownload fetched, an AssetBundle's data is not read, so it holds no assets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class SystemInfo
	{
		public static int systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
		public static int graphicsDeviceID;
	}

	public struct iPhoneTouch { }

	public sealed class Caching
	{
		static readonly HashSet<string> cached = new HashSet<string>();
		internal static void MarkCached(string url, int version) { cached.Add(version + "|" + url); }
		internal static void Reset() { cached.Clear(); }
		public static bool IsVersionCached(string url, int version) { return cached.Contains(version + "|" + url); }
	}

	public sealed class AssetBundle : Object
	{
		public Object Load(string name) { return null; }
		public Object Load(string name, Type type) { return null; }
	}
}
