/*
 * Keeps an enemy in its wait loop between attacks. It replays the wait motion only when no other
 * motion is playing, and adds frame time to the shared wait counter until that counter is
 * sufficient.
 */
using UnityEngine;
using BattleEngine.EnemyAI;
using LegacyNodeCanvas;

namespace BattleEngine.EnemyTask
{
	public class ActionAttackCounter : EnemyActionTask
	{
		override protected string info {
			get {
				return "AttackCounter";
			}
		}


		protected override void OnExecute ()
		{
			if (state.Enemy.UIAdversarial != null) {
				// [Wait] は敵の待機状態なのでループを維持する
				// 他モーション再生中の割り込みを抑止する
				if (!state.Enemy.UIAdversarial.Bone.IsPlaying ()) {
					state.Enemy.UIAdversarial.PlayWait ();
				}
			}

			// Ends with failure once enough wait has built up, and ends with success while the
			// counter is still growing.
			if (state.SufficientWaitCount) {
				EndAction (false);
			} else {
				state.AddWaitCounter (Time.deltaTime);
				EndAction (true);
			}
		}

	}
}
