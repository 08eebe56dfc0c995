namespace BattleEngine.Skill
{
	/// <summary>
	/// スキルの対象 (read from the master data by name; None means no skill)
	/// </summary>
	public enum Target
	{
		None,
		Player,
		Enemy,
	}
}
