// The weapon screens' other branches and ways back, from the start's own Root: a supply short of MP, a speed repair,
// a deck pattern equipped and cleared, materia equipped from the materia list, and the screens' back buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using static Host.Kit;

namespace Maken.Tests
{
	public class RulesWeaponsTests : RootFixture
	{
		public RulesWeaponsTests(Xunit.Abstractions.ITestOutputHelper output) : base(output) { }

		// A supply that needs more MP than the player has asks to spend a diamond on MP first (ConfirmMpRecovery,
		// ExecuteMpRecovery); the MP recovered, the supply goes through.
		[Fact]
		public void ASupplyShortOfMpRecoversTheMpFirst()
		{
			// Two weapons that need 12 MP (the player has 10, of a maximum of 20).
			foreach (int id in new[] { 1, 2 })
			{
				Record("user_weapons", id)["mp"] = 0L;
				Record("user_weapons", id)["max_mp"] = 6L;
			}
			Me["max_mp"] = 20L;
			Menus.FooterButton.OnSupplyClick();
			Func<object> supply = () => Supply.SupplyManager.HasInstance ? Supply.SupplyManager.State : null;
			Assert.True(Reached(supply, "Show"));
			Supply.SupplyManager.UI.Menu.OnCheckButton();
			Supply.SupplyManager.UI.Menu.OnSupplyButton();
			Assert.True(Reached(supply, "Supply"));
			Assert.True(Reached(supply, "Show"));
			var recovery = (SupplyEngine.SupplyRecoveryConfirm)Get(Nordatro.SceneFront.Instance, "recoveryBox");
			Assert.True(game.RunUntil(() => Shown(recovery), 300));
			Assert.Equal(0L, Number(Record("user_weapons", 1), "mp"));
			recovery.Submit();
			Assert.True(game.RunUntil(() => Menu.UserManager.mp == 20, 300));
			Assert.Equal(100 - 1L, Number(Me, "diamond_amount"));

			Supply.SupplyManager.UI.Menu.OnSupplyButton();
			Assert.True(Reached(supply, "Supply"));
			Assert.True(Reached(supply, "Show"));
			Assert.Equal(20 - 12, Menu.UserManager.mp);
			Assert.Equal(6L, Number(Record("user_weapons", 1), "mp"));
		}

		// A weapon put in a dock without its carte, then repaired at once for the dock's emeralds (the bed's speed
		// repair: Leave): the dock empties and the weapon leaves it; back from the weapon list shows the beds.
		[Fact]
		public void ASpeedRepairEmptiesTheDockAtOnce()
		{
			Nordatro.GameData.CarteConfirm = false;
			Record("user_weapons", 2)["hp"] = 400L;
			Menus.FooterButton.OnRepairClick();
			Func<object> hospital = () => Hospital.HospitalManager.HasInstance ? Hospital.HospitalManager.State : null;
			Assert.True(Reached(hospital, "Beds"));
			Call(Row("Hospital.UI.BedItem", b => Get<int>(b, "dock.sequence") == 1), "SelectWeapon");
			Assert.True(Reached(hospital, "Weapons"));
			Hospital.HospitalManager.UI.Menu.OnBack();
			Assert.True(Reached(hospital, "Beds"));
			var bed = Row("Hospital.UI.BedItem", b => Get<int>(b, "dock.sequence") == 1);
			Call(bed, "SelectWeapon");
			Assert.True(Reached(hospital, "Weapons"));
			Call(Row("Hospital.UI.WeaponItem", w => Get<int>(w, "uWeapon.id") == 2), "OnClickAction");
			Assert.True(Reached(hospital, "Repair"));
			Assert.True(Reached(hospital, "Beds"));
			Assert.Equal(2L, Number(Record("docks", 1, "sequence"), "user_weapon_id"));
			Assert.True(game.RunUntil(() => Get(bed, "bedin") == null, 300));

			Call(bed, "SpeedRecovery");
			var speed = Hospital.HospitalManager.Front.SpeedConfirm;
			Assert.True(game.RunUntil(() => Shown(speed), 300));
			speed.YesBtn();
			Assert.True(Reached(hospital, "Repair"));
			Assert.True(Reached(hospital, "Beds"));
			Assert.Equal(0L, Number(Record("docks", 1, "sequence"), "user_weapon_id"));
			Assert.Equal(false, Record("user_weapons", 2)["in_dock"]);
			Assert.Equal(50 - 1L, Number(Me, "emerald_amount"));
			Assert.False(Hospital.HospitalManager.Data.GetUserWeapon(2).in_dock);
		}

