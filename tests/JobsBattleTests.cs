// Job tests of the battle group (jobs 5-9 of jobs.md): a player registered and logged in through the game's
// own calls, then the job's scene built by Host.ScenesBattle and its real tasks run against the server's
// stand-in on 127.0.0.1.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Maken.Tests
{
	public class JobsBattleTests : IDisposable
	{
		readonly GameServer.Server server = new GameServer.Server { Log = null };
		readonly Game game;

		/// <summary>A fresh engine and server; a new player registered, logged in, its data and the master data loaded.</summary>
		public JobsBattleTests()
		{
			EngineHost.Reset();
			string url = server.Start(0);
			game = new Game(url, Path.Combine(Path.GetTempPath(), "maken-jobsb-" + Guid.NewGuid().ToString("N")), null);
			game.Builders["Initialize"] = (g, additive) => { };
			game.Boot();
			string key = Guid.NewGuid().ToString("N");
			bool registered = false;
			ApiCall.Register(key, user => registered = user != null);
			Assert.True(game.RunUntil(() => registered, 300));
			Nordatro.PersonalData.UUID = key;
			IEnumerator login = Menu.DebugLogin.Session();
			Assert.True(game.RunUntil(() => !login.MoveNext(), 600));
		}

		public void Dispose() { server.Stop(); }

		/// <summary>The live components of a type that the screen shows.</summary>
		static T[] Shown<T>() where T : Component
		{
			return UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.gameObject.activeInHierarchy).ToArray();
		}

		/// <summary>Job 7: the host creates a room for the picked quest and deck; once the room starts, its multi battle is fought and the room's result comes back.</summary>
		[Fact]
		public void MultiRoomBattle()
		{
			game.Builders["WarRoom"] = ScenesBattle.WarRoom;
			game.Builders["Battle"] = ScenesBattle.Battle;
			ScenesBattle.WarRoom(game, true);
			var state = global::WarRoom.WarRoomManager.State;
			Assert.True(game.RunUntil(() => (string)Kit.Get(state, "owner.currentStateName") == "Deck", 600));
			Assert.Equal(new[] { 1, 2 }, global::WarRoom.WarRoomManager.Data.UserDecks.Select(d => d.sequence));
			// The host picks quest 22 and deck 1, then presses entry.
			state.IsHost = true;
			state.QuestId = 22;
			state.DeckSequence = 1;
			global::WarRoom.WarRoomManager.UI.Deck.OnEntry();
			Assert.True(game.RunUntil("Battle", 900));
			int room = state.RoomId;
			Assert.True(room > 0);
			Assert.True(game.RunUntil(() => BattleEngine.BattleManager.SceneState.IsFight, 900));
			var data = BattleEngine.BattleManager.Data;
			Assert.Equal(room, (int)data.Basic.RoomId);
			Assert.Equal("森の奥", Nordatro.GameData.QuestName);
			Assert.True(ScenesBattle.Fight(game));
			Assert.True(data.Result.IsWin);
			Assert.Equal(100, data.Result.Ruby.Addition);
		}

		/// <summary>Job 8: the player's rank and a rival picked by the server; the entry fights that rival and the finish brings the fame won.</summary>
		[Fact]
		public void AreaBattle()
		{
			game.Builders["AreaBattle"] = ScenesBattle.AreaBattle;
			game.Builders["Battle"] = ScenesBattle.Battle;
			ScenesBattle.AreaBattle(game, true);
			Kit.Call(global::AreaBattle.AreaBattleManager.Scene, "SetEnable", true);
			var data = global::AreaBattle.AreaBattleManager.Data;
			Assert.True(game.RunUntil(() => global::AreaBattle.AreaBattleManager.FSM.IsTop && data.MyRanking != null, 600));
			Assert.Equal(2, data.BattleArea.id);
			global::AreaBattle.AreaBattleManager.UI.AreaTop.OnBattle();
			var owner = (NodeCanvas.StateMachines.FSMOwner)Kit.Get(global::AreaBattle.AreaBattleManager.Instance, "fsm.owner");
			Assert.True(game.RunUntil(() => owner.currentStateName == "RankMatchView", 600));
			int rival = data.TargetUser.pvp_user.user_id;
			global::AreaBattle.AreaBattleManager.UI.BattleMatch.OnEntry();
			Assert.True(game.RunUntil("Battle", 600));
			Assert.True(game.RunUntil(() => BattleEngine.BattleManager.SceneState.IsFight, 900));
			var battle = BattleEngine.BattleManager.Data;
			Assert.Equal(rival, (int)battle.Basic.TargetId);
			Assert.True(ScenesBattle.Fight(game));
			var result = battle.Result;
			Assert.Equal(10, result.Fame.Addition);
			Assert.Equal(1, result.Brave.After);
		}

	}
}
