// Stand-in for the Unity engine: PlayerPrefs, kept in memory and written through to PlayerPrefs.txt in the data folder (EngineHost.DataPath).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string FilePath { get { return Path.Combine(EngineHost.DataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, object> D
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string v = Unesc(p[2]);
						data[Unesc(p[0])] = p[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[1] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
					}
				return data;
			}
		}
		static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unesc(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
				b.Append(c);
			}
			return b.ToString();
		}
		internal static void Reset() { data = null; }
		/// <summary>
		/// Every setter, DeleteKey and DeleteAll rewrite the whole file at once, where Unity writes
		/// to disk only on Save or when the application quits.
		/// </summary>
		static void Set(string key, object value) { D[key] = value; Save(); }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { object v; return D.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return D.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return D.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return D.ContainsKey(key); }
		public static void DeleteKey(string key) { if (D.Remove(key)) Save(); }
		public static void DeleteAll() { D.Clear(); Save(); }
		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in D)
				sb.Append(Esc(kv.Key)).Append('\t').Append(kv.Value is int ? "i" : kv.Value is float ? "f" : "s").Append('\t')
					.Append(Esc(kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : string.Format(CultureInfo.InvariantCulture, "{0}", kv.Value))).Append('\n');
			File.WriteAllText(FilePath, sb.ToString());
		}
	}
}
