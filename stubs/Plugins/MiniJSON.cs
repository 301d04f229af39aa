// Stand-in for the MiniJSON plug-in: JSON text to and from dictionaries, lists, strings, numbers and bools over System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, integers long, other numbers double; invalid JSON gives null.</summary>
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try {
				using (var doc = JsonDocument.Parse(json)) return Read(doc.RootElement);
			} catch (JsonException) {
				return null;
			}
		}

		static object Read(JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				var dict = new Dictionary<string, object>();
				foreach (var p in e.EnumerateObject()) dict[p.Name] = Read(p.Value);
				return dict;
			case JsonValueKind.Array:
				var list = new List<object>();
				foreach (var item in e.EnumerateArray()) list.Add(Read(item));
				return list;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number:
				long l;
				return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
			}
		}

		/// <summary>Other objects than dictionaries, lists, strings, bools and numbers are written as their ToString.</summary>
		public static string Serialize(object obj)
		{
			var stream = new MemoryStream();
			using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				Write(w, obj);
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		static void Write(Utf8JsonWriter w, object obj)
		{
			switch (obj) {
			case null: w.WriteNullValue(); break;
			case string s: w.WriteStringValue(s); break;
			case bool b: w.WriteBooleanValue(b); break;
			case IDictionary d:
				w.WriteStartObject();
				foreach (DictionaryEntry entry in d) {
					w.WritePropertyName(entry.Key.ToString());
					Write(w, entry.Value);
				}
				w.WriteEndObject();
				break;
			// Any enumerable becomes an array here; MiniJSON treats only IList as an array and
			// writes other objects as their ToString.
			case IEnumerable list:
				w.WriteStartArray();
				foreach (var item in list) Write(w, item);
				w.WriteEndArray();
				break;
			case float f: w.WriteNumberValue(f); break;
			case double dbl: w.WriteNumberValue(dbl); break;
			case decimal m: w.WriteNumberValue(m); break;
			case ulong u: w.WriteNumberValue(u); break;
			case sbyte or byte or short or ushort or int or uint or long: w.WriteNumberValue(Convert.ToInt64(obj)); break;
			default: w.WriteStringValue(obj.ToString()); break;
			}
		}
	}
}
