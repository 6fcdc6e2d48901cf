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
	/// Unknown names give default(T), the enum's first member.
	/// </summary>
	public static T EnumFromString<T>(this string name) where T : struct
	{
		T result;
		return Enum.TryParse(name, out result) ? result : default(T);
	}
}
