// The weapon jobs (items, decks, reinforce, repair, supply, materia, weapon status) from the start's own Root: each
// screen opened by the button that a player presses, its steps taken on its own UI, the server's records checked.
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using static Host.Kit;

namespace Maken.Tests
{
	public class JobsWeaponsTests : RootFixture
	{
		public JobsWeaponsTests(Xunit.Abstractions.ITestOutputHelper output) : base(output) { }

		// 15. Decks: the party menu's decks, the first deck's first weapon swapped for its third (UpdateUserDecks); the
		// decks' patterns: the deck written into the first pattern, the pattern renamed, one more pattern unlocked.
		[Fact]
		public void ThePartyMenuEditsADeckAndItsPatterns()
		{
			PartyMenu();
			FormationMenu.FormationMenuManager.UI.OnFormation();
			Func<object> decks = () => Formation.FormationManager.HasInstance ? Formation.FormationManager.State : null;
			Assert.True(Reached(decks, "Decks"));
			Call(((Array)Get(Row("Formation.UI.DeckParts", d => d.name == "0"), "partners")).GetValue(0), "OnWeaponChange");
			Assert.True(Reached(decks, "Weapons"));
			Call(Row("Formation.UI.WeaponItem", w => Get<int>(w, "weaponId") == 103), "OnClickAction");
			Assert.True(Reached(decks, "Decks"));
			Assert.Equal(new object[] { "$user_weapons#3", "$user_weapons#2", "$user_weapons#1" }, Record("user_decks", 1)["user_weapons"]);
			// The first deck's third weapon moved to the empty second deck (every weapon in a deck, so its slot stays empty).
			var pages = (FixedScrollRect)Get(Formation.FormationManager.UI.Party, "rect");
			pages.MoveNext();
			Assert.True(game.RunUntil(() => Formation.FormationManager.State.DeckIndex == 1, 300));
			Call(((Array)Get(Row("Formation.UI.DeckParts", d => d.name == "1"), "partners")).GetValue(0), "OnEmptyChange");
			Assert.True(Reached(decks, "Weapons"));
			Call(Row("Formation.UI.WeaponItem", w => Get<int>(w, "weaponId") == 101), "OnClickAction");
			Assert.True(Reached(decks, "Decks"));
			Assert.Equal(new object[] { "$user_weapons#3", "$user_weapons#2" }, Record("user_decks", 1)["user_weapons"]);
			Assert.Equal(new object[] { "$user_weapons#1" }, Record("user_decks", 2)["user_weapons"]);
			Assert.Equal(new[] { 1 }, Formation.FormationManager.Data.GetSortUserDeck(1).user_weapons.Select(w => w.id));
			pages.MovePrev();
			Assert.True(game.RunUntil(() => Formation.FormationManager.State.DeckIndex == 0, 300));

			Formation.FormationManager.UI.Menu.NoteButton();
			Func<object> note = () => Note.NoteManager.HasInstance ? Note.NoteManager.State : null;
			Assert.True(Reached(note, "Page"));
			var memo = Row("Note.UI.MemoParts", m => Get<int>(m, "id") == 1);
			Call(memo, "WriteButton");
			Note.NoteManager.Front.Confirm.YesBtn();
			Assert.True(Reached(note, "Write"));
			Assert.True(Reached(note, "Page"));
			Assert.Equal(new object[] { "$user_weapons#3", "$user_weapons#2" }, Record("user_deck_patterns", 1)["user_weapons"]);
			Call(memo, "DetailButton");
			Assert.True(Reached(note, "Detail"));
			var detail = Note.NoteManager.Front.Detail;
			Set(Get(detail, "titleInput"), "value", "Boss");
			detail.InputText();
			detail.CloseButton();
			Assert.True(Reached(note, "Update"));
			Assert.True(Reached(note, "Page"));
			Assert.Equal("Boss", Record("user_deck_patterns", 1)["name"]);
			Call(Row("Note.UI.MemoParts", m => Get<int>(m, "id") == 0), "AdditionButton");
			Note.NoteManager.Front.Confirm.YesBtn();
			Assert.True(Reached(note, "Addition"));
			Assert.True(Reached(note, "Page"));
			Assert.Equal(new long[] { 1, 2 }, Records("user_deck_patterns").Select(p => Number(p, "sequence")));
			Assert.Equal(0, Menu.UserManager.Diamond);
			Assert.Equal(0L, Number(Me, "diamond_amount"));
		}

