/*
 * Plays a friend's damage on the enemies. It first shows the friend's entry panel, then walks the
 * friend's recorded enemy damages and applies each one to the cached enemy. The coroutine is
 * stepped by hand on each update, and the task ends once it has finished.
 */
namespace BattleEngine.Task.Friend
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;
	using BattleEngine;
	using BattleEngine.UI;

	// ダメージアニメーション
	public class ActionActuate : FriendActionTask
	{
		private IEnumerator actuate;

		protected override string info
		{
			get { return "Actuate"; }
		}

		protected override void OnExecute()
		{
			this.actuate = Actuate();
		}

		protected override void OnUpdate()
		{
			if (actuate != null)
			{
				if (!actuate.MoveNext())
				{
					actuate = null;
				}
			}
			if (actuate == null)
			{
				EndAction();
			}
		}

		private IEnumerator Actuate()
		{
			var friend = BattleManager.Data.Friend.GetFriend(state.UserId);
			var entry = BattleManager.UI.Root.Battle.Multi.Entry;
		
			var show = entry.ShowEntry();
			while (show.MoveNext())
			{
				yield return null;
			}

			Enemy enemy;
			IDictionary<int, Enemy> enemyCache = BattleManager.Data.Wave.EnemyCash;
			var counter = 0;

			// ダメージ演出計算
			foreach (var damage in friend.Data.EnemyDamages)
			{
				// Damage recorded for an enemy that is no longer in the wave cache is skipped.
				if (!enemyCache.TryGetValue(damage.Key, out enemy))
				{
					continue;
				}

				// 攻撃対象なら演出する
				if (enemy.IsTargetAttack())
				{
					// Every targeted enemy after the first waits another 0.15 seconds, so three
					// targets are hit at 0, 0.15 and 0.3 seconds; untargeted enemies get their
					// damage at once with effect id 0.
					if (0 < counter)
					{
						var wait = Time.timeSinceLevelLoad + 0.15f;
						while (Time.timeSinceLevelLoad < wait)
						{
							yield return 0;
						}
					}
					counter++;
					enemy.FriendDamage(friend, entry.EffectId);
				}
				else
				{
					enemy.FriendDamage(friend, 0);
				}
			}
		}
	}
}
