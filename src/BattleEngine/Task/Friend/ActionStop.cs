/*
 * Clears the user id and the entry panel, then waits for actions to be enabled again. It ends only
 * if a friend is present, and otherwise turns the flag back off.
 */
namespace BattleEngine.Task.Friend
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;

	public class ActionStop : FriendActionTask
	{
		protected override string info
		{
			get { return "Stop"; }
		}

		protected override void OnExecute()
		{
			state.UserId = 0;
			BattleManager.UI.Root.Battle.Multi.Entry.Clear();
		}

		protected override void OnUpdate()
		{
			// フレンド情報が更新されたら通常に戻す
			if (state.IsActionEnable)
			{
				if (BattleManager.Data.Friend.IsFriend)
				{
					EndAction();
				}
				else
				{
					state.IsActionEnable = false;
				}
			}
		}
	}
}
