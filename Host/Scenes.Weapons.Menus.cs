// The start: the builders of the party menu's scenes (the menu itself and the deck patterns) and of the older weapon
// screens that are part of Root (reinforce, party, item list), each the screen's real manager and its flow of the
// screen's real tasks.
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

		// ---------------- the older screens that are part of Root ----------------

		/// <summary>
		/// A flow as these screens' graphs have it: a state for each key of the screen's SceneSendKey, running that
		/// key's tasks (and, but in Standby, the screen's check that goes back to Standby once Root leaves it), entered
		/// on the key's event (the screen's scene condition) from every other state.
		/// </summary>
		static FSM Keyed(Game g, FSMOwner owner, string label, string condition, string check, params (string key, string task)[] states)
		{
			var fsm = g.Flow(owner, label, (states[0].key, new[] { Action(states[0].task) }));
			foreach (var st in states.Skip(1)) fsm.AddState(st.key, Action(st.task), Action(check));
			foreach (FSMState from in fsm.states)
				foreach (FSMState to in fsm.states.Where(s => s != from))
					from.AddTransition(Condition(condition, ("sendKey", to.name)), to);
			return fsm;
		}

		/// <summary>
		/// A maker's (Menu.Maker's) card list as the scene has it: the NGUI draggable camera that scrolls it and the
		/// tween that slides its window.
		/// </summary>
		static void ScrollCamera(Component maker)
		{
			var camera = (GameObject)Get(maker, "scrollCameraObject");
			camera.AddComponent<Camera>();
			Add(camera, "UIDraggableCamera");
			Add((GameObject)Get(maker, "tweenWindowObject"), "TweenPosition");
		}

		/// <summary>
		/// Reinforce and remodel (ReinforceEngine, part of Root; Home.OnReinforce sends its key): stand by until its task
		/// starts a load, load the weapons, make their cards, then the reinforce or remodel top, each step on the
		/// screen's own events.
		/// </summary>
		public static void Reinforce(Game g, GameObject root)
		{
			var go = Child(root, "Reinforce");
			// Opened from the home's reinforce button, which sets no mode: the scene holds the reinforce's.
			Set(Add(go, "ReinforceEngine.ReinforceScene"), "isReinforce", true);
			Add(go, "ReinforceEngine.ObjectController");
			Component maker = Add(go, "ReinforceEngine.ReinforceMaker");
			ScrollCamera(maker);
			// Its switch buttons: NGUI textures, the remodel one a button too.
			Add((GameObject)Get(maker, "remodelButton"), "UITexture");
			Add((GameObject)Get(maker, "remodelButton"), "UIButton");
			Add((GameObject)Get(maker, "remodelMaker.reinforceButton"), "UITexture");
			// The weapons' cards: the grid that lays out their slots, a slot (dragging it moves the list's camera, a tap picks
			// its weapon) and the card put in it (its panel the card's own object, with its face).
			Add((GameObject)Get(maker, "objectsParent"), "UIGrid");
			Add((GameObject)Get(maker, "parentPrefab"), "UIDragCamera");
			Add((GameObject)Get(maker, "parentPrefab"), "ReinforceEngine.ReinforceWeaponParent");
			Component card = Add((GameObject)Get(maker, "framePrefab"), "ListWeapon");
			Set(card, "displayPanel", card.gameObject);
			Add(Child(card.gameObject, "Face"), "UITexture");
			// The chosen weapon's status, now and after the reinforce (found by their objects' names), and the rubies it costs.
			foreach (string column in new[] { "CurrentValue", "NextValue" })
			{
				var values = Child((GameObject)Get(maker, "statusObject"), column);
				foreach (string label in new[] { "Lv", "Lp", "Hp", "Attack", "Defense" }) Add(Child(values, label), "UILabel");
				foreach (string rank in new[] { "AttackRank", "DefenseRank" }) Add(Child(values, rank), "UISprite");
			}
			Add((GameObject)Get(maker, "currentRubyObject"), "UILabel");
			// The level's plus button (its effect the chosen weapon's) and the reinforce button (with the level's buttons).
			Component plus = ((Component)Get(maker, "plusButton")).gameObject.AddComponent(T("ReinforceEngine.ReinforcePlusButton"));
			Set(plus, "effect", Get(maker, "effect"));
			Component levelUp = ((Component)Get(maker, "executeButton")).gameObject.AddComponent(T("ReinforceEngine.ReinforceLevelupButton"));
			foreach (string button in new[] { "plusButton", "minusButton" }) Set(levelUp, button, Get(maker, button));
			Set(levelUp, "button", Get(maker, "executeButton"));
			Wire(levelUp);
			Component manager = Add(go, "ReinforceEngine.ReinforceSceneManager");
			// The sort's "All" filter (a filter button is known by its object's name), its sprite a child.
			var all = (Component)Get(manager, "sort.allButton");
			all.name = "All";
			Add(Child(all.gameObject, "bg"), "UI2DSprite");
			const string e = "ReinforceEngine.";
			Keyed(g, OwnerLast(manager), "Reinforce", e + "ReinforceSceneCondition", e + "ReinforceStandbyCheckAction",
				("Standby", e + "ReinforceStandbyAction"), ("DataLoad", e + "ReinforceDataLoadAction"), ("Make", e + "ReinforceMakeAction"),
				("MiddleTop", e + "ReinforceMiddleTopAction"), ("Top", e + "ReinforceTopAction"), ("Sort", e + "ReinforceSortAction"),
				("Ready", e + "ReinforceReadyAction"), ("Execute", e + "ReinforceExecuteAction"), ("Effect", e + "ReinforceEffectAction"),
				("ItemLoad", e + "RemodelUserItemsAction"), ("RemodelTop", e + "RemodelTopAction"), ("RemodelSort", e + "RemodelSortAction"),
				("RemodelReady", e + "RemodelReadyAction"), ("RemodelExecute", e + "RemodelExecuteAction"), ("RemodelEffectWait", e + "RemodelEffectWaitAction"),
				("RemodelEffect", e + "RemodelEffectAction"), ("RemodelEffectFinish", e + "RemodelEffectFinishAction"));
		}

		/// <summary>
		/// The older decks screen (PartyEngine, part of Root; only the older party menu sent its key, so nothing opens
		/// it now): stand by, load the decks, the top, the weapon and soul lists and the weapon sort on its events.
		/// </summary>
		public static void Party(Game g, GameObject root)
		{
			var go = Child(root, "Party");
			Component scene = Add(go, "PartyEngine.PartyScene");
			const string e = "PartyEngine.";
			Keyed(g, OwnerLast(scene), "Party", e + "PartySceneCondition", e + "PartyStandbyCheckAction",
				("Standby", e + "PartyStandbyAction"), ("Load", e + "PartyLoadAction"), ("Top", e + "PartyTopAction"),
				("WeaponList", e + "PartyWeaponListAction"), ("SoulList", e + "PartySoulListAction"), ("WeaponSort", e + "PartyWeaponSortAction"));
		}

		/// <summary>
		/// The older item list (ItemListEngine, part of Root; no code sends its key): stand by, load the items, make the
		/// list, the top, the weapons an item fits, the use's confirm and finish, the sort, each on its events.
		/// </summary>
		public static void ItemList(Game g, GameObject root)
		{
			var go = Child(root, "ItemList");
			Add(go, "ItemListEngine.ItemListScene");
			ScrollCamera(Add(go, "ItemListEngine.ItemListMaker"));
			Component manager = Add(go, "ItemListEngine.ItemListSceneManager");
			const string e = "ItemListEngine.";
			Keyed(g, OwnerLast(manager), "ItemList", e + "ItemListSceneCondition", e + "ItemListStandbyCheckAction",
				("Standby", e + "ItemListStandbyAction"), ("Load", e + "ItemListLoadAction"), ("Make", e + "ItemListMakeAction"),
				("Top", e + "ItemListTopAction"), ("WeaponMake", e + "ItemListWeaponMakeAction"), ("WeaponList", e + "ItemListWeaponListAction"),
				("Confirm", e + "ItemListUseConfirmAction"), ("Finish", e + "ItemListFinishAction"), ("Sort", e + "ItemListSortAction"));
		}
	}
}
