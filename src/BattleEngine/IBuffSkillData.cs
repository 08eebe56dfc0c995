namespace BattleEngine
{
	/// <summary>
	/// The state of a buff skill that the blaze lock reads (BlazePoint.LockSkill).
	/// </summary>
	public interface IBuffSkillData
	{
		Skill.Duration Duration { get; }

		bool IsEffect { get; }

		int TimeLeft { get; }
	}
}
