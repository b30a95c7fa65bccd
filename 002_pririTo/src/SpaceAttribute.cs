/*
 * Inspector attribute that stores a text string for a property drawer to read.
 */
using UnityEngine;

public class SpaceAttribute : PropertyAttribute {
	public string text;
	public SpaceAttribute(string text) {
		this.text = text;
	}
}
