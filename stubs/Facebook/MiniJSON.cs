// Replacement for Facebook.MiniJSON: Json.Deserialize gives Dictionary<string, object>, List<object>, string,
// long, double, bool or null, using the System.Text.Json code of stubs/MiniJSON.
namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json) { return global::MiniJSON.Decode(json, false); }
	}
}
