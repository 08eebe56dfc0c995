using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Text from the master data read as the battle needs it (enum names, number lists).
/// </summary>
public static class BattleStringExtensions
{
	/// <summary>
	/// An enum member by name, ignoring case (see EnumCommon.Parse).
	/// </summary>
	public static T Parse<T>(this string value)
	{
		return EnumCommon.Parse<T>(value);
	}

	/// <summary>
	/// "1,2,3" to obscured {1, 2, 3}, read like StringExtensions.ToIntArray.
	/// </summary>
	public static ObscuredInt[] ToObscuredIntArray(this string text)
	{
		return text.ToIntArray().Select(v => (ObscuredInt)v).ToArray();
	}

	/// <summary>
	/// "0.5,1.5" to {0.5, 1.5}; a null or empty text gives an empty array, an entry that is no
	/// number 0.
	/// </summary>
	public static float[] ToFloatArray(this string text)
	{
		if (string.IsNullOrEmpty(text)) return new float[0];
		return text.Split(',').Select(s => { float v; float.TryParse(s.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v); return v; }).ToArray();
	}
}
