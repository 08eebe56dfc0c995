/*
 * Recovers the guard's counter points by one frame's delta time and ends at once with true, so the
 * recovery advances only as often as this task is executed.
 */
namespace BattleEngine.EnemyTask
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;

	public class ActionGuardCounter : EnemyActionTask
	{
		protected override string info
		{
			get { return "GuardCounter"; }
		}

		protected override void OnExecute()
		{
			var delta = Time.deltaTime;
			// カウンターポイント回復
			state.Enemy.Data.Guard.RecoverGuardPoint(delta);
			EndAction(true);
		}
	}
}
