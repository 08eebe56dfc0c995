/*
 * Wraps one friend's data with optional drop, assist and UI parts, and keeps the retreat and pause
 * flags in step with the UI. Once a friend has retreated, later pause and retreat calls do
 * nothing.
 */
using UnityEngine;
using BattleEngine.UI;

namespace BattleEngine
{
    public class FriendPlayer
    {
        public FriendPlayer(FriendData data)
        {
            Data = data;
        }

		public FriendData Data { get; private set; }
		public FriendDrop Drop { get; set; }
		public FriendAssist Assist { get; set; }
		public BattleFriend UIBattle { get; set; }
		public bool IsMyData { get { return Data.UserId == BattleManager.Data.Basic.UserId; } }

		public void SetRetreat()
		{
			if (!Data.IsRetreat) {
				if (UIBattle != null) {
					UIBattle.Retreat();
				}
				Data.IsRetreat = true;
				Data.IsPause = false;
			}
		}

		public void SetPause(bool value)
		{
			if (!Data.IsRetreat) {
				if (UIBattle != null) {
					UIBattle.Pause(value);
				}
				Data.IsPause = value;
			}
		}
    }
}
