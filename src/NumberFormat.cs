using System;

/// <summary>
/// Short money style: 1500 with 2 decimals is "1.50 K". Suffixes go K, M, B, T, then aa, ab, ...
/// </summary>
public static class NumberFormat
{
	static readonly string[] NamedSuffixes = { "", "K", "M", "B", "T" };

	/// <summary>
	/// Prefix, a space, then the suffix; the space stays when there is no suffix.
	/// </summary>
	public static string LetterSuffix(double value, int decimals = 0)
	{
		return PrefixValue(value, decimals) + " " + SuffixOnly(value);
	}

	/// <summary>
	/// The value divided down to its suffix, with that many decimals. Whole values below 1000
	/// show none.
	/// </summary>
	public static string PrefixValue(double value, int decimals)
	{
		int tier = Tier(value);
		if (tier == 0 && value == Math.Floor(value)) {
			return value.ToString("0");
		}
		double shown = value / Math.Pow(1000, tier);
		// A value that rounds to zero shows no sign ("0.00", not .NET's "-0.00"), as on Unity's runtime.
		if (Math.Round(shown, decimals) == 0) {
			shown = 0;
		}
		return shown.ToString("F" + decimals);
	}

	public static string SuffixOnly(double value)
	{
		int tier = Tier(value);
		if (tier < NamedSuffixes.Length) {
			return NamedSuffixes[tier];
		}
		int pair = tier - NamedSuffixes.Length;
		return "" + (char)('a' + pair / 26) + (char)('a' + pair % 26);
	}

	/// <summary>
	/// How many times the value divides by 1000.
	/// </summary>
	static int Tier(double value)
	{
		int tier = 0;
		for (double v = Math.Abs(value); v >= 1000; v /= 1000) {
			tier++;
		}
		return tier;
	}
}
