// Replacement for Prime31's P31Prefs (key-value prefs synced through iCloud on iOS): the values are kept in
// the engine's PlayerPrefs.
using UnityEngine;

public static class P31Prefs
{
	public static bool hasKey(string key) { return PlayerPrefs.HasKey(key); }
	public static string getString(string key) { return PlayerPrefs.GetString(key); }
	public static void setString(string key, string val) { PlayerPrefs.SetString(key, val); }
	public static void removeObjectForKey(string key) { PlayerPrefs.DeleteKey(key); }

	public static bool synchronize()
	{
		PlayerPrefs.Save();
		return true;
	}
}
