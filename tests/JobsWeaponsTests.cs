// The weapon jobs (items, decks, reinforce, repair, supply, materia), each through its screen's real
// tasks against the game server's stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using Model;
using UnityEngine;
using Xunit;
using static Host.Kit;

namespace Maken.Tests
{
	public class JobsWeaponsTests : IDisposable
	{
		readonly GameServer.Server server;
		readonly Game game;
		readonly string key = "weapons-" + Guid.NewGuid().ToString("N");

		/// <summary>A new player, signed in as the title's tasks do.</summary>
		public JobsWeaponsTests()
		{
			EngineHost.Reset();
			server = new GameServer.Server { Log = null };
			string url = server.Start(0);
			game = new Game(url, Path.Combine(Path.GetTempPath(), "maken-jobsc-" + Guid.NewGuid().ToString("N")), null);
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

		Dictionary<string, object> Me { get { return server.World.ByKey(key).Me; } }
		static string StateOf(object fsm) { return Get<string>(Get(fsm, "owner"), "currentStateName"); }

		Dictionary<string, object> ServerWeapon(int id) { return ((List<object>)server.World.ByKey(key).State["user_weapons"]).Cast<Dictionary<string, object>>().First(w => Convert.ToInt32(w["id"]) == id); }

		/// <summary>
		/// The home scene's first data load (the player's and the master data), then a screen opened from the home
		/// menu (its task loads the scene by name); waits until the screen's flow is ready.
		/// </summary>
		void OpenScreen(string scene, Action<Game, bool> builder, string menuTask, Func<bool> ready)
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene("Root");
			Assert.True(game.RunUntil(() => game.HomeLoaded, 600));
			game.Builders[scene] = builder;
			Nordatro.SceneManager.Instance.SendEvent(menuTask);
			Assert.True(game.RunUntil(ready, 600), scene + " did not open");
		}

		// 18. Supply: the weapons picked on the supply screen go to SupplyUserWeapon; the server's answer (the player's
		// MP and the weapons' MP) comes back into the screen's data and the player's MP.
		[Fact]
		public void SupplyRefillsThePickedWeaponsAndTakesTheServersMp()
		{
			ServerWeapon(1)["mp"] = 2L;
			OpenScreen("Supply", ScenesWeapons.Supply, "Supply", () => Supply.SupplyManager.HasInstance && StateOf(Supply.SupplyManager.State) == "Show");
			var data = Supply.SupplyManager.Data;
			Assert.Equal(2, data.UserWeapons[1].mp);
			Call(Supply.SupplyManager.UI.Menu, "OnCheckButton");
			Assert.Contains(1, data.GetSupplyIds());
			// The server refills: its record of the weapon and the player's MP after the supply.
			int full = data.UserWeapons[1].max_mp;
			ServerWeapon(1)["mp"] = (long)full;
			Me["mp"] = 7L;
			Supply.SupplyManager.UI.Menu.OnSupplyButton();
			Assert.True(game.RunUntil(() => Menu.UserManager.mp == 7, 300));
			Assert.Equal(full, data.UserWeapons[1].mp);
			Assert.Empty(data.GetSupplyIds());
		}

		// 17. Repair: a bed's tap, then a weapon's tap puts the weapon in that dock (RepairUserWeapon); the server's
		// answer (the dock, the weapon, the player's emeralds) comes back into the screen's data.
		[Fact]
		public void RepairPutsTheTappedWeaponInTheTappedDock()
		{
			Nordatro.GameData.CarteConfirm = false;
			ServerWeapon(2)["hp"] = 400L;
			OpenScreen("Hospital", ScenesWeapons.Hospital, "Repair", () => Hospital.HospitalManager.HasInstance && StateOf(Hospital.HospitalManager.State) == "Beds");
			var bed = All("Hospital.UI.BedItem").First(b => Get<int>(b, "dock.sequence") == 1 && Shown(b));
			Call(bed, "SelectWeapon");
			Assert.True(game.RunUntil(() => StateOf(Hospital.HospitalManager.State) == "Weapons", 100));
			// The server's record after the repair: the weapon mended, the emeralds it cost.
			ServerWeapon(2)["hp"] = 1000L;
			Me["emerald_amount"] = 41L;
			((Dictionary<string, object>)((List<object>)server.World.ByKey(key).State["docks"])[0])["user_weapon_id"] = 2L;
			var item = All("Hospital.UI.WeaponItem").First(w => Get<int>(w, "uWeapon.id") == 2 && Shown(w));
			Call(item, "OnClickAction");
			Assert.True(game.RunUntil(() => Menu.UserManager.emerald == 41, 300));
			Assert.True(game.RunUntil(() => StateOf(Hospital.HospitalManager.State) == "Beds", 300));
			var weapon = Hospital.HospitalManager.Data.GetUserWeapon(2);
			Assert.Equal(1000, weapon.hp);
			Assert.True(weapon.in_dock);
			Assert.Equal(2, Hospital.HospitalManager.Data.FindDock(1).user_weapon_id);
			Assert.Equal(1, Hospital.HospitalManager.State.DryDock);
		}

