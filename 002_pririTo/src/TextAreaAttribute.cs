/*
 * Inspector attribute that stores a text string and an integer height for a drawer.
 */
using UnityEngine;

public class TextAreaAttribute : PropertyAttribute {
	public string text;
	public int height;
	public TextAreaAttribute(string text, int height) {
		this.text = text;
		this.height = height;
	}
}
