/*
 * Keeps what is needed to close a battle that was cut off. Save packs the session, room and target
 * ids, plus each player's LP and HP, into MsgPack bytes on GameData. Load unpacks those bytes and
 * clears them if unpacking throws. Submit reports the battle as resumed to the multi, PVP or solo
 * finish API.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Nordatro;
using MsgPack;
using BattleEngine.Task;
using Debug = UnityEngine.Debug;

namespace BattleEngine
{
	/// <summary>
	/// バトル終了時に必要なデータを保持する
	/// </summary>
	public class KeepData
	{
		public KeepData() {}

		public ObscuredInt SessionId { get; set; }
		public ObscuredInt RoomId { get; set; }
		public ObscuredInt TargetId { get; set; }
		public ObscuredInt[] PlayerLP { get; set; }
		public ObscuredInt[] PlayerHP { get; set; }

		public bool IsMulti { get { return 0 < RoomId; } }
		public bool IsPVP { get { return 0 < TargetId; } }

		public static void Save()
		{
			var players = BattleManager.Data.Players.List;
			KeepData data = new KeepData();
			data.SessionId = BattleManager.Data.Basic.SessionId;
			data.RoomId = BattleManager.Data.Basic.RoomId;
			data.TargetId = BattleManager.Data.Basic.TargetId;
			data.PlayerLP = new ObscuredInt[players.Count];
			data.PlayerHP = new ObscuredInt[players.Count];
			// The LP and HP arrays follow the order of the players list, so index i holds player
			// i.
			for (int i = 0; i < players.Count; i++) {
				data.PlayerLP[i] = players[i].Data.Weapon.Data.Lp;
				data.PlayerHP[i] = players[i].Data.Weapon.Data.Hp;
			}
			ObjectPacker op = new ObjectPacker();
			GameData.BattleDataBytes = op.Pack(data);
		}

		public static KeepData Load()
		{
			KeepData data = null;
			try {
				byte[] bytes = GameData.BattleDataBytes;
				if (bytes != null) {
					ObjectPacker op = new ObjectPacker();
					data = op.Unpack<KeepData>(bytes);
				}
			} catch (Exception e) {
				Debug.LogErrorFormat("{0}\n{1}", e.Message, e.StackTrace);
				Clear();
			}
			return data;
		}

		public static void Clear()
		{
			GameData.BattleDataBytes = null;
		}

		public void Submit(Action onFinish)
		{
			// Without a session id there is nothing to finish, but onFinish still runs so the
			// caller's flow goes on.
			if (SessionId == 0) {
				Debug.LogError("KeepData Submit Error");
				onFinish();
				return;
			}

			BattleEngine.Task.Result.ActionApi.ResultType finishType = BattleEngine.Task.Result.ActionApi.ResultType.Resume;
			var req = new ApiCall.FinishBattleRequest();
			req.battle_session_id = SessionId;
			req.result = finishType.ToString().ToLower();
			req.weapon_hps = PlayerHP.Select(v => (int)v).ToArray();
			req.weapon_lps = PlayerLP.Select(v => (int)v).ToArray();
			// The checks run in order, so a positive RoomId picks the multi call even when
			// TargetId is also positive. Every branch calls onFinish whatever the result holds.
			if (IsMulti) {
				ApiCall.FinishMultiBattle(RoomId, req, result => onFinish());
			} else if (IsPVP) {
				ApiCall.FinishPvpBattle(req, result => onFinish());
			} else {
				ApiCall.FinishBattle(SessionId, req, result => onFinish());
			}
		}
	}
}
