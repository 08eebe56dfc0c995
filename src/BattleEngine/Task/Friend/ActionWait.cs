/*
 * Counts how many of the current friend's damaged enemies are still cached and targeted. With at
 * least one, the task ends so the damage can be shown; with none, it updates the friend's damages
 * and sends Skip.
 */
namespace BattleEngine.Task.Friend
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;

	public class ActionWait : FriendActionTask
	{
		protected override string info
		{
			get { return "Wait"; }
		}

		protected override void OnUpdate()
		{
			// When actions are disabled, the task goes to Stop before looking up any friend.
			if (!state.IsActionEnable)
			{
				SendEvent(FriendSendKey.Stop);
				return;
			}

			// 攻撃中の敵の数を取得
			var hasEnemy = 0;
			Enemy enemy;
			var friend = BattleManager.Data.Friend.GetFriend(state.UserId);
			// ダメージ記録に残った敵の数を取る
			foreach (var damage in friend.Data.EnemyDamages)
			{
				if (BattleManager.Data.Wave.EnemyCash.TryGetValue(damage.Key, out enemy))
				{
					if (enemy.IsTargetAttack())
					{
						hasEnemy++;
					}
				}
			}
			if (0 < hasEnemy)
			{
				EndAction();
			}
			else
			{
				// ダメージが無いなら普通に終了
				friend.Data.UpdateDamages();
				SendEvent(FriendSendKey.Skip);
			}
		}
	}
}
