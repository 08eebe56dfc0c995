/*
 * Fires the enemy's trigger event once and ends within the same execute call.
 */
namespace BattleEngine.EnemyTask
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;

	public class ActionTrigger : EnemyActionTask
	{
		protected override string info
		{
			get { return "Trigger"; }
		}

		protected override void OnExecute()
		{
			state.Enemy.CallTriggerEvent();
			EndAction();
		}
	}
}