		// A deck pattern equipped on the deck shown (its weapons put in the deck: UpdateUserDecks), then cleared
		// (UpdateUserDeckPattern with no members); the decks' back button leads to the party menu and its decks again.
		[Fact]
		public void APatternIsEquippedThenCleared()
		{
			PartyMenu();
			FormationMenu.FormationMenuManager.UI.OnFormation();
			Func<object> decks = () => Formation.FormationManager.HasInstance ? Formation.FormationManager.State : null;
			Assert.True(Reached(decks, "Decks"));
			Formation.FormationManager.Front.Menu.OnBack();
			Assert.True(game.RunUntil(() => FormationMenu.FormationMenuManager.Scene.IsEnable && !Formation.FormationManager.Scene.IsEnable, 600));
			FormationMenu.FormationMenuManager.UI.OnFormation();
			Assert.True(Reached(decks, "Decks"));
			Formation.FormationManager.UI.Menu.NoteButton();
			Func<object> note = () => Note.NoteManager.HasInstance ? Note.NoteManager.State : null;
			Assert.True(Reached(note, "Page"));
			var memo = Row("Note.UI.MemoParts", m => Get<int>(m, "id") == 1);
			Call(memo, "EquipButton");
			Note.NoteManager.Front.Confirm.YesBtn();
			Assert.True(Reached(note, "Equip"));
			Assert.True(Reached(note, "Page"));
			Assert.Equal("$user_weapons#1", ((List<object>)Record("user_decks", 1)["user_weapons"]).First());
			Assert.Single((List<object>)Record("user_decks", 1)["user_weapons"]);
			Assert.True(game.RunUntil(() => !Shown(Note.NoteManager.Front.Confirm), 300));
			Call(memo, "ClearButton");
			Note.NoteManager.Front.Confirm.YesBtn();
			Assert.True(Reached(note, "Clear"));
			Assert.True(Reached(note, "Page"));
			Assert.Empty((List<object>)Record("user_deck_patterns", 1)["user_weapons"]);
			Note.NoteManager.Base.BackButton();
			Assert.True(Reached(decks, "Decks"));
		}

		// Materia equipped from the materia list: a materia's tap lists the weapons, a weapon's tap shows its slots to
		// fill (EquipMaterial), then the list again; back from the weapons goes back to the materia list.
		[Fact]
		public void AMateriaPickedFirstGoesOnTheWeaponPickedNext()
		{
			PartyMenu();
			FormationMenu.FormationMenuManager.UI.OnMateria();
			Func<object> materia = () => Materia.MateriaManager.HasInstance ? Materia.MateriaManager.State : null;
			Assert.True(Reached(materia, "Top"));
			Materia.MateriaManager.UI.MateriaTop.OnMaterias();
			Assert.True(Reached(materia, "Materias"));
			Func<Component> row = () => All("Materia.UI.MateriaListParts").Concat(All("Materia.UI.MateriaGridParts")).First(r => Shown(r) && Get<int>(r, "UserMaterialId") == 2);
			Call(row(), "OnClickAction");
			Assert.True(Reached(materia, "MateriaWeapons"));
			Materia.MateriaManager.UI.Menu.OnBack();
			Assert.True(Reached(materia, "Materias"));
			Call(row(), "OnClickAction");
			Assert.True(Reached(materia, "MateriaWeapons"));
			Call(Row("Materia.UI.WeaponItem", w => Get<int>(w, "weaponId") == 102), "OnClickAction");
			Assert.True(Reached(materia, "Replace"));
			var slot = ((Array)Get(Materia.MateriaManager.Front.MateriaSlot, "materiaEquip.items")).GetValue(0);
			Call(Get(slot, "equipParts"), "OnClickAction");
			Assert.True(Reached(materia, "WeaponEquip"));
			var message = Materia.MateriaManager.Front.EquipMessage;
			Assert.True(game.RunUntil(() => Shown(message), 300));
			message.Close(true);
			Assert.True(Reached(materia, "Materias"));
			Assert.Equal(new object[] { "$user_materials#2" }, Record("user_weapons", 2)["user_materials"]);
			Assert.Equal(2, Materia.MateriaManager.Data.GetEquipUserWeapon(2).id);
		}

		// The blacksmith opened on its remodel list from the party menu; its back button leads to the party menu, whose
		// reinforce opens the reinforce list; a weapon's reinforce screen goes back to that list.
		[Fact]
		public void TheBlacksmithsBackButtonsLeadBackAStep()
		{
			PartyMenu();
			FormationMenu.FormationMenuManager.UI.OnRemodel();
			Func<object> smith = () => Blacksmith.BlacksmithManager.HasInstance ? Blacksmith.BlacksmithManager.State : null;
			Assert.True(Reached(smith, "RemodelWeapons"));
			Blacksmith.BlacksmithManager.UI.Menu.OnBack();
			Assert.True(game.RunUntil(() => FormationMenu.FormationMenuManager.Scene.IsEnable && StateOf(smith()) == "Standby", 600));
			FormationMenu.FormationMenuManager.UI.OnReinforce();
			Assert.True(Reached(smith, "ReinforceWeapons"));
			Call(Row("Blacksmith.WeaponItem", w => Get<int>(w, "weaponId") == 102), "OnClickAction");
			Assert.True(Reached(smith, "Reinforce"));
			Blacksmith.BlacksmithManager.UI.Menu.OnBack();
			Assert.True(Reached(smith, "ReinforceWeapons"));
		}
	}
}
