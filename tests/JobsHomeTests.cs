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
		public void ProfileRenamesThePlayer()
		{
			game.Builders["Status"] = ScenesHome.Status;
			PlayerStatus.Manager.Show();
			Assert.True(game.RunUntil(() => Nordatro.SingletonMonoBehaviour<PlayerStatus.Manager>.HasInstance && PlayerStatus.Manager.State.IsStatus, 900));
			Assert.Equal(Menu.UserManager.playerName, PlayerStatus.Manager.Data.UserDetail.user.name);
			// The name's edit button, then the name typed into the form and its OK button.
			Kit.Call(PlayerStatus.Manager.Status.Detail, "OnNameEdit");
			Assert.True(game.RunUntil(() => PlayerStatus.Manager.State.IsUserName, 60));
			object input = PlayerStatus.Manager.Front.Input;
			Kit.Set(Kit.Get(input, "formInput"), "value", "Renamed1");
			Kit.Call(input, "OnChange");
			Kit.Call(input, "Close");
			Assert.True(game.RunUntil(() => PlayerStatus.Manager.Data.UserDetail.user.name == "Renamed1" && PlayerStatus.Manager.State.IsStatus, 600));
			Assert.Equal("Renamed1", Kit.Get<string>(PlayerStatus.Manager.Status.Detail, "userName.text"));
		}

	}
}
