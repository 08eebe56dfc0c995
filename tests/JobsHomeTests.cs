// Tests of the "Home" group of jobs: each brings a player in through ApiCall (register, login, master and
// player data) against the game server's stand-in, then runs the job's scene through its real tasks.
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Maken.Tests
{
	public class JobsHomeTests : IDisposable
	{
		readonly GameServer.Server server;
		readonly Game game;

		/// <summary>A fresh engine and server, the host booted (no title scene), the player registered, logged in and loaded.</summary>
		public JobsHomeTests(Xunit.Abstractions.ITestOutputHelper output)
		{
			EngineHost.Reset();
			server = new GameServer.Server { Log = null };
			string url = server.Start(0);
			game = new Game(url, Path.Combine(Path.GetTempPath(), "maken-jobsa-" + Guid.NewGuid().ToString("N")), output.WriteLine);
			game.Builders.Remove("Initialize");
			game.Boot();
			Scenes.Lasting(game);
			string key = Guid.NewGuid().ToString("N");
			Model.User user = null;
			ApiCall.Register(key, u => user = u);
			Assert.True(game.RunUntil(() => user != null, 300));
			Nordatro.PersonalData.UUID = key;
			Model.LoginResult login = null;
			ApiCall.Login(key, "test", "test", AppVersion.VersionName, r => login = r);
			Assert.True(game.RunUntil(() => login != null, 300));
			Nordatro.PersonalData.UserCode = login.user_code;
			Model.MasterDataSet master = null;
			ApiCall.GetMasterData(m => master = m);
			Assert.True(game.RunUntil(() => master != null, 300));
			Nordatro.MasterData.Set(master);
			Model.MyData my = null;
			ApiCall.GetMyData(m => my = m);
			Assert.True(game.RunUntil(() => my != null, 300));
			Menu.UserManager.SetMyData(my);
		}

		public void Dispose() { server.Stop(); }

		[Fact]
		public void LoginBonusReceivesTodaysBonus()
		{
			game.Builders["LoginBonus"] = ScenesHome.LoginBonus;
			ScenesHome.Switcher(game, ("LoginBonus", "LoginBonus.LoginBonusAction"));
			Assert.True(game.RunUntil(() => Nordatro.SingletonMonoBehaviour<LoginBonus.LoginBonusManager>.HasInstance && LoginBonus.LoginBonusManager.State.IsShow, 600));
			Assert.True(LoginBonus.LoginBonusManager.Scene.IsEnable);
			Assert.True(LoginBonus.LoginBonusManager.Data.IsReceived);
			Model.ReceiveLoginBonusResult result = LoginBonus.LoginBonusManager.Data.Result;
			Assert.Equal(1, result.received_login_bonus.count);
			Assert.Equal(1000, result.received_login_bonus.ruby);
			Assert.Equal(2, result.next_login_bonus.count);
		}

		[Fact]
		public void MiniMissionClaimsTheClearedMissionsReward()
		{
			game.Builders["MiniMission"] = ScenesHome.MiniMission;
			ScenesHome.Switcher(game, ("MiniMission", "MiniMission.MiniMissionAction"));
			Assert.True(game.RunUntil(() => Nordatro.SingletonMonoBehaviour<MiniMission.MiniMissionManager>.HasInstance && MiniMission.MiniMissionManager.State.IsShow, 600));
			Assert.Equal(new[] { 1, 2 }, MiniMission.MiniMissionManager.Data.Missions.Keys.OrderBy(k => k));
			// The submit button of the cleared mission's row.
			var row = Kit.All("MiniMission.ListParts").First(c => Kit.Shown(c) && Kit.Get<int>(c, "receiveId") == 2);
			Kit.Call(row, "OnSubmit");
			string message = null;
			game.AfterFrame = g => message = message ?? (Kit.Shown(MiniMission.MiniMissionManager.Front.RewardPopup) ? Kit.Get<string>(MiniMission.MiniMissionManager.Front.RewardPopup, "messageText.text") : null);
			Assert.True(game.RunUntil(() => MiniMission.MiniMissionManager.Data.Missions.Count == 1 && MiniMission.MiniMissionManager.State.IsShow, 900));
			Assert.Equal(1, MiniMission.MiniMissionManager.Data.Missions.Keys.Single());
			Assert.Equal("「ルビー」を\n50個手に入れました。", message);
		}

		[Fact]
		public void GiftBoxReceivesOneGiftOntoTheBalance()
		{
			game.Builders["Gift"] = ScenesHome.Gift;
			ScenesHome.Switcher(game, ("Present", "GiftEngine.GiftAction"));
			Assert.True(game.RunUntil(() => Nordatro.SingletonMonoBehaviour<GiftEngine.GiftManager>.HasInstance && GiftEngine.GiftManager.Scene.IsEnable && GiftEngine.GiftManager.Data.Gifts != null, 600));
			Assert.Equal(new[] { "1", "2" }, GiftEngine.GiftManager.Data.Gifts.Select(x => x.gid));
			int ruby = Menu.UserManager.ruby;
			// The row of the ruby gift, pressed as its button does.
			var row = Kit.All("GiftEngine.UI.GiftItem").First(c => Kit.Shown(c) && Kit.Get<string>(c, "gid") == "1");
			Kit.Call(row, "OnReceive");
			Assert.True(game.RunUntil(() => GiftEngine.GiftManager.Data.Gifts != null && GiftEngine.GiftManager.Data.Gifts.Length == 1, 900));
			Assert.Equal("2", GiftEngine.GiftManager.Data.Gifts[0].gid);
			Assert.Equal(ruby + 1000, Menu.UserManager.ruby);
		}

		[Fact]
		public void InviteSerialListsThePlayersOwnCode()
		{
			game.Builders["InviteSerial"] = ScenesHome.InviteSerial;
			ScenesHome.Switcher(game, ("InviteSerial", "InviteSerial.InviteSerialAction"));
			Assert.True(game.RunUntil(() => Nordatro.SingletonMonoBehaviour<InviteSerial.InviteSerialManager>.HasInstance && InviteSerial.InviteSerialManager.Scene.IsEnable, 600));
			Assert.Contains("InviteSerial", game.SceneLoads);
			Model.UserInviteSerial serial = InviteSerial.InviteSerialManager.Data.UserSerials.Single();
			Assert.Equal(Nordatro.PersonalData.UserCode, serial.code);
			Assert.False(string.IsNullOrEmpty(serial.code));
		}
	}
}
