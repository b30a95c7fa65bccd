/*
 * Indexer assignment adds a new key or overwrites an existing key's value, so a duplicate key
 * never throws.
 */
using System.Collections.Generic;

public static class DictionaryExtension {
	public static void AddOrUpdate<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue value) {
		dict[key] = value;
	}
}
