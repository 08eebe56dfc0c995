// Tests of jobs 1 and 2: the program's start, run by the host from Initialize against the game
// server's stand-in.
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Maken.Tests
{
	public class JobsStartTests : IDisposable
	{
		readonly GameServer.Server server = new GameServer.Server { Log = null };
		readonly Game game;

		public JobsStartTests(Xunit.Abstractions.ITestOutputHelper output)
		{
			EngineHost.Reset();
			ApiCall.Logout();
			string url = server.Start(0);
			game = new Game(url, Path.Combine(Path.GetTempPath(), "maken-start-" + Guid.NewGuid().ToString("N")), output.WriteLine);
		}

		public void Dispose() { server.Stop(); }

		[Fact]
		public void NewPlayerGoesFromInitializeThroughTheTutorialToRoot()
		{
			Assert.True(game.Run());
			Assert.Equal(new[] { "Initialize", "Title", "Tutorial", "Downloader" }, game.SceneLoads.Take(4));
			Assert.Equal("Root", game.SceneLoads.Last());
			Assert.Contains("Utage", game.SceneLoads);
			// A new player at the tutorial's quest select: Root opens the quest screen's area page.
			Assert.Equal("Tutorial", game.RootState);
			Assert.True(Nordatro.GameData.IsTutee);
			Assert.False(string.IsNullOrEmpty(Nordatro.PersonalData.UUID));
			Assert.Equal("U00001000", Nordatro.PersonalData.UserCode);
			Assert.Equal(new[] { 101, 102, 103 }, Nordatro.MasterData.Weapons.Keys.OrderBy(id => id));
		}

		[Fact]
		public void MaintenanceShowsTheServersMessage()
		{
			server.Maintenance = true;
			server.MaintenanceMessage = "maintenance until noon";
			game.MaxRetries = 0;
			Assert.False(game.Run());
			Assert.Equal("Maintenance", game.SceneLoads.Last());
			Assert.Equal("maintenance until noon", MaintenanceEngine.MaintenanceScene.ErrorMessage);
			Assert.Null(Nordatro.PersonalData.UserCode);
		}
	}
}
