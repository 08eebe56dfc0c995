// Rule tests of the battle (scene Battle, Host.ScenesBattle.Battle) fought by the player's part (ScenesBattle.Fight)
// against the server's stand-in: the loss, the time-up, the retire, the blaze drive, a room member's attack.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BattleEngine;
using Host;
using UnityEngine;
using Xunit;

namespace Maken.Tests
{
	public class RulesBattleFightTests : IDisposable
	{
		readonly GameServer.Server server = new GameServer.Server { Log = null };
		readonly Game game;
		readonly GameServer.Player player;

		/// <summary>A fresh engine and server; a new player registered and logged in.</summary>
		public RulesBattleFightTests()
		{
			EngineHost.Reset();
			string url = server.Start(0);
			game = new Game(url, Path.Combine(Path.GetTempPath(), "maken-fight-" + Guid.NewGuid().ToString("N")), null);
			game.Builders["Initialize"] = (g, additive) => { };
			game.Builders["Battle"] = ScenesBattle.Battle;
			game.Boot();
			string key = Guid.NewGuid().ToString("N");
			bool registered = false;
			ApiCall.Register(key, user => registered = user != null);
			Assert.True(game.RunUntil(() => registered, 300));
			Nordatro.PersonalData.UUID = key;
			IEnumerator login = Menu.DebugLogin.Session();
			Assert.True(game.RunUntil(() => !login.MoveNext(), 600));
			player = server.World.ByKey(key);
		}

		public void Dispose() { server.Stop(); }

		/// <summary>The seed's enemy (wave one of quest 22), changed for this test's server.</summary>
		Dictionary<string, object> Enemy { get { return (Dictionary<string, object>)((List<object>)server.World.Tables["enemies"])[0]; } }

		/// <summary>Scene Battle for the picked quest (or room) and deck, as the entry loads it, up to the fight.</summary>
		BattleData Enter(int quest = 22, int room = 0)
		{
			Nordatro.GameData.SelectQuest = quest;
			Nordatro.GameData.SelectDeck = 1;
			Nordatro.GameData.QuestRoom = room;
			UnityEngine.SceneManagement.SceneManager.LoadScene("Battle");
			Assert.True(game.RunUntil(() => game.Scene == "Battle" && BattleManager.Instance != null && BattleManager.SceneState.IsFight, 1500));
			return BattleManager.Data;
		}

		/// <summary>An enemy too strong for the deck: its attacks bring the player's side down, the loss is sent and pays nothing.</summary>
		[Fact]
		public void TheEnemiesWin()
		{
			Enemy["hp"] = Enemy["max_hp"] = 100000L;
			Enemy["attack"] = 100000L;
			long ruby = (long)player.Me["ruby_amount"], exp = (long)player.Me["exp"];
			var data = Enter();
			Assert.True(ScenesBattle.Fight(game, guard: false));
			Assert.True(data.Players.IsAllDown);
			Assert.False(data.Result.IsWin);
			Assert.Equal("lose", ((Dictionary<string, object>)player.State["battle"])["result"]);
			Assert.Equal(ruby, (long)player.Me["ruby_amount"]);
			Assert.Equal(exp, (long)player.Me["exp"]);
			Assert.Equal("Root", game.Scene);
		}

		/// <summary>A quest whose time runs out before the enemy falls: the time-up plays, the loss is sent and Root comes back.</summary>
		[Fact]
		public void TheTimeRunsOut()
		{
			Enemy["hp"] = Enemy["max_hp"] = 100000L;
			Enemy["attack"] = 0L;
			foreach (Dictionary<string, object> q in ((List<object>)server.World.Tables["quests"]).Append(server.World.Tables["quest_base"])) { q["time_limit"] = 3L; if (q.ContainsKey("quest_waves")) foreach (Dictionary<string, object> w in (List<object>)q["quest_waves"]) w["time_limit"] = 3L; }
			Enter();
			Assert.True(ScenesBattle.Fight(game, guard: false, maxFrames: 3000));
			Assert.Equal("lose", ((Dictionary<string, object>)player.State["battle"])["result"]);
			Assert.Equal("Root", game.Scene);
		}

		/// <summary>Retire on the pause menu, then yes: the retire is sent and pays nothing.</summary>
		[Fact]
		public void TheRetire()
		{
			long ruby = (long)player.Me["ruby_amount"];
			var data = Enter();
			var menu = BattleManager.UI.Root.Menu;
			menu.Pause.SetActive(true);
			menu.Pause.OnClickRetire();
			Assert.True(game.RunUntil(() => menu.Retire.IsActive, 60));
			menu.Retire.OnClickYes();
			Assert.True(game.RunUntil(() => game.Scene == "Root", 900));
			Assert.False(data.Result.IsWin);
			Assert.Equal("retire", ((Dictionary<string, object>)player.State["battle"])["result"]);
			Assert.Equal(ruby, (long)player.Me["ruby_amount"]);
		}

		/// <summary>A charged blaze gauge: the blaze button's flick fires the blaze drive, which spends the gauge and hits the enemy.</summary>
		[Fact]
		public void TheBlazeDrive()
		{
			((Dictionary<string, object>)server.World.Tables["battle_session"])["initial_blaze_gauge"] = 300L;
			Enemy["hp"] = Enemy["max_hp"] = 100000L;
			var data = Enter();
			Assert.True(ScenesBattle.Fight(game, done: () => 0 < (int)data.Logger.LastWave.BlazeDriveCount && BattleManager.SceneState.IsFight));
			Assert.True((int)data.Blaze.Total < 300);
			Assert.True(0 < (long)data.Logger.TotalWeaponDamage((int)data.Players.MainPlayer.Data.Weapon.Data.Id));
		}

		/// <summary>The time-up cut-in's alert set and its time-up started in the same frame, as the counter and the time limit's effect do when the time runs out in one long frame: the time-up ends.</summary>
		[Fact]
		public void TheTimeupStartedInTheFrameOfTheAlertEnds()
		{
			Enter();
			var timeup = BattleManager.UI.Root.CutScene.Timeup;
			timeup.SetActive(true);
			timeup.Reset();
			timeup.SetAlert();
			IEnumerator show = timeup.ShowTimeup();
			Assert.True(game.RunUntil(() => !show.MoveNext(), 300), "the time-up did not end");
		}

		/// <summary>A room whose other member (the rival) has hit the first enemy: the room's damages bring that hit to the enemy (the friend's attack).</summary>
		[Fact]
		public void ARoomMembersAttack()
		{
			Enemy["hp"] = Enemy["max_hp"] = 100000L;
			((List<object>)player.State["rooms"]).Add(new Dictionary<string, object> { ["id"] = 90L, ["quest_id"] = 22L, ["quest"] = "$quests#22", ["members"] = new List<object> { "$player", "$rival" },
				["damages"] = new List<object> { new Dictionary<string, object> { ["user_id"] = 2L, ["quest_wave_enemy_id"] = 501L, ["value"] = 120L } } });
			var data = Enter(room: 90);
			var enemy = data.Wave.StrikeTroop.Enemies.Single();
			Assert.True(ScenesBattle.Fight(game, done: () => 0 < (long)enemy.Data.FriendDamageSum));
			Assert.Equal(120L, (long)enemy.Data.FriendDamageSum);
			Assert.Equal(2, (int)data.Friend.OrderUserIds.Last());
		}
	}
}
