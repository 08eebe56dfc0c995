/*
 * On entry, updates the finished friend's damages and resets the user id. It then waits for the
 * entry panel to report waiting, clears the panel and ends.
 */
namespace BattleEngine.Task.Friend
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;

	public class ActionFinish : FriendActionTask
	{
		protected override string info
		{
			get { return "Finish"; }
		}

		protected override void OnExecute()
		{
			// This has to run before UserId is reset to 0, because the friend is looked up by that
			// id.
			var friend = state.FriendList.GetFriend(state.UserId);
			friend.Data.UpdateDamages();

			state.UserId = 0;
		}

		protected override void OnUpdate()
		{
			// それぞれの演出が終了したら終了
			var isOn = BattleManager.UI.Root.Battle.Multi.Entry.IsWait;
			if (isOn)
			{
				BattleManager.UI.Root.Battle.Multi.Entry.Clear();
				EndAction();
			}
		}
	}
}
