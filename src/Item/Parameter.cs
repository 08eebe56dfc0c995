namespace Item
{
	/// <summary>
	/// アイテムが影響を与えるパラメータ (BattleEngine.BattleItem.AggregateValue)
	/// </summary>
	public enum Parameter
	{
		Attack,
		Defense,
		BlazeAttack,
		Barrier,
	}
}
