/*
 * Picks the next attacking friend, stores its user id and sets up the entry panel for it. The
 * update ends when an id above zero was stored, and otherwise sends Idle.
 */
namespace BattleEngine.Task.Friend
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;

	public class ActionSetup : FriendActionTask
	{
		protected override string info
		{
			get { return "Setup"; }
		}

		protected override void OnExecute()
		{
			// 次の攻撃対象を検出
			var friend = state.FriendList.GetAttacker();
			if (friend == null)
			{
				// 攻撃者不在
				state.UserId = 0;
				return;
			}

			// 攻撃対象のユーザーIDを取得
			state.UserId = (int)friend.Data.UserId;
			BattleManager.UI.Root.Battle.Multi.Entry.Setup(friend);
		}

		protected override void OnUpdate()
		{
			// A user id of 0 or below is handled the same as having no attacker.
			if (0 < state.UserId)
			{
				EndAction();
			}
			else
			{
				SendEvent(FriendSendKey.Idle);
			}
		}
	}
}
