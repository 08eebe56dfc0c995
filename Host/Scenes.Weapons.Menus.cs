// The start: the builders of the party menu's scenes (the menu itself and the deck patterns), each the screen's real
// manager and its flow of the screen's real tasks.
using System;
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class ScenesWeapons
	{
		// ---------------- FormationMenu (the party menu) ----------------

		/// <summary>
		/// The party menu: stand by until its task starts a load, ready, shown (its buttons open the blacksmith, the
		/// decks and the materia); once Root switches away, stand by again.
		/// </summary>
		public static void FormationMenu(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("FormationMenu");
			Component manager = Add(root, "FormationMenu.FormationMenuManager");
			Content(Get(manager, "uiCanvas.scrollRect"));
			var fsm = g.Flow((FSMOwner)Get(manager, "fsm.owner"), "FormationMenu",
				("Standby", new[] { Action("FormationMenu.Task.ActionStandby") }),
				("Load", new[] { Action("FormationMenu.Task.ActionLoad") }),
				("Show", new[] { Action("FormationMenu.Task.ActionShow") }));
			Standby(fsm, "FormationMenu.Task.ConditionStandby");
			Scenes.Open(root);
		}

		// ---------------- Note (deck patterns) ----------------

		/// <summary>
		/// Deck patterns: stand by, load the decks and patterns, the page. A pattern's detail button (detail_page_id)
		/// shows its detail; there a slot's tap (page_weapon_index, page_job_index) lists the weapons or souls, a pick
		/// (change_weapon_id, change_job_id) replaces the slot, back (the index 0) shows the detail again; the detail's
		/// close (Close) sends what changed (the pattern, its name, the decks). The page's clear, write, equip and
		/// addition, once confirmed (their events), clear, write or equip a pattern, or unlock a new one.
		/// </summary>
		public static void Note(Game g, bool additive)
		{
			IconAtlas();
			var root = Scenes.SceneRoot("Note");
			Component manager = Add(root, "Note.NoteManager");
			Rows(Get(manager, "uiCanvas.page.reuseScroll"), "Note.UI.MemoParts");
			Rows(Get(manager, "uiFront.weaponList.reuseScroll"), "Note.UI.WeaponItem");
			Rows(Get(manager, "uiFront.jobList.reuseScroll"), "Note.UI.JobSet");
			// The detail's deck scroll, cloned under its drag view each time, and its deck rows.
			object detail = Get(manager, "uiFront.memoDetail");
			Unset(detail, "deckScroll");
			Component decks = PrefabOf(detail, "scrollPrefab", "Note.UI.DeckScroll");
			Add(decks.gameObject, "UIScrollView");
			Add(((Component)Get(decks, "uiGrid")).gameObject, "UICenterOnChild");
			PrefabOf(decks, "partsPrefab", "Note.UI.DeckParts");
			const string page = "Note.Task.ActionPage", item = "Note.Task.ActionDetail", ev = "Note.Task.ConditionEvent";
			var fsm = g.Flow((FSMOwner)Get(manager, "state.owner"), "Note",
				("Standby", new[] { Action("Note.Task.ActionStandby") }),
				("Setup", new[] { Action(page, ("type", "Setup")) }),
				("Page", new[] { Action(page, ("type", "List")) }));
			fsm.AddState("Clear", Action(page, ("type", "Clear")));
			fsm.AddState("Write", Action(page, ("type", "Write")));
			fsm.AddState("Equip", Action(page, ("type", "Equip")));
			fsm.AddState("Addition", Action(page, ("type", "Addition")));
			fsm.AddState("Update", Action(page, ("type", "Update")));
			fsm.AddState("DetailSetup", Action(item, ("type", "Setup")));
			fsm.AddState("Detail", Action(item, ("type", "Show")));
			fsm.AddState("Weapons", Action(item, ("type", "Weapons")));
			fsm.AddState("Jobs", Action(item, ("type", "Jobs")));
			fsm.AddState("Replace", Action(item, ("type", "Replace")));
			Func<string, ConditionTask> positive = name => Condition("Note.Task.ConditionDetail",
				("parameter1", new BBParameter<int> { name = name }), ("parameter2", new BBParameter<int> { name = "" }), ("parameter3", new BBParameter<int> { name = "" }));
			object state = Get(manager, "state");
			Action<string, string, ConditionTask> on = (from, to, c) => fsm.GetStateWithName(from).AddTransition(c, fsm.GetStateWithName(to));
			foreach (string key in new[] { "Clear", "Write", "Equip", "Addition" })
			{
				on("Page", key, Condition(ev, ("sendKey", key)));
				on(key, "Page", null);
			}
			on("Page", "DetailSetup", positive("detail_page_id"));
			on("DetailSetup", "Detail", null);
			on("Detail", "Weapons", positive("page_weapon_index"));
			on("Detail", "Jobs", positive("page_job_index"));
			on("Detail", "Update", Condition(ev, ("sendKey", "Close")));
			on("Weapons", "Replace", positive("change_weapon_id"));
			on("Weapons", "Detail", Game.When(() => Get<int>(state, "PageWeaponIndex") == 0));
			on("Jobs", "Replace", positive("change_job_id"));
			on("Jobs", "Detail", Game.When(() => Get<int>(state, "PageJobIndex") == 0));
			on("Replace", "Detail", null);
			on("Update", "Page", null);
			Standby(fsm, "Note.Task.ConditionStandby");
			Scenes.Open(root);
		}
	}
}
