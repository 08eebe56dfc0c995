/*
 * Chooses the enemy's next attack into state.AttackAction, in priority order. A pending sync
 * action comes first, then the chained NextActionNumber, then the first satisfied condition that
 * yields an action. When the main player's HP is empty, aiming is turned off and nothing is
 * chosen. Every path ends with success.
 */
using UnityEngine;
using BattleEngine.EnemyAI;
using LegacyNodeCanvas;

namespace BattleEngine.EnemyTask
{
	public class ActionAttackSelect : EnemyActionTask
	{
		override protected string info {
			get {
				return "AttackSelect";
			}
		}


		protected override void OnExecute ()
		{
            Player player = BattleManager.Data.Players.MainPlayer;

            // プレイヤーの HP が空
            if (player.Data.Weapon.Data.HpEmpty) {
                state.LookTarget = false; // 照準オフ
				EndAction (true);
                return;
			}

			// 行動パターンを検索
			EnemyBehavior behavior = state.Enemy.Data.Behavior;

			// ターン開始時の行動を探す
			state.SyncAction = behavior.FirstSyncAction ();
			if (state.SyncAction != null) {
				// When the synced action is missing or at its limit, the sync action is still
				// marked performed and dropped, and the search falls through.
				state.AttackAction = behavior.FindAction ((int)state.SyncAction.ActionNumber);
				if (state.AttackAction != null) {
					// 使用する制限
					if (!state.AttackCondition.IsLimit) {
						EndAction (true);
						return;
					}
				}
				state.SyncAction.Performed = true;
				state.SyncAction = null;
			}


			// 指定行動から次の行動を参照する
			if (0 < state.NextActionNumber) {
				// The chained action is used only for numbers above zero, and AttackAction is set
				// back to null when it is missing or limited.
				state.AttackAction = behavior.FindAction (state.NextActionNumber);
				if (state.AttackAction != null) {
					// 使用する制限
					if (!state.AttackCondition.IsLimit) {
						EndAction (true);
						return;
					}
				}
				state.AttackAction = null;
			}


			// エネミーステータスの条件から行動を抽出
			foreach (EnemyAICondition condition in behavior.Conditions) {
				if (condition.Satisfactory (player, state.Enemy)) {
					state.AttackAction = condition.SelectAction ();
					if (state.AttackAction != null) {
						break;
					}
				}
			}

			EndAction (true);
		}

	}
}
