namespace Item
{
	/// <summary>
	/// アイテム効果値の演算子 (see BattleEngine.ItemMathTypeExtension)
	/// </summary>
	public enum MathType
	{
		None,
		Addition,
		Multiply,
	}
}