		// 16. Reinforce and evolution: the home's reinforce (ReinforceEngine) lists the player's weapons and raises the second a
		// level; the party menu's reinforce, a weapon raised to the highest level the rubies allow (ReinforceUserWeapon), then
		// its remodel: the evolution (EvolveUserWeapon) shows the new weapon's status, an evolved stage of its base; the
		// game menu's book then shows it in its base's tile, with no exception logged.
		[Fact]
		public void AWeaponIsReinforcedThenEvolved()
		{
			Home.OnReinforce();
			Func<object> home = () => ReinforceEngine.ReinforceSceneManager.Instance;
			Assert.True(Reached(home, "Top"));
			var slots = Shown<ReinforceEngine.ReinforceWeaponParent>();
			Assert.Equal(new[] { 1, 2, 3 }, slots.Select(w => w.uniqueId).OrderBy(i => i));
			Call(slots.Single(w => w.uniqueId == 2), "OnClick");
			Assert.True(Reached(home, "Execute"));
			var maker = ReinforceEngine.ReinforceMaker.Instance;
			((UIButton)Get(maker, "plusButton")).GetComponent<ReinforceEngine.ReinforcePlusButton>().OnPressButton();
			Call(((UIButton)Get(maker, "executeButton")).GetComponent<ReinforceEngine.ReinforceLevelupButton>(), "OnClick");
			Assert.True(Reached(home, "Effect"));
			Assert.True(Reached(home, "Execute"));
			Assert.Equal(2L, Number(Record("user_weapons", 2), "level"));

			PartyMenu();
			FormationMenu.FormationMenuManager.UI.OnReinforce();
			Func<object> smith = () => Blacksmith.BlacksmithManager.HasInstance ? Blacksmith.BlacksmithManager.State : null;
			Assert.True(Reached(smith, "ReinforceWeapons"));
			Call(Row("Blacksmith.WeaponItem", w => Get<int>(w, "weaponId") == 101), "OnClickAction");
			Assert.True(Reached(smith, "Reinforce"));
			var reinforce = Blacksmith.BlacksmithManager.UI.Reinforce;
			reinforce.OnMaximum();
			int target = Get<int>(reinforce, "nextLevel");
			long ruby = Number(Me, "ruby_amount");
			reinforce.OnSubmit();
			Assert.True(Reached(smith, "ReinforceSubmit"));
			Assert.True(Reached(smith, "Reinforce"));
			Assert.Equal(40, target);
			Assert.Equal(40L, Number(Record("user_weapons", 1), "level"));
			// The rubies of level 1 (the master's only row, at the weapon's rarity 3).
			Assert.Equal(ruby - 300, Menu.UserManager.ruby);

			long materials = Number(Record("user_items", 301, "item_id"), "quantity");
			reinforce.OnRemodel();
			Assert.True(Reached(smith, "Remodel"));
			Blacksmith.BlacksmithManager.UI.Remodel.OnSubmit();
			Assert.True(Reached(smith, "RemodelSubmit"));
			Assert.True(game.RunUntil(() => WeaponStatus.StatusManager.FSM.currentStateName == "Show", 600));
			Assert.Equal(104, WeaponStatus.StatusManager.Data.UserWeapon.weapon_id);
			WeaponStatus.StatusManager.UI.Header.OnBack();
			Assert.True(Reached(smith, "Remodel"));
			Assert.Equal(104L, Number(Record("user_weapons", 1), "weapon_id"));
			Assert.Equal(101L, Number(Record("user_weapons", 1), "weapon_base_id"));
			Assert.Equal(materials - 5, Number(Record("user_items", 301, "item_id"), "quantity"));

			// (an exception logged is the cause of a book that does not open, so it is told first)
			try { OpenBook(); }
			finally { Assert.Empty(Exceptions); }
			Assert.Equal(new[] { 102, 103, 104 }, BookTiles(true));
			var tile = All("CollectionEngine.UI.ListParts").Cast<CollectionEngine.UI.ListParts>().Single(p => Shown(p) && p.UserWeapon != null && p.UserWeapon.id == 1);
			Assert.Equal(new[] { 101, 104 }, new[] { tile.NormalWeapon.id, tile.EvolveWeapon.id });
		}

