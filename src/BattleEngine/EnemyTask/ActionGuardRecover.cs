/*
 * Advances break-point recovery and the break timeout by one frame's delta each time it runs, then
 * ends straight away without a result argument.
 */
namespace BattleEngine.EnemyTask
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;

	public class ActionGuardRecover : EnemyActionTask
	{
		protected override string info
		{
			get { return "GuardRecover"; }
		}

		protected override void OnExecute()
		{
			var delta = Time.deltaTime;
			// ブレイクポイント回復
			state.Enemy.Data.Guard.RecoverBreakPoint(delta);

			// ブレイク終了判定
			state.Enemy.Data.Guard.TimeoutBreak(delta);

			EndAction();
		}
	}
}
