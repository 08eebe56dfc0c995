// The collection jobs (the weapon book and its depot), through the screen's real tasks against the game server's stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using Model;
using UnityEngine;
using Xunit;
using static Host.Kit;
using Collection = CollectionEngine.CollectionScene;

namespace Maken.Tests
{
	public class JobsCollectionTests : IDisposable
	{
		readonly GameServer.Server server;
		readonly Game game;
		readonly string key = "collection-" + Guid.NewGuid().ToString("N");

		/// <summary>A new player, signed in as the title's tasks do.</summary>
		public JobsCollectionTests()
		{
			EngineHost.Reset();
			server = new GameServer.Server { Log = null };
			string url = server.Start(0);
			game = new Game(url, Path.Combine(Path.GetTempPath(), "maken-jobscol-" + Guid.NewGuid().ToString("N")), null);
			game.Builders["Initialize"] = (g, a) => { };
			game.Boot();
			User user = null;
			ApiCall.Register(key, u => user = u);
			Assert.True(game.RunUntil(() => user != null, 300));
			LoginResult login = null;
			ApiCall.Login(key, "device", "os", AppVersion.VersionName, r => login = r);
			Assert.True(game.RunUntil(() => login != null, 300));
			Nordatro.GameData.IsTutee = false;
			Nordatro.GameData.TuteeStep = Tutorial.Tutee.End;
			// The title loads the master data after the login (ActionDataLoad); the home loads it only when the
			// server's version is newer than the one held, which a test before may have set.
			MasterDataSet master = null;
			ApiCall.GetMasterData(m => master = m);
			Assert.True(game.RunUntil(() => master != null, 300));
			Nordatro.MasterData.Set(master);
		}

		public void Dispose()
		{
			server.Stop();
			ApiCall.Logout();
		}

		Dictionary<string, object> ServerWeapon(int id) { return ((List<object>)server.World.ByKey(key).State["user_weapons"]).Cast<Dictionary<string, object>>().First(w => Convert.ToInt32(w["id"]) == id); }

		// 22. Depot: the collection screen opened from the home menu, its depot button, a weapon's tap, the depot
		// button again: TakeInAndOutFromDepot with that weapon; the server's record and the screen's reloaded data
		// hold it in the depot, the others not.
		[Fact]
		public void AWeaponTappedInTheDepotListGoesIntoTheDepot()
		{
			// The third weapon is in no deck (a weapon in a deck cannot go to the depot).
			foreach (var d in ((List<object>)server.World.ByKey(key).State["user_decks"]).Cast<Dictionary<string, object>>()) ((List<object>)d["user_weapons"]).Remove("$user_weapons#3");
			ServerWeapon(3)["user_deck_sequence"] = 0L;
			UnityEngine.SceneManagement.SceneManager.LoadScene("Root");
			Assert.True(game.RunUntil(() => game.HomeLoaded, 600));
			Nordatro.SceneManager.Instance.SendEvent("Collection");
			Assert.True(game.RunUntil(() => Collection.Instance.IsEnable && Collection.State.IsWeapon, 600), "the weapon book did not open");
			Collection.UI.Menu.StorageButton();
			Func<Component> part = () => All("CollectionEngine.UI.WeaponParts").FirstOrDefault(p => Shown(p) && Get<int>(p, "baseSet.BaseId") == 103);
			Assert.True(game.RunUntil(() => Collection.State.IsStorage && part() != null, 300), "the depot list did not show the weapon");
			Call(part(), "OnClick");
			Assert.True(Collection.Data.InStorage(103));
			Collection.UI.Menu.StorageButton();
			Assert.True(game.RunUntil(() => Equals(ServerWeapon(3).GetValueOrDefault("in_depot"), true), 300), "the server did not record the move");
			Assert.True(game.RunUntil(() => Collection.State.IsStorage && Collection.Data.UserWeapons != null, 300));
			var weapons = Collection.Data.UserWeapons;
			Assert.True(weapons[103].in_depot);
			Assert.False(weapons[101].in_depot || weapons[102].in_depot);
			Assert.Null(ServerWeapon(1).GetValueOrDefault("in_depot"));
			// The depot list shown again marks the weapon as in the depot.
			Assert.True(game.RunUntil(() => Shown(Get(part(), "storageIcon")), 30));
		}
	}
}