		// 14. Items: the game menu's items; a level-up item used twice on a weapon (UseItem), then another item made
		// from its materials (ComposeItem).
		[Fact]
		public void AnItemIsUsedOnAWeaponAndAnotherMade()
		{
			Menus.GameMenu.OnItemClick();
			Func<object> items = () => Item.ItemManager.HasInstance ? Item.ItemManager.State : null;
			Assert.True(Reached(items, "Items"));
			Call(Row("Item.UI.ItemListParts", r => Get<int>(r, "itemId") == 305), "OnButton");
			Assert.True(Reached(items, "Weapons"));
			Call(Row("Item.UI.WeaponItem", r => Get<int>(r, "uWeapon.id") == 3), "OnClickAction");
			var consume = Item.ItemManager.Front.ItemConsume;
			Assert.True(game.RunUntil(() => Get(consume, "onSubmit") != null, 300));
			consume.OnPlus();
			consume.OnPlus();
			consume.OnClose(true);
			Assert.True(Reached(items, "Use"));
			Assert.True(game.RunUntil(() => Get(consume, "onConfirm") != null, 300));
			Assert.Equal(3, Item.ItemManager.Data.GetUserWeapon(3).level);
			Assert.Equal(3L, Number(Record("user_weapons", 3), "level"));
			Assert.Equal(5 - 2L, Number(Record("user_items", 305, "item_id"), "quantity"));
			consume.OnClose(true);
			Assert.True(Reached(items, "Weapons"));

			Item.ItemManager.UI.Menu.OnBack();
			Assert.True(Reached(items, "Items"));
			long materials = Number(Record("user_items", 301, "item_id"), "quantity");
			Call(Row("Item.UI.ItemListParts", r => Get<int>(r, "itemId") == 306), "OnButton");
			Assert.True(Reached(items, "Generate"));
			Item.ItemManager.Front.ItemGenerate.OnClose(true);
			Assert.True(Reached(items, "Make"));
			Assert.True(game.RunUntil(() => Shown(Item.ItemManager.Front.ItemConfirm), 300));
			Assert.Equal(1L, Number(Record("user_items", 306, "item_id"), "quantity"));
			Assert.Equal(materials - 3, Number(Record("user_items", 301, "item_id"), "quantity"));
			Assert.Equal(1, Item.ItemManager.Data.FindUserItem(306).quantity);
			Item.ItemManager.Front.ItemConfirm.OnClose();
			Assert.True(Reached(items, "Items"));
		}

		// 17. Repair: the footer's repair; the locked second dock opened for its diamonds (ConfirmDockOpen,
		// ExecuteDockOpen), then a damaged weapon put in it after its carte (RepairConfirmUserWeapon, RepairUserWeapon).
		[Fact]
		public void ADockIsOpenedAndAWeaponRepairedInIt()
		{
			Nordatro.GameData.CarteConfirm = true;
			Record("user_weapons", 2)["hp"] = 400L;
			Menus.FooterButton.OnRepairClick();
			Func<object> hospital = () => Hospital.HospitalManager.HasInstance ? Hospital.HospitalManager.State : null;
			Assert.True(Reached(hospital, "Beds"));
			Call(Row("Hospital.UI.BedItem", b => Get<int>(b, "dock.sequence") == 2), "AdditionDock");
			Assert.True(game.RunUntil(() => Shown(Hospital.HospitalManager.Front.AdditionConfirm), 300));
			Hospital.HospitalManager.Front.AdditionConfirm.YesBtn();
			Assert.True(Reached(hospital, "Addition"));
			Assert.True(Reached(hospital, "Beds"));
			Assert.Equal(false, Record("docks", 2, "sequence")["locked"]);
			Assert.Equal(100 - 50, Menu.UserManager.Diamond);

			Call(Row("Hospital.UI.BedItem", b => Get<int>(b, "dock.sequence") == 2), "SelectWeapon");
			Assert.True(Reached(hospital, "Weapons"));
			Call(Row("Hospital.UI.WeaponItem", w => Get<int>(w, "uWeapon.id") == 2), "OnClickAction");
			Assert.True(Reached(hospital, "Confirm"));
			Assert.True(game.RunUntil(() => Shown(Hospital.HospitalManager.Front.CarteConfirm), 300));
			// The carte shows the weapon's picture (Asset.WeaponLoader's stand_s1, loaded by its nested loader).
			Assert.NotNull(Get<Texture>(Hospital.HospitalManager.Front.CarteConfirm, "girlIcon.texture"));
			Hospital.HospitalManager.Front.CarteConfirm.SubmitBtn();
			Assert.True(Reached(hospital, "Repair"));
			Assert.True(Reached(hospital, "Beds"));
			Assert.Equal(2L, Number(Record("docks", 2, "sequence"), "user_weapon_id"));
			Assert.Equal(1000L, Number(Record("user_weapons", 2), "hp"));
			Assert.True(Hospital.HospitalManager.Data.GetUserWeapon(2).in_dock);
			Assert.Equal(2, Hospital.HospitalManager.State.DryDock);
		}

