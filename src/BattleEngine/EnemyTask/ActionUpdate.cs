/*
 * Each update ticks the enemy by the frame time and marks it down and dead when the whole wave is
 * dead. It then sends Dead for a dead enemy, or Victory when the player is defeated.
 */
namespace BattleEngine.EnemyTask
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;

	public class ActionUpdate : EnemyActionTask
	{
		protected override string info
		{
			get { return "UPDATE"; }
		}

		protected override void OnUpdate()
		{
			if (state.Enemy != null)
			{
				state.Enemy.Update(Time.deltaTime);

				if (BattleManager.SceneState.IsEnemyDead)
				{
					// 敵ウェーブ全滅
					state.Enemy.Data.IsDown = true;
					state.Enemy.Data.IsDead = true;
				}

				// 敵が死んだら死ぬ
				if (state.Enemy.Data.IsDead)
				{
					// The current-state checks keep Dead and Victory from being sent again on
					// every frame once the machine is already in that state.
					if (!state.IsDead)
					{
						state.SendEvent(EventKey.Dead);
					}
				}
				else
				{
					// プレイヤーが死んだら勝つ
					if (BattleManager.SceneState.IsDefeat)
					{
						if (!state.IsVictory)
						{
							state.SendEvent(EventKey.Victory);
						}
					}
				}
			}
		}
	}
}
