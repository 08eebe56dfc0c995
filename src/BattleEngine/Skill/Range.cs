namespace BattleEngine.Skill
{
	/// <summary>
	/// スキルの人数 (None: no range, matches any range in BuffSkill.IsEffect)
	/// </summary>
	public enum Range
	{
		None,
		Single,
		All,
	}
}
