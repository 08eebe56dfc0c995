/*
 * Passes while the enemy's guard reports a break, and fails otherwise.
 */
namespace BattleEngine.EnemyTask
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;

	public class ConditionBreak : EnemyConditionTask
	{
		protected override string info
		{
			get { return "Break?"; }
		}

		protected override bool OnCheck()
		{
			return state.Enemy.Data.Guard.IsBreak;
		}
	}
}
