// Stand-in for the Unity engine: Resources (objects registered by the host, else text and data files under EngineHost.ResourcesPath) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Files on disk load only as cached TextAssets, other types the host has not registered give
	/// null, and UnloadUnusedAssets finishes at once and frees nothing, unlike Unity.
	/// </summary>
	public static class Resources
	{
		internal static Dictionary<string, Object> files = new Dictionary<string, Object>();
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o;
			if (EngineHost.resources.TryGetValue(path, out o) && systemTypeInstance.IsInstanceOfType(o)) return o;
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			if (files.TryGetValue(path, out o)) return o;
			foreach (string ext in new[] { ".txt", ".xml", ".json", ".bytes", ".csv" })
			{
				string f = Path.Combine(EngineHost.ResourcesPath, path + ext);
				if (File.Exists(f)) return files[path] = new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileName(path) };
			}
			return null;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
	}

	public class TextAsset : Object
	{
		byte[] data;
		internal TextAsset(byte[] bytes) { data = bytes; }
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
		public string text { get { using (var r = new StreamReader(new MemoryStream(data), Encoding.UTF8, true)) return r.ReadToEnd(); } }
	}
}
