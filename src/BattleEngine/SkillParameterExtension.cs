/*
 * Reports true only when the Skill.Parameter's underlying value is exactly 66, the single integer
 * strictly between 65 and 67.
 */
namespace BattleEngine
{
	public static class SkillParameterExtension
	{
		public static bool IsRandom(this Skill.Parameter param)
		{
			return 65 < (int)param && (int)param < 67;
		}
	}
}
