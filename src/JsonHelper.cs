using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>
/// JSON objects come back as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;, whole numbers as
/// long and other numbers as double.
/// </summary>
public static class JsonHelper
{
	/// <summary>
	/// NaN and infinities are written as the strings "NaN", "Infinity" and "-Infinity", which
	/// DataFactoryHelper reads back as doubles.
	/// </summary>
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };

	/// <summary>
	/// Returns null for invalid JSON.
	/// </summary>
	public static object Deserialize(string json)
	{
		try {
			using (JsonDocument doc = JsonDocument.Parse(json)) {
				return ToObject(doc.RootElement);
			}
		} catch (JsonException) {
			return null;
		}
	}

	public static T Deserialize<T>(string json) where T : class
	{
		return Deserialize(json) as T;
	}

	public static string Serialize(object obj)
	{
		return JsonSerializer.Serialize(obj, options);
	}

	static object ToObject(JsonElement e)
	{
		switch (e.ValueKind) {
			case JsonValueKind.Object:
				var dict = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject()) {
					dict[p.Name] = ToObject(p.Value);
				}
				return dict;
			case JsonValueKind.Array:
				var list = new List<object>();
				foreach (JsonElement item in e.EnumerateArray()) {
					list.Add(ToObject(item));
				}
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				long l;
				return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}
}
