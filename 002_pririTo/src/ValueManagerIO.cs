using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using pririTo;

// Named ints that last from run to run (gCodec table "ValueManagerIO"; a game reset keeps it).
// An unknown key reads 0. Changes stay in memory until SaveValues.
public class ValueManagerIO : Singleton<ValueManagerIO> {
	private Dictionary<string, int> values = new Dictionary<string, int>();

	void Awake() {
		Init();
	}

	public override void Init() {
		if (initialized) return;
		DontDestroyOnLoad(this);
		initialized = true;

		Hashtable table = gCodec.load("ValueManagerIO");
		if (table != null)
			foreach (DictionaryEntry e in table)
				values[(string)e.Key] = (int)e.Value;
	}

	public int GetValue(string key) {
		int value;
		values.TryGetValue(key, out value);
		return value;
	}

	public void SetValue(string key, int value) {
		values[key] = value;
	}

	public void AddValue(string key, int value) {
		values[key] = GetValue(key) + value;
	}

	public void SubValue(string key, int value) {
		values[key] = GetValue(key) - value;
	}

	public void SaveValues() {
		gCodec.createNewTable();
		foreach (KeyValuePair<string, int> v in values)
			gCodec.addValue(v.Key, v.Value);
		gCodec.save("ValueManagerIO");
	}
}
