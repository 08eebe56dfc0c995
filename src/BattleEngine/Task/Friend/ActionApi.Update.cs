namespace BattleEngine.Task.Friend
{
	using System.Collections;
	using System.Linq;
	using Model;

	/// <summary>
	/// The rest of ActionApi: the parts of the damage reply that update the other members.
	/// </summary>
	public partial class ActionApi
	{
		// 他メンバーのダメージ記録を反映 (the friend state machine then shows each attacker)
		private IEnumerator DamageUpdate(Room_DamageList roomData)
		{
			var userId = (int)BattleManager.Data.Basic.UserId;
			foreach (var damage in roomData.room_damages)
			{
				// The local player's own damage is already on the enemies.
				if (damage.user_id == userId)
				{
					continue;
				}

				var friend = BattleManager.Data.Friend.GetFriend(damage.user_id);
				if (friend == null)
				{
					continue;
				}

				friend.Data.SetEnemyDamage(damage.quest_wave_enemy_id, damage.value);
			}

			yield break;
		}

		// 他メンバーの状態 (中断中・退出) を反映
		private IEnumerator StatusUpdate(Room_DamageList roomData)
		{
			var userId = (int)BattleManager.Data.Basic.UserId;
			foreach (var member in roomData.room_members)
			{
				if (member.user_id == userId)
				{
					continue;
				}

				var friend = BattleManager.Data.Friend.GetFriend(member.user_id);
				if (friend == null)
				{
					continue;
				}

				// A member who is no longer in the room has left the battle.
				if (roomData.member_ids != null && !roomData.member_ids.Contains(member.user_id))
				{
					friend.SetRetreat();
					continue;
				}

				friend.SetPause(member.status == (int)ApiCall.RoomMemberStatus.Pause);
			}

			yield break;
		}
	}
}
