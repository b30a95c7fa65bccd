/*
 * Inspector attribute that stores a Type for a property drawer to read.
 */
using UnityEngine;
using System;

public class ReferenceAttribute : PropertyAttribute {
	public Type type;
	public ReferenceAttribute(Type type) {
		this.type = type;
	}
}