		// 18. Supply: the footer's supply; the first deck's page checked (its two weapons short of MP) and supplied
		// (SupplyUserWeapon): their MP full, the player's MP less by what they took.
		[Fact]
		public void TwoWeaponsAreSupplied()
		{
			Record("user_weapons", 1)["mp"] = 1L;
			Record("user_weapons", 2)["mp"] = 1L;
			Menus.FooterButton.OnSupplyClick();
			Func<object> supply = () => Supply.SupplyManager.HasInstance ? Supply.SupplyManager.State : null;
			Assert.True(Reached(supply, "Show"));
			Supply.SupplyManager.UI.Menu.OnCheckButton();
			Assert.Equal(new[] { 1, 2 }, Supply.SupplyManager.Data.GetSupplyIds().OrderBy(i => i));
			Supply.SupplyManager.UI.Menu.OnSupplyButton();
			Assert.True(Reached(supply, "Supply"));
			Assert.True(Reached(supply, "Show"));
			Assert.Equal(10 - 4, Menu.UserManager.mp);
			Assert.Equal(new long[] { 3, 3 }, new[] { 1, 2 }.Select(id => Number(Record("user_weapons", id), "mp")));
			Assert.Equal(3, Supply.SupplyManager.Data.UserWeapons[1].mp);
			Assert.Empty(Supply.SupplyManager.Data.GetSupplyIds());
		}

		// A deck's page that holds a weapon out hunting: the page's check picks only the weapon at home, whose supply
		// leaves the hunting weapon's MP as it was.
		[Fact]
		public void TheSupplyLeavesAHuntingWeaponOut()
		{
			Record("user_weapons", 1)["mp"] = 1L;
			Record("user_weapons", 2)["mp"] = 1L;
			Record("user_weapons", 2)["hunting"] = true;
			Menus.FooterButton.OnSupplyClick();
			Func<object> supply = () => Supply.SupplyManager.HasInstance ? Supply.SupplyManager.State : null;
			Assert.True(Reached(supply, "Show"));
			Supply.SupplyManager.UI.Menu.OnCheckButton();
			Assert.Equal(new[] { 1 }, Supply.SupplyManager.Data.GetSupplyIds());
			Supply.SupplyManager.UI.Menu.OnSupplyButton();
			Assert.True(Reached(supply, "Supply"));
			Assert.True(Reached(supply, "Show"));
			Assert.Equal(10 - 2, Menu.UserManager.mp);
			Assert.Equal(1L, Number(Record("user_weapons", 2), "mp"));
		}

