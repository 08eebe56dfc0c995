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

		/// <summary>Job 5: an area, its dungeon and quest, a deck picked on the screens; the entry goes to Battle with them, where the player's taps win it.</summary>
		[Fact]
		public void QuestAndBattle()
		{
			game.Builders["Quest"] = ScenesBattle.Quest;
			game.Builders["Battle"] = ScenesBattle.Battle;
			ScenesBattle.Quest(game, true);
			Kit.Call(QuestEngine.QuestScene.Instance, "SetEnable", true);
			Assert.True(game.RunUntil(() => QuestEngine.QuestScene.State.IsAreaList, 600));
			// The player taps the area, swipes to the dungeon, taps the quest, swipes to a deck and enters.
			Kit.Call(Shown<QuestEngine.UI.AreaParts>().Single(p => (int)Kit.Get(p, "areaId") == 1), "OnClick");
			Assert.True(game.RunUntil(() => QuestEngine.QuestScene.State.IsDungeonList, 600));
			Assert.Equal(1, Nordatro.GameData.SelectArea);
			Kit.Call(Shown<QuestEngine.UI.DungeonScroll>().Single(), "OnCenterCallback", Shown<QuestEngine.UI.DungeonParts>().Single().gameObject);
			Kit.Call(Shown<QuestEngine.UI.QuestParts>().Single(p => (int)Kit.Get(p, "questId") == 22), "OnClick");
			Assert.True(game.RunUntil(() => QuestEngine.QuestScene.State.IsPreparation, 600));
			var deck = Shown<Nordatro.UI.PartySelect>().Single(p => p.UserDeck.sequence == 1);
			Kit.Call(Shown<QuestEngine.UI.DeckScroll>().Single(), "OnCenterCallback", deck.gameObject);
			QuestEngine.QuestScene.UI.Preparation.OnEntry();
			Assert.True(game.RunUntil("Battle", 600));
			Assert.Equal(11, Nordatro.GameData.SelectDungeon);
			Assert.Equal(22, Nordatro.GameData.SelectQuest);
			Assert.Equal(1, Nordatro.GameData.SelectDeck);
			// Battle: the session for that quest and deck, fought by the player's taps through both waves, the
			// win sent, the result's pages tapped through, back to Root.
			Assert.True(game.RunUntil(() => BattleEngine.BattleManager.SceneState.IsFight, 900));
			var data = BattleEngine.BattleManager.Data;
			Assert.Equal(22, (int)data.Basic.QuestId);
			Assert.Equal(101, (int)data.Players.List[0].Data.Weapon.Data.WeaponId);
			var me = server.World.ByKey(Nordatro.PersonalData.UUID).Me;
			long ruby = (long)me["ruby_amount"];
			Assert.True(ScenesBattle.Fight(game));
			Assert.Equal("Root", game.Scene);
			Assert.Equal(2, (int)data.Wave.Data.WaveCount);
			Assert.True(data.Wave.NormalTroops.All(t => t.IsAllDead));
			Assert.True(data.Result.IsWin);
			Assert.Equal("森の奥", data.Result.Name);
			Assert.Equal(100, data.Result.Ruby.Addition);
			Assert.Equal(ruby + 100, (long)me["ruby_amount"]);
		}

		/// <summary>Job 6: the event schedules and areas are listed; the venue opened for an event shows that event's data.</summary>
		[Fact]
		public void EventQuestsAndVenue()
		{
			game.Builders["EventQuest"] = ScenesBattle.EventQuest;
			game.Builders["EventVenue"] = ScenesBattle.EventVenue;
			ScenesBattle.EventQuest(game, true);
			Kit.Call(EventQuestEngine.EventQuestScene.Instance, "SetEnable", true);
			Assert.True(game.RunUntil(() => EventQuestEngine.EventQuestScene.State.IsAreaList, 600));
			Assert.Equal("1/1〜12/31", EventQuestEngine.EventQuestScene.Data.Advents.Single().span);
			Assert.Equal(new[] { 1 }, EventQuestEngine.EventQuestScene.Data.UserAreas.Keys);
			// The venue of event 7: Root's scene task loads the venue's scene and switches to it.
			EventVenue.EventVenueManager.EventId = 7;
			ScenesBattle.RootSwitch(game, "EventVenue", "EventVenue.EventVenueAction");
			Assert.True(game.RunUntil(() => Nordatro.SingletonMonoBehaviour<EventVenue.EventVenueManager>.HasInstance && EventVenue.EventVenueManager.Scene.IsEnable, 600));
			Assert.Equal(7, EventVenue.EventVenueManager.Data.EventData.asset_id);
			Assert.Equal(1, EventVenue.EventVenueManager.Data.EventData.bgm_id);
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

		/// <summary>Job 9: the hunts are loaded, the start button starts the picked hunt with the deck, and its result is confirmed.</summary>
		[Fact]
		public void Hunts()
		{
			game.Builders["Mission"] = ScenesBattle.Mission;
			ScenesBattle.Mission(game, true);
			Kit.Call(MissionEngine.MissionScene.Instance, "SetEnable", true);
			Assert.True(game.RunUntil(() => MissionEngine.MissionScene.State.IsList, 300));
			var mission = MissionEngine.MissionScene.Data.Missions.Single();
			Assert.Equal(2, MissionEngine.MissionScene.Data.UserDecks.Single().deck_type);
			Assert.Equal("森の探索", mission.Name);
			Assert.Null(MissionEngine.MissionScene.Data.Confirm);
			// The player picks the hunt (MissionScrollParts.OnClick), the deck (DeckScrollView) and presses start.
			MissionEngine.MissionScene.State.MissionId = mission.ID;
			MissionEngine.MissionScene.State.DeckSeq = MissionEngine.MissionScene.Data.UserDecks[0].sequence;
			MissionEngine.MissionScene.UI.Deck.StartButton.MissionStart();
			Assert.True(game.RunUntil(() => MissionEngine.MissionScene.Data.ResultMission != null, 600));
			var result = MissionEngine.MissionScene.Data.ResultMission;
			Assert.Equal(mission.ID, MissionEngine.MissionScene.Data.Confirm.ID);
			Assert.Equal("森の探索", result.Name);
			Assert.Equal(100, result.Ruby.Addition);
		}
	}
}
