namespace BattleEngine.Skill
{
	/// <summary>
	/// 効果値の演算子 (see MathTypeExtension in PassiveSkill.cs)
	/// </summary>
	public enum MathType
	{
		None,
		Addition,
		Multiply,
	}
}
