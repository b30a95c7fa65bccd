// Replacement for MiniJSON (jsonDecode/jsonEncode): the parsing and writing are handed to System.Text.Json.
// jsonDecode gives Hashtable, ArrayList, string, double, bool or null (null for text that is not JSON);
// Facebook.MiniJSON.Json (stubs/Facebook) uses the same code with Dictionary<string, object>, List<object> and long.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

/// <summary>
/// Decode parses the text once and Read walks the element tree recursively, with the legacy flag
/// choosing the collection types and whether whole numbers come back as long. Encode runs the
/// recursive Write over the value into a memory buffer and returns the buffer as UTF-8 text.
/// </summary>
public class MiniJSON
{
	public static object jsonDecode(string json) { return Decode(json, true); }
	public static string jsonEncode(object json) { return Encode(json); }

	internal static object Decode(string json, bool legacy)
	{
		if (json == null)
			return null;
		try {
			using (JsonDocument doc = JsonDocument.Parse(json))
				return Read(doc.RootElement, legacy);
		} catch (JsonException) {
			return null;
		}
	}

	static object Read(JsonElement e, bool legacy)
	{
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			IDictionary obj = legacy ? (IDictionary)new Hashtable() : new Dictionary<string, object>();
			foreach (JsonProperty p in e.EnumerateObject())
				obj[p.Name] = Read(p.Value, legacy);
			return obj;
		case JsonValueKind.Array:
			IList list = legacy ? (IList)new ArrayList() : new List<object>();
			foreach (JsonElement item in e.EnumerateArray())
				list.Add(Read(item, legacy));
			return list;
		case JsonValueKind.String: return e.GetString();
		case JsonValueKind.Number:
			long l;
			if (!legacy && e.TryGetInt64(out l))
				return l;
			return e.GetDouble();
		case JsonValueKind.True: return true;
		case JsonValueKind.False: return false;
		default: return null;
		}
	}

	internal static string Encode(object value)
	{
		MemoryStream stream = new MemoryStream();
		using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			Write(w, value);
		return Encoding.UTF8.GetString(stream.ToArray());
	}

	// Numbers are written as numbers, dictionaries as objects, lists as arrays; anything else as its ToString() text.
	static void Write(Utf8JsonWriter w, object value)
	{
		if (value == null) { w.WriteNullValue(); return; }
		if (value is IDictionary) {
			w.WriteStartObject();
			foreach (DictionaryEntry entry in (IDictionary)value) {
				w.WritePropertyName(entry.Key.ToString());
				Write(w, entry.Value);
			}
			w.WriteEndObject();
			return;
		}
		if (value is IList) {
			w.WriteStartArray();
			foreach (object item in (IList)value)
				Write(w, item);
			w.WriteEndArray();
			return;
		}
		switch (value is Enum ? TypeCode.Object : Type.GetTypeCode(value.GetType())) {
		case TypeCode.Boolean: w.WriteBooleanValue((bool)value); break;
		case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
		case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: w.WriteNumberValue(Convert.ToInt64(value)); break;
		case TypeCode.UInt64: w.WriteNumberValue((ulong)value); break;
		case TypeCode.Single: w.WriteNumberValue((float)value); break;
		case TypeCode.Double: w.WriteNumberValue((double)value); break;
		case TypeCode.Decimal: w.WriteNumberValue((decimal)value); break;
		default: w.WriteStringValue(value.ToString()); break;
		}
	}
}
