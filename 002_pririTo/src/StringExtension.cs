/// <summary>
/// Extension forms of string.IsNullOrEmpty that can be called on a null string.
/// </summary>
public static class StringExtension {
	public static bool notNullOrEmpty(this string s) {
		return !string.IsNullOrEmpty(s);
	}

	public static bool isNullOrEmpty(this string s) {
		return string.IsNullOrEmpty(s);
	}
}
