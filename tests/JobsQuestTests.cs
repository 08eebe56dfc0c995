// Job tests of quests, event quests, hunts and mini missions (jobs 5, 6, 9 and 10), from the start's own Root and
// the buttons that a player presses, and the rules that those screens rest on.
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Maken.Tests
{
	public class JobsQuestTests : RootFixture
	{
		public JobsQuestTests(Xunit.Abstractions.ITestOutputHelper output) : base(output) { }

		/// <summary>
		/// The quest select's story quests, then the second quest of the area's dungeon (an area list tapped first when
		/// the screen opens there), its deck list shown and deck 1 entered: Battle loaded, up to the fight.
		/// </summary>
		BattleEngine.BattleData EnterQuest()
		{
			QuestSelect();
			HomeEngine.HomeScene.Canvas.QuestSelect.OnStoryQuest();
			var state = QuestEngine.QuestScene.State;
			Assert.True(game.RunUntil(() => (state.IsAreaList || state.IsDungeonList) && QuestEngine.QuestScene.Instance.IsEnable, 600));
			Assert.Equal("Quest", Nordatro.SceneManager.Instance.CurrentStateName);
			// The player taps the area, swipes to the dungeon, taps the quest, swipes to a deck and enters.
			if (state.IsAreaList) Kit.Call(Shown<QuestEngine.UI.AreaParts>().Single(p => (int)Kit.Get(p, "areaId") == 1), "OnClick");
			Assert.True(game.RunUntil(() => state.IsDungeonList && Shown<QuestEngine.UI.DungeonParts>().Length == 1, 600));
			Kit.Call(Shown<QuestEngine.UI.DungeonScroll>().Single(), "OnCenterCallback", Shown<QuestEngine.UI.DungeonParts>().Single().gameObject);
			Kit.Call(Shown<QuestEngine.UI.QuestParts>().Single(p => (int)Kit.Get(p, "questId") == 22), "OnClick");
			Assert.True(game.RunUntil(() => state.IsPreparation && Shown<Nordatro.UI.PartySelect>().Length == 2, 600));
			Kit.Call(Shown<QuestEngine.UI.DeckScroll>().Single(), "OnCenterCallback", Shown<Nordatro.UI.PartySelect>().Single(p => p.UserDeck.sequence == 1).gameObject);
			QuestEngine.QuestScene.UI.Preparation.OnEntry();
			Assert.True(game.RunUntil("Battle", 600));
			Assert.Equal(22, Nordatro.GameData.SelectQuest);
			Assert.Equal(1, Nordatro.GameData.SelectDeck);
			Assert.True(game.RunUntil(() => BattleEngine.BattleManager.SceneState.IsFight, 900));
			// The deck's three weapons fight, each with its partner.
			Assert.Equal(3, BattleEngine.BattleManager.Data.Players.List.Count);
			return BattleEngine.BattleManager.Data;
		}

		/// <summary>
		/// Job 5: the story quest from the home's buttons; an area, its dungeon and quest, a deck; the battle won. Then the
		/// same quest again on the same deck, whose weapon the first battle left damaged: its deck list shows and it is won.
		/// </summary>
		[Fact]
		public void QuestFromTheHomeWonInBattle()
		{
			// The first wave's enemy holds out longer, and the battle is fought without the guard: its hits leave a weapon damaged.
			lock (server.World)
			{
				var enemy = (Dictionary<string, object>)((List<object>)server.World.Tables["enemies"])[0];
				enemy["hp"] = enemy["max_hp"] = 1500L;
			}
			var data = EnterQuest();
			long ruby = (long)Player.Me["ruby_amount"];
			game.HomeLoaded = false;
			Assert.True(ScenesBattle.Fight(game, guard: false));
			Assert.Equal("Root", game.Scene);
			// The home's quest button is pressed once Root shows the home again.
			Assert.True(game.RunUntil(() => game.HomeLoaded, 3000));
			Assert.True(data.Result.IsWin);
			Assert.Equal("森の奥", data.Result.Name);
			Assert.Equal(ruby + 100, (long)Player.Me["ruby_amount"]);
			Assert.Contains(Records("user_weapons"), w => w.ContainsKey("hp") && Number(w, "hp") < 1000);
			data = EnterQuest();
			Assert.True(ScenesBattle.Fight(game));
			Assert.True(data.Result.IsWin);
			Assert.Equal(ruby + 200, (long)Player.Me["ruby_amount"]);
		}

		/// <summary>
		/// A battle that the program left after its first wave: the next launch's home offers it (the host answers yes on
		/// the select dialog), and it comes back as its recovery point holds it (the quest, the wave, the enemies' and the
		/// weapons' HP, three fighters), to be fought to its result.
		/// </summary>
		[Fact]
		public void ABattleLeftAfterItsFirstWaveIsResumed()
		{
			var data = EnterQuest();
			int wave = data.Wave.Data.WaveCount;
			int[] weapons = data.Players.List.Select(p => (int)p.Data.Weapon.Data.Hp).ToArray();
			int[] enemies = data.Wave.NormalTroops.SelectMany(t => t.Enemies).Select(e => (int)e.Data.Hp).ToArray();
			Assert.True(ScenesBattle.Fight(game, done: () => data.Wave.Data.WaveCount == wave + 1));
			Assert.Equal("Battle", game.Scene);
			var next = new Game(game.Api, game.DataFolder, game.Log);
			Assert.True(next.Run());
			Assert.True(next.RunUntil("Battle", 600));
			Assert.True(next.RunUntil(() => BattleEngine.BattleManager.SceneState.IsFight, 900));
			var resumed = BattleEngine.BattleManager.Data;
			Assert.NotSame(data, resumed);
			Assert.Equal(22, (int)resumed.Basic.QuestId);
			Assert.Equal(wave, (int)resumed.Wave.Data.WaveCount);
			Assert.Equal(weapons, resumed.Players.List.Select(p => (int)p.Data.Weapon.Data.Hp));
			Assert.Equal(enemies, resumed.Wave.NormalTroops.SelectMany(t => t.Enemies).Select(e => (int)e.Data.Hp));
			long ruby = (long)Player.Me["ruby_amount"];
			Assert.True(ScenesBattle.Fight(next));
			Assert.Equal("Root", next.Scene);
			Assert.True(resumed.Result.IsWin);
			Assert.Equal(ruby + 100, (long)Player.Me["ruby_amount"]);
		}

		/// <summary>Job 6: the event list; the locked event unlocked for its medals (OpenEventArea), then its quest entered.</summary>
		[Fact]
		public void EventAreaUnlockedAndItsQuestEntered()
		{
			QuestSelect();
			HomeEngine.HomeScene.Canvas.QuestSelect.OnEventQuest();
			var state = EventQuestEngine.EventQuestScene.State;
			Assert.True(game.RunUntil(() => state.IsAreaList && EventQuestEngine.EventQuestScene.Instance.IsEnable, 600));
			var banner = Shown<EventQuestEngine.UI.EventParts>().Single();
			Assert.Equal(3, banner.AreaId);
			banner.OnClick();
			var unlock = EventQuestEngine.EventQuestScene.Front.EventUnlock;
			Assert.True(game.RunUntil(() => Kit.Shown(unlock), 600));
			Assert.Equal("イベント「収穫祭」を\n1時間解放できます。", Kit.Get<string>(unlock, "message.text"));
			unlock.Submit();
			Assert.True(game.RunUntil(() => state.IsAreaList && !Kit.Shown(unlock), 600));
			Assert.Equal(50, Menu.UserManager.medal);
			Assert.Equal(50L, (long)Player.Me["medal_amount"]);
			// The opened event: its quests, a quest, a deck, the entry.
			Shown<EventQuestEngine.UI.EventParts>().Single().OnClick();
			Assert.True(game.RunUntil(() => state.IsQuestList, 900));
			Shown<EventQuestEngine.UI.QuestParts>().Single(p => (int)Kit.Get(p, "questId") == 21).OnClick();
			Assert.True(game.RunUntil(() => state.IsPreparation, 600));
			Kit.Call(Shown<EventQuestEngine.UI.DeckScrollView>().Single(), "OnCenterCallback", Shown<Nordatro.UI.PartySelect>().Single(p => p.UserDeck.sequence == 1).gameObject);
			EventQuestEngine.EventQuestScene.UI.Preparation.OnEntry();
			Assert.True(game.RunUntil("Battle", 600));
			Assert.Equal(21, Nordatro.GameData.SelectQuest);
			Assert.Equal(3, Nordatro.GameData.ChatArea);
		}

		/// <summary>The story quests opened from the home's quest select, on their area list.</summary>
		void StoryQuest()
		{
			QuestSelect();
			HomeEngine.HomeScene.Canvas.QuestSelect.OnStoryQuest();
		}

		/// <summary>The quest screen reopens on the dungeons of the area it was left in: back from them goes to the home's quest select.</summary>
		[Fact]
		public void TheQuestScreenReopensOnTheAreaItWasLeftIn()
		{
			StoryQuest();
			var state = QuestEngine.QuestScene.State;
			Assert.True(game.RunUntil(() => state.IsAreaList, 600));
			Kit.Call(Shown<QuestEngine.UI.AreaParts>().Single(p => (int)Kit.Get(p, "areaId") == 1), "OnClick");
			Assert.True(game.RunUntil(() => state.IsDungeonList, 600));
			QuestEngine.QuestScene.UI.TopicPath.BackAction();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsQuestSelect && state.IsWait, 600));
			HomeEngine.HomeScene.Canvas.QuestSelect.OnStoryQuest();
			Assert.True(game.RunUntil(() => state.IsDungeonList && QuestEngine.QuestScene.Instance.IsEnable, 600));
			Assert.Equal(11, Shown<QuestEngine.UI.DungeonParts>().Single().DungeonId);
		}

		/// <summary>A deck with no weapons (the seed's deck 2) cannot go on a quest: on the preparation the entry is locked for it.</summary>
		[Fact]
		public void ADeckWithoutWeaponsIsLockedOut()
		{
			StoryQuest();
			Assert.True(game.RunUntil(() => QuestEngine.QuestScene.State.IsAreaList, 600));
			Kit.Call(Shown<QuestEngine.UI.AreaParts>().Single(p => (int)Kit.Get(p, "areaId") == 1), "OnClick");
			Assert.True(game.RunUntil(() => QuestEngine.QuestScene.State.IsDungeonList, 600));
			Kit.Call(Shown<QuestEngine.UI.DungeonScroll>().Single(), "OnCenterCallback", Shown<QuestEngine.UI.DungeonParts>().Single().gameObject);
			Kit.Call(Shown<QuestEngine.UI.QuestParts>().Single(p => (int)Kit.Get(p, "questId") == 22), "OnClick");
			Assert.True(game.RunUntil(() => QuestEngine.QuestScene.State.IsPreparation, 600));
			foreach (int sequence in new[] { 2, 1 })
			{
				Kit.Call(Shown<QuestEngine.UI.DeckScroll>().Single(), "OnCenterCallback", Shown<Nordatro.UI.PartySelect>().Single(p => p.UserDeck.sequence == sequence).gameObject);
				Assert.Equal(sequence == 2, Kit.Get<bool>(QuestEngine.QuestScene.UI.Preparation, "entryButton.isTaboo"));
			}
		}

		/// <summary>The unlock cancelled: no medals taken, the event stays locked, also on the next visit (back to the home's quest select and in again).</summary>
		[Fact]
		public void ACancelledUnlockLeavesTheEventLocked()
		{
			QuestSelect();
			HomeEngine.HomeScene.Canvas.QuestSelect.OnEventQuest();
			var state = EventQuestEngine.EventQuestScene.State;
			Assert.True(game.RunUntil(() => state.IsAreaList, 600));
			Shown<EventQuestEngine.UI.EventParts>().Single().OnClick();
			var unlock = EventQuestEngine.EventQuestScene.Front.EventUnlock;
			Assert.True(game.RunUntil(() => Kit.Shown(unlock), 600));
			unlock.Cancel();
			Assert.True(game.RunUntil(() => state.IsAreaList && !Kit.Shown(unlock), 600));
			EventQuestEngine.EventQuestScene.Instance.SceneBack();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsQuestSelect && state.IsWait, 600));
			HomeEngine.HomeScene.Canvas.QuestSelect.OnEventQuest();
			Assert.True(game.RunUntil(() => state.IsAreaList && EventQuestEngine.EventQuestScene.Instance.IsEnable, 600));
			Assert.True(EventQuestEngine.EventQuestScene.Data.UserAreas[3].locked);
			Assert.Equal(100, Menu.UserManager.medal);
			Assert.Equal(100L, (long)Player.Me["medal_amount"]);
		}

		/// <summary>The hunt's row tapped, then the hunt's entry or recall button (the hunt shown on its confirmation).</summary>
		void OnHunt(System.Action<MissionEngine.UIConfirm> press)
		{
			var state = MissionEngine.MissionScene.State;
			Assert.True(game.RunUntil(() => state.IsList && Shown<MissionEngine.MissionScrollParts>().Length == 1, 900));
			Kit.Call(Shown<MissionEngine.MissionScrollParts>().Single(), "OnClick");
			Assert.True(game.RunUntil(() => state.IsConfirm, 300));
			press(MissionEngine.MissionScene.UI.Confirm);
		}

		/// <summary>The hunt entered with the hunt deck (the one centred on the deck list) and started (its start shown), back on the list.</summary>
		void StartHunt()
		{
			OnHunt(confirm => confirm.OnEntry());
			Assert.True(game.RunUntil(() => MissionEngine.MissionScene.State.IsParty && Shown<Nordatro.UI.PartySelect>().Length == 1, 600));
			MissionEngine.MissionScene.UI.Deck.StartButton.MissionStart();
			Listed();
		}

		/// <summary>Steps until the hunts are listed again (the list's cover faded out).</summary>
		void Listed()
		{
			Assert.True(game.RunUntil(() => MissionEngine.MissionScene.State.IsList && MissionEngine.MissionScene.Data.Missions != null && !MissionEngine.MissionScene.UI.Receiver.IsActive, 900));
		}

		/// <summary>Job 9: a hunt started, recalled (CancelHunt), started again; once its hour has passed, the next visit confirms its result.</summary>
		[Fact]
		public void HuntStartedRecalledStartedAgainAndConfirmed()
		{
			Home.OnQuest();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsQuestMenu, 300));
			HomeEngine.HomeScene.Canvas.QuestMenu.OnMission();
			StartHunt();
			var hunt = MissionEngine.MissionScene.Data.Missions.Single();
			Assert.True(hunt.Running);
			Assert.Equal("start", hunt.Status);
			Assert.Equal(3, MissionEngine.MissionExtension.UserDeck(hunt).id);
			// Recalled: the party comes back and the hunt can be started again.
			OnHunt(confirm =>
			{
				Assert.True(Kit.Shown(Kit.Get(confirm, "returnButton")));
				Assert.False(Kit.Shown(Kit.Get(confirm, "entryButton")));
				confirm.OnReturn();
			});
			Listed();
			Assert.False(MissionEngine.MissionScene.Data.Missions.Single().Running);
			StartHunt();
			// The hour passes; the player goes home and comes back to the hunts.
			var sessions = (List<object>)Player.State["hunt_sessions"];
			((Dictionary<string, object>)sessions.Single())["finish_time"] = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			long ruby = (long)Player.Me["ruby_amount"];
			MissionEngine.MissionScene.UI.OnBack();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsQuestMenu && MissionEngine.MissionScene.State.IsWait, 600));
			HomeEngine.HomeScene.Canvas.QuestMenu.OnMission();
			Assert.True(game.RunUntil(() => MissionEngine.MissionScene.Data.ResultMission != null, 900));
			Assert.Equal("森の探索", MissionEngine.MissionScene.Data.ResultMission.Name);
			Assert.Equal(100, MissionEngine.MissionScene.Data.ResultMission.Ruby.Addition);
			// The result's pages tapped through: the list again, the hunt done, its ruby on the balance.
			Listed();
			Assert.False(MissionEngine.MissionScene.Data.Missions.Single().Running);
			Assert.Empty(sessions);
			Assert.Equal(ruby + 100, (long)Player.Me["ruby_amount"]);
			Assert.Equal(ruby + 100, Menu.UserManager.ruby);
		}

		/// <summary>Job 9 with a hunt deck whose third partner has no weapon beside it: the hunt starts, and once its hour has passed its result is confirmed.</summary>
		[Fact]
		public void AHuntWithADeckShortOfAWeaponStartsAndIsConfirmed()
		{
			lock (server.World) ((List<object>)Record("user_decks", 3)["user_weapons"]).RemoveAt(2);
			Home.OnQuest();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsQuestMenu, 300));
			HomeEngine.HomeScene.Canvas.QuestMenu.OnMission();
			StartHunt();
			Assert.True(MissionEngine.MissionScene.Data.Missions.Single().Running);
			var sessions = (List<object>)Player.State["hunt_sessions"];
			((Dictionary<string, object>)sessions.Single())["finish_time"] = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			MissionEngine.MissionScene.UI.OnBack();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsQuestMenu && MissionEngine.MissionScene.State.IsWait, 600));
			HomeEngine.HomeScene.Canvas.QuestMenu.OnMission();
			Assert.True(game.RunUntil(() => MissionEngine.MissionScene.Data.ResultMission != null, 900));
			Listed();
			Assert.Empty(sessions);
		}

		/// <summary>The home's mini mission button; the list shown.</summary>
		MiniMission.MiniMissionData MiniMissions()
		{
			Home.OnMiniMission();
			Assert.True(game.RunUntil(() => Nordatro.SingletonMonoBehaviour<MiniMission.MiniMissionManager>.HasInstance && MiniMission.MiniMissionManager.State.IsShow
				&& MiniMission.MiniMissionManager.Scene.IsEnable, 600));
			return MiniMission.MiniMissionManager.Data;
		}

		/// <summary>Job 10: the cleared mini mission's reward received: the reward popup tells it and the ruby is on the player's balance.</summary>
		[Fact]
		public void MiniMissionRewardOnTheBalance()
		{
			var data = MiniMissions();
			Assert.Equal(new[] { 1, 2 }, data.Missions.Keys.OrderBy(k => k));
			long ruby = (long)Player.Me["ruby_amount"];
			// The submit button of the cleared mission's row.
			Kit.Call(Kit.All("MiniMission.ListParts").First(c => Kit.Shown(c) && Kit.Get<int>(c, "receiveId") == 2), "OnSubmit");
			string message = null;
			game.AfterFrame = g => message = message ?? (Kit.Shown(MiniMission.MiniMissionManager.Front.RewardPopup) ? Kit.Get<string>(MiniMission.MiniMissionManager.Front.RewardPopup, "messageText.text") : null);
			Assert.True(game.RunUntil(() => data.Missions.Count == 1 && MiniMission.MiniMissionManager.State.IsShow, 900));
			Assert.Equal("「ルビー」を\n50個手に入れました。", message);
			// The reply's balance (the server's record) is the one the player sees.
			Assert.Equal(ruby + 50, (long)Player.Me["ruby_amount"]);
			Assert.Equal(ruby + 50, Menu.UserManager.ruby);
		}

		/// <summary>A received mini mission is gone on the next visit: the screen stands by once the player leaves and loads again.</summary>
		[Fact]
		public void AReceivedMiniMissionIsGoneOnTheNextVisit()
		{
			var data = MiniMissions();
			Kit.Call(Kit.All("MiniMission.ListParts").First(c => Kit.Shown(c) && Kit.Get<int>(c, "receiveId") == 2), "OnSubmit");
			Assert.True(game.RunUntil(() => data.Missions.Count == 1 && MiniMission.MiniMissionManager.State.IsShow, 900));
			MiniMission.MiniMissionManager.UI.OnBack();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsHomeTop && MiniMission.MiniMissionManager.State.IsStandby, 600));
			Assert.Equal(new[] { 1 }, MiniMissions().Missions.Keys);
		}
	}
}
