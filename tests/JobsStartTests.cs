// Tests of jobs 1 and 2: the program's start, run by the host from Initialize against the game
// server's stand-in.
using System;
using System.Collections.Generic;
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
		public void NewPlayerPlaysTheTutorialToRootsHomeAndIsNoTuteeOnTheNextLaunch()
		{
			Assert.True(game.Run());
			Assert.Equal(new[] { "Initialize", "Title", "Tutorial", "Downloader" }, game.SceneLoads.Take(4));
			// From Root's quest screen (the host's picks and entry): the battle, the battle slide's story, the battle
			// tutorial, the home slide's story, the last download, then Root: the login's random bonus and the home.
			Assert.Equal(new[] { "Root", "Battle", "Tutorial", "Utage", "Tutorial", "Battle", "Utage", "Tutorial", "Downloader", "Tutorial", "Root", "Present" },
				game.SceneLoads.Skip(game.SceneLoads.IndexOf("Root")));
			Assert.Equal("Home", game.RootState);
			Assert.False(Nordatro.GameData.IsTutee);
			Assert.Equal("U00001000", Nordatro.PersonalData.UserCode);
			Assert.Equal(new[] { 101, 102, 103, 104 }, Nordatro.MasterData.Weapons.Keys.OrderBy(id => id));
			var player = server.World.ByKey(Nordatro.PersonalData.UUID);
			Assert.Equal(new object[] { "tutorial_001_a", "tutorial_001_b", "tutorial_002_nolog", "tutorial_003_nolog" }, (List<object>)player.State["read_scenarios"]);
			// The next launch with the same data folder logs in with the stored key and shows the home.
			var next = new Game(game.Api, game.DataFolder, game.Log);
			Assert.True(next.Run());
			// (the title shows its page story and comic to a player past the tutorial who has not read them)
			Assert.Equal(new[] { "Initialize", "Title", "Story", "ComicReader", "Root", "Present" }, next.SceneLoads);
			Assert.False(Nordatro.GameData.IsTutee);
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
