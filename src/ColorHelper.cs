using System.Globalization;
using UnityEngine;

public static class ColorHelper
{
	/// <summary>
	/// Reads "RRGGBB" or "RRGGBBAA", with or without '#'. Anything else gives white.
	/// </summary>
	public static Color HexToColor(string hex)
	{
		hex = hex.TrimStart('#');
		uint rgba;
		if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgba)) {
			return Color.white;
		}
		if (hex.Length == 6) {
			rgba = (rgba << 8) | 0xFF;
		}
		return new Color((rgba >> 24) / 255f, (rgba >> 16 & 0xFF) / 255f, (rgba >> 8 & 0xFF) / 255f, (rgba & 0xFF) / 255f);
	}

	/// <summary>
	/// "#RRGGBBAA", ready for a rich text color tag.
	/// </summary>
	public static string ColorToHex(Color color)
	{
		return "#" + Hex(color.r) + Hex(color.g) + Hex(color.b) + Hex(color.a);
	}

	public static Color Darken(Color color, float amount)
	{
		Color c = Color.Lerp(color, Color.black, amount);
		c.a = color.a;
		return c;
	}

	public static Color Lighten(Color color, float amount)
	{
		Color c = Color.Lerp(color, Color.white, amount);
		c.a = color.a;
		return c;
	}

	static string Hex(float channel)
	{
		return Mathf.RoundToInt(Mathf.Clamp01(channel) * 255).ToString("X2");
	}
}
