/*
 * Pauses the enemy's bone animation while a blaze drive or the player's time stop is active, and
 * resumes it when both are over; the task ends true while paused and false otherwise.
 */
namespace BattleEngine.EnemyTask
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;

	// ポーズ
	public class ActionPause : EnemyActionTask
	{
		/// <summary>
		/// Remembers whether this task paused the bones, so Pause and Resume are each called only
		/// on a change and not on every run.
		/// </summary>
		private bool isPause;

		protected override string info
		{
			get { return "Pause"; }
		}

		protected override void OnExecute()
		{
			// ポーズ条件をチェック
			bool isPause = false;
			isPause |= BattleManager.SceneState.IsBlazeDrive;
			isPause |= BattleManager.SceneState.IsPlayerTheWorld;

			if (isPause)
			{
				if (!this.isPause)
				{
					this.isPause = true;
					state.Enemy.UIAdversarial.Bone.Pause();
				}
				EndAction(true);
			}
			else
			{
				if (this.isPause)
				{
					this.isPause = false;
					state.Enemy.UIAdversarial.Bone.Resume();
				}
				EndAction(false);
			}

		}
	}
}
