namespace Item
{
	/// <summary>
	/// アイテムの発動条件 (BattleEngine.ItemData); None: always, HpRate: by the weapon's HP rate
	/// </summary>
	public enum Condition
	{
		None,
		HpRate,
	}
}
