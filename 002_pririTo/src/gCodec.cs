using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

// Saved tables of named ints, each in the PlayerPrefs key of its name, one "key=value" line per
// entry. save merges the values added since createNewTable into the stored table. Values of keys
// given to setImportantValues are stored as "key=nE(value,code),code".
public static class gCodec {
	static Hashtable newTable = new Hashtable();
	static Dictionary<string, int> importantValues = new Dictionary<string, int>();

	public static void setImportantValues(string key, int code) {
		importantValues[key] = code;
	}

	public static void createNewTable() {
		newTable = new Hashtable();
	}

	public static void addValue(string key, int value) {
		newTable[key] = value;
	}

	// A new Hashtable of the stored table, or null when it was never saved.
	public static Hashtable load(string table) {
		if (!PlayerPrefs.HasKey(table))
			return null;
		Hashtable result = new Hashtable();
		foreach (string line in PlayerPrefs.GetString(table).Split('\n')) {
			int i = line.IndexOf('=');
			if (i < 0)
				continue;
			string[] v = line.Substring(i + 1).Split(',');
			result[line.Substring(0, i)] = v.Length > 1 ? nD(int.Parse(v[0]), int.Parse(v[1])) : int.Parse(v[0]);
		}
		return result;
	}

	public static void save(string table) {
		Hashtable stored = load(table) ?? new Hashtable();
		foreach (DictionaryEntry e in newTable)
			stored[e.Key] = e.Value;
		StringBuilder sb = new StringBuilder();
		foreach (DictionaryEntry e in stored) {
			string key = (string)e.Key;
			int value = (int)e.Value;
			int code;
			sb.Append(key).Append('=').Append(importantValues.TryGetValue(key, out code) ? nE(value, code) + "," + code : value.ToString()).Append('\n');
		}
		PlayerPrefs.SetString(table, sb.ToString());
	}

	public static int nE(int value, int key) {
		return value ^ key;
	}

	public static int nD(int value, int key) {
		return value ^ key;
	}
}
