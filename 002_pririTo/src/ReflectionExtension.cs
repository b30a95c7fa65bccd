/*
 * Reflection helpers that look up members by name, all with the same binding flags. Every call
 * repeats the lookup, and nothing is cached between calls.
 */
using System.Reflection;

// Fields and properties by name, public or not, instance or static. A missing member reads as null.
public static class ReflectionExtension {
	const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	public static FieldInfo GetFieldInfoFast(this System.Type type, string name) {
		return type.GetField(name, all);
	}

	public static object GetValueFast(this FieldInfo field, object obj) {
		return field.GetValue(obj);
	}

	public static object GetFieldValueFast(this object obj, string name) {
		FieldInfo f = obj.GetType().GetFieldInfoFast(name);
		return f == null ? null : f.GetValue(obj);
	}

	public static void SetFieldValueFast(this object obj, string name, object value) {
		// A name with no matching field ends in a NullReferenceException, unlike
		// GetFieldValueFast, which returns null for it.
		obj.GetType().GetFieldInfoFast(name).SetValue(obj, value);
	}

	public static object GetPropertyValueFast(this object obj, string name) {
		PropertyInfo p = obj.GetType().GetProperty(name, all);
		return p == null ? null : p.GetValue(obj, null);
	}

	/// <summary>
	/// As with SetFieldValueFast, a missing property throws here instead of being skipped.
	/// </summary>
	public static void SetPropertyValueFast(this object obj, string name, object value) {
		obj.GetType().GetProperty(name, all).SetValue(obj, value, null);
	}

	/// <summary>
	/// A null object gives an empty string instead of throwing.
	/// </summary>
	public static string ObjectToString(this object obj) {
		return obj == null ? string.Empty : obj.ToString();
	}
}
