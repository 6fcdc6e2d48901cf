using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// Reads typed values from dictionaries parsed from JSON, where a number may arrive as long,
/// double or string. A missing key gives the default passed in.
/// </summary>
public static class DataFactoryHelper
{
	public static string GetDictionaryValue(this Dictionary<string, object> dict, string key, string defaultValue = "")
	{
		object value;
		return dict.TryGetValue(key, out value) && value != null ? Convert.ToString(value, CultureInfo.InvariantCulture) : defaultValue;
	}

	public static int GetDictionaryInt(this Dictionary<string, object> dict, string key, int defaultValue = 0)
	{
		object value;
		return dict.TryGetValue(key, out value) && value != null ? Convert.ToInt32(value, CultureInfo.InvariantCulture) : defaultValue;
	}

	public static double GetDictionaryDouble(this Dictionary<string, object> dict, string key, double defaultValue = 0)
	{
		object value;
		return dict.TryGetValue(key, out value) && value != null ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : defaultValue;
	}

	public static bool GetDictonaryBool(this Dictionary<string, object> dict, string key, bool defaultValue)
	{
		object value;
		return dict.TryGetValue(key, out value) && value != null ? Convert.ToBoolean(value, CultureInfo.InvariantCulture) : defaultValue;
	}

	public static T GetDictionaryEnum<T>(this Dictionary<string, object> dict, string key, T defaultValue) where T : struct
	{
		T result;
		return Enum.TryParse(dict.GetDictionaryValue(key, null), out result) ? result : defaultValue;
	}

	public static List<T> GetDictionaryList<T>(this Dictionary<string, object> dict, string key)
	{
		object value;
		return dict.TryGetValue(key, out value) && value is IList ? ((IList)value).Cast<T>().ToList() : new List<T>();
	}

	/// <summary>
	/// Each entry of a JSON list made into a T by fromDict; null when it isn't a list. Entries that
	/// aren't objects, or that fromDict gives null for, are skipped with a warning.
	/// </summary>
	public static List<T> ParseList<T>(object list, Func<Dictionary<string, object>, T> fromDict) where T : class
	{
		var entries = list as List<object>;
		if (entries == null) {
			return null;
		}

		var parsed = new List<T>();
		foreach (var entry in entries) {
			var dict = entry as Dictionary<string, object>;
			T value = dict == null ? null : fromDict(dict);
			if (value == null) {
				UnityEngine.Debug.LogWarning("Skipping invalid " + typeof(T).Name + ": " + JsonHelper.Serialize(entry));
			} else {
				parsed.Add(value);
			}
		}
		return parsed;
	}

	/// <summary>
	/// A JSON list of numbers; null when it isn't a list or holds something else.
	/// </summary>
	public static List<double> ParseNumbers(object list)
	{
		var entries = list as List<object>;
		if (entries == null) {
			return null;
		}

		var numbers = new List<double>();
		foreach (var entry in entries) {
			double value;
			if (!double.TryParse(Convert.ToString(entry, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out value)) {
				return null;
			}

			numbers.Add(value);
		}
		return numbers;
	}

	/// <summary>
	/// Unknown names give default(T), the enum's first member.
	/// </summary>
	public static T EnumFromString<T>(this string name) where T : struct
	{
		T result;
		return Enum.TryParse(name, out result) ? result : default(T);
	}
}