		// 16. Reinforce: a weapon's tap on the blacksmith's list, the maximum level the player's rubies allow, submit:
		// ReinforceUserWeapon with the levels gained; the server's weapon (its new level) and rubies come back.
		[Fact]
		public void ReinforceRaisesTheTappedWeaponToTheChosenLevel()
		{
			OpenScreen("Blacksmith", ScenesWeapons.Blacksmith, "Blacksmith", () => Blacksmith.BlacksmithManager.HasInstance && StateOf(Blacksmith.BlacksmithManager.State) == "Weapons");
			Func<Component> row = () => All("Blacksmith.WeaponItem").FirstOrDefault(w => Get<int>(w, "weaponId") == 102 && Shown(w));
			// The list's rows are made on its first frame, after the screen filled it: the rows take their weapons on the next fill.
			Assert.True(game.RunUntil(() => All("Blacksmith.WeaponItem").Count(Shown) > 1, 30));
			Blacksmith.BlacksmithManager.UI.Weapon.Setup(Blacksmith.WorkType.Reinforce);
			Assert.NotNull(row());
			Call(row(), "OnClickAction");
			Assert.True(game.RunUntil(() => StateOf(Blacksmith.BlacksmithManager.State) == "Reinforce", 600));
			var screen = Blacksmith.BlacksmithManager.UI.Reinforce;
			screen.OnMaximum();
			int target = Get<int>(screen, "nextLevel");
			Assert.True(target > 1);
			Me["ruby_amount"] = 1234L;
			screen.OnSubmit();
			Assert.Equal(target - 1, Blacksmith.BlacksmithManager.State.UpLevel);
			Assert.True(game.RunUntil(() => Menu.UserManager.ruby == 1234, 600));
			Assert.Equal(target, Blacksmith.BlacksmithManager.Data.GetUserWeapon(102).level);
			Assert.Equal(target, Convert.ToInt32(ServerWeapon(2)["level"]));
		}

		// 14. Items: an item's use button, a weapon's tap, the count confirmed: UseItem; the item's count goes down by
		// the count used and the server's weapon comes back into the screen's data.
		[Fact]
		public void UsingAnItemOnAWeaponTakesTheCountAndTakesTheServersWeapon()
		{
			Nordatro.GameData.ItemGridView = false;
			// The item raises a weapon's level, one level a piece.
			var item = ((List<object>)server.World.Tables["items"]).Cast<Dictionary<string, object>>().First(i => Convert.ToInt32(i["id"]) == 303);
			item["type"] = "Item::LevelUp";
			Me["master_data_version"] = Nordatro.MasterData.Version + 1L;
			OpenScreen("Item", ScenesWeapons.Item, "Item", () => Item.ItemManager.HasInstance && StateOf(Item.ItemManager.State) == "Items");
			var use = All("Item.UI.ItemListParts").First(r => Get<int>(r, "itemId") == 303 && Shown(r));
			Call(use, "OnButton");
			Assert.True(game.RunUntil(() => StateOf(Item.ItemManager.State) == "Weapons", 300));
			var weapon = All("Item.UI.WeaponItem").First(r => Get<int>(r, "uWeapon.id") == 3 && Shown(r));
			Call(weapon, "OnClickAction");
			var consume = Item.ItemManager.Front.ItemConsume;
			Assert.True(game.RunUntil(() => Shown(consume) && Get(consume, "onSubmit") != null, 300));
			consume.OnPlus();
			consume.OnPlus();
			// The server's weapon after the use.
			ServerWeapon(3)["level"] = 3L;
			consume.OnClose(true);
			Assert.True(game.RunUntil(() => Item.ItemManager.Data.GetUserWeapon(3).level == 3, 300));
			Assert.Equal(3, Item.ItemManager.Data.FindUserItem(303).quantity);
		}