		// 19. Materia: the party menu's materia; a materia equipped on a weapon's empty slot, taken off again,
		// protected by a long press, every weapon's materia taken off, one made from a recipe after the list was shown
		// (and listed), the other fused into the first and the made one ground.
		[Fact]
		public void MateriaIsEquippedProtectedRemovedMadeFusedAndGround()
		{
			PartyMenu();
			FormationMenu.FormationMenuManager.UI.OnMateria();
			Func<object> materia = () => Materia.MateriaManager.HasInstance ? Materia.MateriaManager.State : null;
			Assert.True(Reached(materia, "Top"));
			var ui = Materia.MateriaManager.UI;
			var front = Materia.MateriaManager.Front;
			ui.MateriaTop.OnEquip();
			Assert.True(Reached(materia, "Weapons"));
			Call(Row("Materia.UI.WeaponItem", w => Get<int>(w, "weaponId") == 101), "OnClickAction");
			Assert.True(Reached(materia, "Slots"));
			var slot = ((Array)Get(front.MateriaSlot, "materiaEquip.items")).GetValue(0);
			Call(Get(slot, "selectParts"), "OnClickAction");
			Assert.True(Reached(materia, "SlotMaterias"));
			TapMateria(1);
			Assert.True(Reached(materia, "SlotEquip"));
			Answer(front.EquipMessage, () => front.EquipMessage.Close(true));
			Assert.True(Reached(materia, "Slots"));
			Assert.Equal(new object[] { "$user_materials#1" }, Record("user_weapons", 1)["user_materials"]);
			Call(Get(slot, "listParts"), "OnClickAction");
			Assert.True(Reached(materia, "SlotRemove"));
			Answer(front.EquipMessage, () => front.EquipMessage.Close(true));
			Assert.True(Reached(materia, "Slots"));
			Assert.Empty((List<object>)Record("user_weapons", 1)["user_materials"]);
			Call(Get(front.MateriaSlot, "materiaEquip"), "OnClose");
			Assert.True(Reached(materia, "Weapons"));
			ui.Menu.OnBack();
			Assert.True(Reached(materia, "Top"));

			ui.MateriaTop.OnMaterias();
			Assert.True(Reached(materia, "Materias"));
			TapMateria(1, true);
			Assert.True(Reached(materia, "Lock"));
			Answer(front.PopupMessage, () => front.PopupMessage.Close(true));
			Assert.True(Reached(materia, "Materias"));
			Assert.Equal(true, Record("user_materials", 1)["protect"]);
			ui.Menu.OnBack();
			Assert.True(Reached(materia, "Top"));
			ui.MateriaTop.OnClear();
			Assert.True(Reached(materia, "SlotClear"));
			Answer(front.PopupMessage, () => front.PopupMessage.Close(true));
			Assert.True(Reached(materia, "Top"));

			ui.MateriaTop.OnMaterias();
			Assert.True(Reached(materia, "Materias"));
			ui.Menu.OnBack();
			Assert.True(Reached(materia, "Top"));
			long materials = Number(Record("user_items", 301, "item_id"), "quantity");
			ui.MateriaTop.OnCreation();
			Assert.True(Reached(materia, "Recipes"));
			Call(Get(Row("Materia.UI.RecipeItem", r => true), "parts"), "OnClickAction");
			Assert.True(Reached(materia, "RecipeConfirm"));
			Answer(front.RecipeConfirm, () => front.RecipeConfirm.Close(true));
			Assert.True(Reached(materia, "RecipeCreation"));
			Assert.True(game.RunUntil(() => Shown(front.RecipeCreation), 300));
			Assert.Equal(3, Records("user_materials").Count);
			int made = (int)Number(Records("user_materials").Last(), "id");
			Assert.Equal(materials - 3, Number(Record("user_items", 301, "item_id"), "quantity"));
			front.RecipeCreation.Close();
			Assert.True(Reached(materia, "Recipes"));
			ui.Menu.OnBack();
			Assert.True(Reached(materia, "Top"));
			ui.MateriaTop.OnMaterias();
			Assert.True(Reached(materia, "Materias"));
			Assert.Equal(3, Materia.MateriaManager.Data.MateriaQuantity);
			Assert.Contains(All("Materia.UI.MateriaListParts").Concat(All("Materia.UI.MateriaGridParts")), r => Shown(r) && Get<int>(r, "UserMaterialId") == made);
			ui.Menu.OnBack();
			Assert.True(Reached(materia, "Top"));

			ui.MateriaTop.OnFusion();
			Assert.True(Reached(materia, "FusionMaster"));
			TapMateria(1);
			Assert.True(Reached(materia, "FusionSlave"));
			TapMateria(2);
			ui.MateriaFusion.OnFusion();
			Assert.True(Reached(materia, "FusionConfirm"));
			Answer(front.FusionConfirm, () => front.FusionConfirm.Close(true));
			Assert.True(Reached(materia, "FusionExecute"));
			Assert.True(game.RunUntil(() => Shown(front.FusionResult), 300));
			Assert.Equal(100.0, Convert.ToDouble(Record("user_materials", 1)["purity"]));
			Assert.DoesNotContain(Records("user_materials"), m => Number(m, "id") == 2);
			front.FusionResult.Close();
			Assert.True(Reached(materia, "FusionSlave"));
			ui.Menu.OnBack();
			Assert.True(Reached(materia, "FusionMaster"));
			ui.Menu.OnBack();
			Assert.True(Reached(materia, "Top"));

			ui.MateriaTop.OnGrind();
			Assert.True(Reached(materia, "Grind"));
			TapMateria(made);
			ui.MateriaList.OnGrind();
			Assert.True(Reached(materia, "GrindConfirm"));
			Answer(front.GrindConfirm, () => front.GrindConfirm.Close(true));
			Assert.True(Reached(materia, "GrindExecute"));
			Assert.True(game.RunUntil(() => Materia.MateriaManager.Data.GetUserMaterial(made) == null, 300));
			Assert.Equal(new long[] { 1 }, Records("user_materials").Select(m => Number(m, "id")));
		}

		/// <summary>A dialog answered once it is shown; then steps until it has closed.</summary>
		void Answer(Component dialog, Action press)
		{
			Assert.True(game.RunUntil(() => Shown(dialog), 300));
			press();
			Assert.True(game.RunUntil(() => !Shown(dialog), 300));
		}

		/// <summary>A tap (or long press) on a materia's row in the list or grid shown.</summary>
		static void TapMateria(int id, bool longPress = false)
		{
			var row = All("Materia.UI.MateriaListParts").Concat(All("Materia.UI.MateriaGridParts")).First(r => Shown(r) && Get<int>(r, "UserMaterialId") == id);
			Call(row, longPress ? "OnLongPressAction" : "OnClickAction");
		}
	}
}
