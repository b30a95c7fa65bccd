/*
 * Inspector attribute that stores a source string for a property drawer to read.
 */
using UnityEngine;

public class IdFromTextAssetAttribute : PropertyAttribute {
	public string source;
	public IdFromTextAssetAttribute(string source) {
		this.source = source;
	}
}