		// 15. Decks: the second deck's first slot, then a weapon's tap: UpdateUserDecks; the server's second deck holds
		// that weapon, the first keeps its own.
		[Fact]
		public void AWeaponTappedForAnEmptySlotGoesToThatDeck()
		{
			// The player's first decks hold two weapons; the third is in no deck.
			var decks = ((List<object>)server.World.ByKey(key).State["user_decks"]).Cast<Dictionary<string, object>>();
			Func<int, List<object>> deckWeapons = seq => (List<object>)decks.First(d => Convert.ToInt32(d["sequence"]) == seq && Convert.ToInt32(d["deck_type"]) == 1)["user_weapons"];
			foreach (var d in decks) ((List<object>)d["user_weapons"]).Remove("$user_weapons#3");
			OpenScreen("Formation", ScenesWeapons.Formation, "Formation", () => Formation.FormationManager.HasInstance && StateOf(Formation.FormationManager.State) == "Decks");
			var party = Formation.FormationManager.UI.Party;
			// The list's rows are made on its first frame, after the screen filled it: the rows take their decks on the next fill.
			Assert.True(game.RunUntil(() => All("Formation.UI.DeckParts").Count(Shown) > 1, 30));
			party.Setup();
			party.OnFixedScroll(1);
			var slot = ((Array)Get(All("Formation.UI.DeckParts").First(d => d.gameObject.name == "1" && Shown(d)), "partners")).GetValue(0);
			Call(slot, "OnEmptyChange");
			Assert.True(game.RunUntil(() => StateOf(Formation.FormationManager.State) == "Weapons", 300));
			Assert.True(game.RunUntil(() => All("Formation.UI.WeaponItem").Count(Shown) > 1, 30));
			Formation.FormationManager.Front.WeaponList.Setup(false);
			Call(All("Formation.UI.WeaponItem").First(w => Get<int>(w, "weaponId") == 103 && Shown(w)), "OnClickAction");
			Assert.True(game.RunUntil(() => StateOf(Formation.FormationManager.State) == "Decks", 300));
			Assert.Equal(new object[] { "$user_weapons#3" }, deckWeapons(2));
			Assert.Equal(new object[] { "$user_weapons#1", "$user_weapons#2" }, deckWeapons(1));
		}

		// 19. Materia: the top's grind button, a materia picked on the list, grind, yes: CrushMaterials; the server drops
		// that materia and its answer (the player's rubies) comes back; the screen's data no longer holds it.
		[Fact]
		public void GrindingAPickedMateriaCrushesIt()
		{
			OpenScreen("Materia", ScenesWeapons.Materia, "Materia", () => Materia.MateriaManager.HasInstance && StateOf(Materia.MateriaManager.State) == "Top");
			// The player's materia first (the grind list's rows are filled from that list's order before they take their own type).
			Materia.MateriaManager.UI.MateriaTop.OnMaterias();
			Assert.True(game.RunUntil(() => StateOf(Materia.MateriaManager.State) == "Materias", 600));
			Materia.MateriaManager.UI.Menu.OnBack();
			Assert.True(game.RunUntil(() => StateOf(Materia.MateriaManager.State) == "Top", 600));
			Materia.MateriaManager.UI.MateriaTop.OnGrind();
			Assert.True(game.RunUntil(() => StateOf(Materia.MateriaManager.State) == "Grind", 600));
			var row = All("Materia.UI.MateriaListItem").Concat(All("Materia.UI.MateriaGridItem")).First(r => Shown(r) && Get(r, "listType").ToString() == "Grind");
			Call(row, "ClickAction", 2);
			Assert.Equal(new[] { 2 }, Materia.MateriaManager.Data.SelectUserMateriaIds);
			Materia.MateriaManager.UI.MateriaList.OnGrind();
			var confirm = Materia.MateriaManager.Front.GrindConfirm;
			Assert.True(game.RunUntil(() => Shown(confirm) && StateOf(Materia.MateriaManager.State) == "GrindConfirm", 300));
			Me["ruby_amount"] = 4321L;
			confirm.Close(true);
			Assert.True(game.RunUntil(() => Menu.UserManager.ruby == 4321, 300));
			Assert.Null(Materia.MateriaManager.Data.GetUserMaterial(2));
			Assert.NotNull(Materia.MateriaManager.Data.GetUserMaterial(1));
			var left = ((List<object>)server.World.ByKey(key).State["user_materials"]).Cast<Dictionary<string, object>>();
			Assert.Equal(new[] { 1 }, left.Select(m => Convert.ToInt32(m["id"])));
		}
	}
}
