/*
 * On entry, resumes the enemy's bone animation and switches it to the wait animation; the task
 * never ends on its own.
 */
namespace BattleEngine.EnemyTask
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;

	public class ActionVictory : EnemyActionTask
	{
		protected override string info
		{
			get { return "Victory"; }
		}

		protected override void OnExecute()
		{
			state.Enemy.UIAdversarial.Bone.Resume();
			state.Enemy.UIAdversarial.PlayWait();
		}
	}
}
