using System.Collections.Generic;
using System.Linq;

public static class StringExtensions
{
	/// <summary>
	/// "1,2,3" to {1, 2, 3}; a null or empty text gives an empty array, an entry that is no number 0.
	/// </summary>
	public static int[] ToIntArray(this string text)
	{
		if (string.IsNullOrEmpty(text)) return new int[0];
		return text.Split(',').Select(s => { int v; int.TryParse(s.Trim(), out v); return v; }).ToArray();
	}

	/// <summary>
	/// Cuts the text into pieces of count characters from the start; the last piece may be shorter.
	/// "123456789" with 3 gives "123", "456", "789".
	/// </summary>
	public static List<string> SubstringAtCount(this string text, int count)
	{
		var result = new List<string>();
		if (string.IsNullOrEmpty(text)) return result;
		for (int i = 0; i < text.Length; i += count)
		{
			result.Add(text.Substring(i, System.Math.Min(count, text.Length - i)));
		}
		return result;
	}

	/// <summary>
	/// A parameter rank letter as a number that sorts from low to high: d, c, b, a, s, ss, sss; any
	/// other text is 0.
	/// </summary>
	public static int SortRankNumber(this string rank)
	{
		switch (rank == null ? string.Empty : rank.ToLower())
		{
			case "d": return 1;
			case "c": return 2;
			case "b": return 3;
			case "a": return 4;
			case "s": return 5;
			case "ss": return 6;
			case "sss": return 7;
			default: return 0;
		}
	}

	/// <summary>
	/// A colour code "RRGGBB" or "RRGGBBAA", with or without a leading '#', to a colour; alpha is
	/// 255 when left out, and a text that is no colour code gives white.
	/// </summary>
	public static UnityEngine.Color32 ToColor32(this string code)
	{
		var hex = (code ?? string.Empty).TrimStart('#');
		uint value;
		if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, System.Globalization.NumberStyles.HexNumber, null, out value))
		{
			return new UnityEngine.Color32(255, 255, 255, 255);
		}
		if (hex.Length == 6) value = (value << 8) | 0xFF;
		return new UnityEngine.Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
	}
}
