/*
 * Resets the user id, then on each update goes to Stop when actions are disabled, or ends once
 * some friend has damage to add to the enemies.
 */
namespace BattleEngine.Task.Friend
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;

	public class ActionIdle : FriendActionTask
	{
		protected override string info
		{
			get { return "Idle"; }
		}

		protected override void OnExecute()
		{
			state.UserId = 0;
		}

		protected override void OnUpdate()
		{
			if (!state.IsActionEnable)
			{
				SendEvent(FriendSendKey.Stop);
			}
			// 威力を付加できる友達がいるなら進む
			else if (BattleManager.Data.Friend.IsEnemyDamage)
			{
				EndAction();
			}
		}
	}
}
