/*
 * Waits until the enemy exists and the wave is fighting. It then sends StepIn if the enemy's step
 * position differs from its spawn position, and otherwise ends.
 */
namespace BattleEngine.EnemyTask
{
	using System;
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;
	using BattleEngine;

	public class ActionSetup : EnemyActionTask
	{
		protected override string info
		{
			get { return "Setup"; }
		}

		protected override void OnUpdate()
		{
			if (state.Enemy == null)
			{
				return;
			}

			// ウェーブ登場後でなければ何もしない
			if (!BattleManager.SceneState.IsFight)
			{
				return;
			}

			if (state.Enemy.Data.StepPosition != state.Enemy.Data.MakePosition)
			{
				SendEvent(EventKey.StepIn);
			}
			else
			{
				EndAction();
			}
		}

		/// <summary>
		/// When the task stops, an enemy that has a first-move condition gets one full cycle added
		/// to its wait counter; for example, a cycle of 5 adds 5, so a counter that was at 0 is
		/// already sufficient.
		/// </summary>
		protected override void OnStop()
		{
			if (state.Enemy != null)
			{
				foreach (var condition in state.Enemy.Data.Behavior.Conditions)
				{
					if (condition.Type == EnemyAI.ConditionType.FirstMove)
					{
						// 初動条件があれば待機カウントを1サイクル分満たす
						state.AddWaitCounter(state.Enemy.Data.Cycle);
						break;
					}
				}
			}
		}
	}
}
