// The start: the builders of the weapon screens' additive scenes (supply, repair, reinforce, items, materia, decks)
// and of the weapon status overlay, each the screen's real manager and its flow of the screen's real tasks, and the
// home menu's step that loads such a scene by name.
using System;
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static class ScenesWeapons
	{
		/// <summary>The group's scenes, under the names that the code loads.</summary>
		public static void Register(Dictionary<string, Action<Game, bool>> d)
		{
			d["Supply"] = Supply;
			d["Hospital"] = Hospital;
			d["Blacksmith"] = Blacksmith;
			d["Item"] = Item;
			d["Formation"] = Formation;
			d["Materia"] = Materia;
		}

		/// <summary>The group's screens that are part of Root, and the keys of Root's scene switcher with their tasks.</summary>
		public static void InRoot(Game g, GameObject root, List<(string key, ActionTask task)> keys)
		{
			keys.Add(("Supply", Action("Supply.SupplyAction")));
			keys.Add(("Supply", ScenesRoot.Footer("Supply")));
			keys.Add(("Repair", Action("Hospital.HospitalAction")));
			keys.Add(("Repair", ScenesRoot.Footer("Repair")));
			keys.Add(("Blacksmith", Action("Blacksmith.BlacksmithAction")));
			keys.Add(("Item", Action("Item.ItemAction")));
			keys.Add(("Formation", Action("Formation.FormationAction")));
			keys.Add(("Materia", Action("Materia.MateriaAction")));
			keys.Add(("FormationMenu", Action("FormationMenu.FormationMenuAction")));
			keys.Add(("FormationMenu", ScenesRoot.Footer("Party")));
			keys.Add(("Note", Action("Note.NoteAction")));
		}

		/// <summary>
		/// The home menu's state that opens a screen: the root scene manager (Nordatro.SceneManager) with its flow
		/// running the menu's task (e.g. Supply.SupplyAction), which loads the screen's scene and switches to it.
		/// </summary>
		public static Component MenuAction(Game g, string task)
		{
			var root = Scenes.SceneRoot("Menu " + task);
			var owner = root.AddComponent<LegacyNodeCanvas.StateMachines.FSMOwner>();
			Component manager = Add(root, "Nordatro.SceneManager");
			Set(manager, "owner", owner);
			g.Flow(owner, "Menu", (task, new[] { Action(task) }));
			Scenes.Open(root);
			return manager;
		}

		/// <summary>Adds a transition taken on an event of the scene's EventKey (its ConditionEvent task, as in the graph).</summary>
		static void OnEvent(FSM fsm, string from, string to, string condition, string key)
		{
			FSMState a = fsm.GetStateWithName(from), b = fsm.GetStateWithName(to);
			a.AddTransition(Condition(condition, ("sendKey", key)), b);
		}

		/// <summary>
		/// A reusing scroll list (Nordatro.ReuseScroll) as the scene has it: a panel with a rect, and its row prefab
		/// that carries the row's class (the list clones the prefab for each row).
		/// </summary>
		public static void Rows(object scroll, string rowType)
		{
			var go = ((Component)scroll).gameObject;
			if (go.GetComponent<RectTransform>() == null) go.AddComponent(typeof(RectTransform));
			Add(go, "UIPanel");
			var row = new GameObject("row", typeof(RectTransform));
			Add(row, rowType);
			Set(scroll, "itemBase", AsPrefab(row));
		}

		/// <summary>
		/// An endless scroll list (InfiniteScroll) as the scene has it: its row prefab carrying the row's class, and
		/// its onUpdateItem wired (in the editor) to the screen's method that fills a row.
		/// </summary>
		public static void Endless(object scroll, string rowType, object screen, string fill)
		{
			var go = ((Component)scroll).gameObject;
			if (go.GetComponent<RectTransform>() == null) go.AddComponent(typeof(RectTransform));
			var row = new GameObject("row", typeof(RectTransform));
			Add(row, rowType);
			((RectTransform)row.transform).sizeDelta = new Vector2(100, 100);
			Set(scroll, "itemBase", AsPrefab(row).transform);
			var m = screen.GetType().GetMethod(fill, new[] { typeof(int), typeof(GameObject) });
			var onUpdate = (UnityEngine.Events.UnityEvent<int, GameObject>)Get(scroll, "onUpdateItem");
			onUpdate.AddListener((UnityEngine.Events.UnityAction<int, GameObject>)Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction<int, GameObject>), screen, m));
		}

		// ---------------- Supply ----------------

		/// <summary>Supply: stand by, load the decks, show; the menu's supply button (blackboard supply_execute) runs the supply.</summary>
		public static void Supply(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("Supply");
			Component manager = Add(root, "Supply.SupplyManager");
			object state = Get(manager, "state");
			var fsm = g.Flow((FSMOwner)Get(state, "owner"), "Supply",
				("Standby", new[] { Action("Supply.Task.ActionStandby") }),
				("Load", new[] { Action("Supply.Task.ActionLoad") }),
				("Show", new[] { Action("Supply.Task.ActionShow") }),
				("Supply", new[] { Action("Supply.Task.ActionSupply") }));
			FSMState show = fsm.GetStateWithName("Show"), supply = fsm.GetStateWithName("Supply");
			show.outConnections.Clear();
			show.AddTransition(Game.When(() => Get<bool>(state, "SupplyExecute")), supply);
			show.AddTransition(Condition("Supply.Task.ConditionStandby"), fsm.GetStateWithName("Standby"));
			supply.AddTransition(null, show);
			Scenes.Open(root);
		}

		// ---------------- Hospital (repair) ----------------

		/// <summary>
		/// Repair: stand by, load the docks, welcome, show the beds; a bed's tap (Weapons) lists the weapons, a
		/// weapon's tap confirms (the carte) or puts it in the bed (BedIn: the repair), then the beds again.
		/// </summary>
		public static void Hospital(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("Hospital");
			Component manager = Add(root, "Hospital.HospitalManager");
			Rows(Get(manager, "uiCanvas.bedList.reuseScroll"), "Hospital.UI.BedItem");
			Rows(Get(manager, "uiCanvas.weaponList.reuseScroll"), "Hospital.UI.WeaponItem");
			const string bed = "Hospital.Task.ActionBed", repair = "Hospital.Task.ActionRepair", ev = "Hospital.Task.ConditionEvent";
			var fsm = g.Flow((FSMOwner)Get(manager, "state.owner"), "Hospital",
				("Standby", new[] { Action("Hospital.Task.ActionStandby") }),
				("Load", new[] { Action(bed, ("state", "Load")) }),
				("Welcome", new[] { Action(bed, ("state", "Welcome")) }),
				("Beds", new[] { Action(bed, ("state", "Show")) }),
				("Weapons", new[] { Action("Hospital.Task.ActionWeapon") }),
				("Confirm", new[] { Action(repair, ("type", "Confirm")) }),
				("Repair", new[] { Action(repair, ("type", "Execute")) }),
				("Refresh", new[] { Action(bed, ("state", "Refresh")) }));
			foreach (string s in new[] { "Beds", "Weapons", "Confirm", "Repair" }) fsm.GetStateWithName(s).outConnections.Clear();
			OnEvent(fsm, "Beds", "Weapons", ev, "Weapons");
			OnEvent(fsm, "Weapons", "Confirm", ev, "Confirm");
			OnEvent(fsm, "Weapons", "Repair", ev, "BedIn");
			fsm.GetStateWithName("Confirm").AddTransition(null, fsm.GetStateWithName("Weapons"));
			fsm.GetStateWithName("Repair").AddTransition(null, fsm.GetStateWithName("Refresh"));
			fsm.GetStateWithName("Refresh").AddTransition(null, fsm.GetStateWithName("Beds"));
			fsm.GetStateWithName("Beds").AddTransition(Condition("Hospital.Task.ConditionStandby"), fsm.GetStateWithName("Standby"));
			Scenes.Open(root);
		}
	
		// ---------------- Blacksmith (reinforce, remodel) ----------------

		/// <summary>
		/// Reinforce: stand by, load the weapons, the weapon list; a weapon's tap (weapon_id) sets up the reinforce
		/// screen; its submit (up_level) reinforces, then the screen again.
		/// </summary>
		public static void Blacksmith(Game g, bool additive)
		{
			IconAtlas();
			var root = Scenes.SceneRoot("Blacksmith");
			Component manager = Add(root, "Blacksmith.BlacksmithManager");
			object weapons = Get(manager, "uiCanvas.uiWeapon");
			Endless(Get(weapons, "scroll"), "Blacksmith.WeaponItem", weapons, "OnUpdateItem");
			object state = Get(manager, "state");
			const string weapon = "Blacksmith.Task.ActionWeapon", reinforce = "Blacksmith.Task.ActionReinforce";
			var fsm = g.Flow((FSMOwner)Get(state, "owner"), "Blacksmith",
				("Standby", new[] { Action("Blacksmith.Task.ActionStandby") }),
				("Load", new[] { Action(weapon, ("type", "Load")) }),
				("Weapons", new[] { Action(weapon, ("type", "Reinforce")) }),
				("Setup", new[] { Action(reinforce, ("type", "Setup")) }),
				("Reinforce", new[] { Action(reinforce, ("type", "Show")) }),
				("Submit", new[] { Action(reinforce, ("type", "Submit")) }));
			FSMState list = fsm.GetStateWithName("Weapons"), show = fsm.GetStateWithName("Reinforce"), submit = fsm.GetStateWithName("Submit");
			list.outConnections.Clear();
			show.outConnections.Clear();
			list.AddTransition(Game.When(() => Get<int>(state, "WeaponId") != 0), fsm.GetStateWithName("Setup"));
			show.AddTransition(Game.When(() => Get<int>(state, "UpLevel") > 0), submit);
			submit.AddTransition(null, show);
			Scenes.Open(root);
		}
	
		// ---------------- Item ----------------

		/// <summary>
		/// Items: stand by, load the items, the item list; an item's use button (use_item_id) loads the weapons it
		/// fits; a weapon's tap (user_weapon_id) asks how many; the answer (use_quantity) uses them.
		/// </summary>
		public static void Item(Game g, bool additive)
		{
			IconAtlas();
			var root = Scenes.SceneRoot("Item");
			Component manager = Add(root, "Item.ItemManager");
			Rows(Get(manager, "uiCanvas.itemList.listScroll"), "Item.UI.ItemListParts");
			Rows(Get(manager, "uiCanvas.itemList.gridScroll"), "Item.UI.ItemGridParts");
			Rows(Get(manager, "uiCanvas.weaponList.reuseScroll"), "Item.UI.WeaponItem");
			object state = Get(manager, "fsm");
			const string item = "Item.Task.ActionItem", weapon = "Item.Task.ActionWeapon";
			var fsm = g.Flow((FSMOwner)Get(state, "owner"), "Item",
				("Standby", new[] { Action("Item.Task.ActionStandby") }),
				("Load", new[] { Action(item, ("type", "Load")) }),
				("Items", new[] { Action(item, ("type", "List")) }),
				("WeaponLoad", new[] { Action(weapon, ("type", "Load")) }),
				("Weapons", new[] { Action(weapon, ("type", "List")) }),
				("Confirm", new[] { Action(weapon, ("type", "Confirm")) }),
				("Use", new[] { Action(weapon, ("type", "Success")) }));
			FSMState items = fsm.GetStateWithName("Items"), weapons = fsm.GetStateWithName("Weapons"), confirm = fsm.GetStateWithName("Confirm"), use = fsm.GetStateWithName("Use");
			foreach (var st in new[] { items, weapons, confirm, use }) st.outConnections.Clear();
			items.AddTransition(Game.When(() => Get<int>(state, "UseItemId") != 0), fsm.GetStateWithName("WeaponLoad"));
			weapons.AddTransition(Game.When(() => Get<int>(state, "UserWeaponId") != 0), confirm);
			confirm.AddTransition(Game.When(() => Get<int>(state, "UseQuantity") > 0), use);
			confirm.AddTransition(Game.When(() => Get<int>(state, "UserWeaponId") == 0), weapons);
			use.AddTransition(Game.When(() => Get<int>(state, "UserWeaponId") == 0), weapons);
			Scenes.Open(root);
		}
	
		// ---------------- WeaponStatus ----------------

		/// <summary>
		/// The weapon status overlay (under Root, no scene of its own: the books' and the weapon screens' rows open it
		/// with StatusManager.Show): stand by until shown, set up the weapon's status, show. From the show the menu's
		/// Ridy and zoom buttons (Ridy, Picture) open Ridy's profile and the zoomed picture, the header's back (Status)
		/// returns; the menu's voice button plays the weapon's line (voice 3), and once it has started the voice list opens
		/// (no event of the code opens it; its voices fetched), its rows play them and its close (Status) sends the plays; the data tab's gem button (Materia) opens
		/// the slots: an empty slot's tap (slot_number) lists the gems, a gem's tap (user_material_id) equips it, its lock
		/// (lock_user_material_id) protects it, an equipped slot's tap (slot_remove) takes its gem off, the slots' close
		/// (Status) returns. Closed (the header's back), it closes and stands by again. The screen's own events go to its
		/// state machine (StatusFSM) with the key as the value; the code sends none that opens the attack motion (ActionMotion).
		/// </summary>
		public static Component WeaponStatus(Game g, GameObject root)
		{
			IconAtlas();
			Component manager = Add(root, "WeaponStatus.StatusManager");
			var owner = (FSMOwner)Get(manager, "owner");
			object state = Get(manager, "state");
			// One state machine: the screen's FSM (its blackboard values and events) is the manager's own.
			Set(state, "owner", owner);
			Rows(Get(manager, "uiCanvas.voice.scroll"), "WeaponStatus.UI.VoiceSelect");
			// The pictures' scroll (cloned at each setup) and its pages.
			Component pictures = PrefabOf(Get(manager, "uiCanvas.picture"), "scrollPrefab", "WeaponStatus.UI.PictureScroll");
			PrefabOf(pictures, "partsPrefab", "WeaponStatus.UI.PictureParts");
			const string task = "WeaponStatus.Task.";
			float shown = 0f;
			Func<string, string, ActionTask> act = (name, type) => type == null ? Action(task + name) : Action(task + name, ("type", type));
			var fsm = g.Flow(owner, "WeaponStatus",
				("Standby", new[] { act("ActionStandby", null) }),
				("Setup", new[] { act("ActionSetup", null) }),
				("Show", new[] { act("ActionShow", null), Game.Do(() => shown = Time.realtimeSinceStartup) }),
				("RidySetup", new[] { act("ActionRidy", "Setup") }),
				("RidyShow", new[] { act("ActionRidy", "Show") }),
				("RidyClose", new[] { act("ActionRidy", "Close") }),
				("ZoomSetup", new[] { act("ActionZoom", "Setup") }),
				("ZoomShow", new[] { act("ActionZoom", "Show") }),
				("ZoomReturn", new[] { act("ActionZoom", "Return") }),
				("VoiceSetup", new[] { act("ActionVoice", "Setup") }),
				("VoiceShow", new[] { act("ActionVoice", "Show") }),
				("VoiceClose", new[] { act("ActionVoice", "Close") }),
				("MateriaSlot", new[] { act("ActionMateria", "Slot") }),
				("MateriaLoad", new[] { act("ActionMateria", "Load") }),
				("MateriaList", new[] { act("ActionMateria", "Show"), act("ActionAsset", null) }),
				("MateriaEquip", new[] { act("ActionMateria", "Equip") }),
				("MateriaLock", new[] { act("ActionMateria", "Lock") }),
				("MateriaRemove", new[] { act("ActionMateria", "Remove") }),
				("MateriaClose", new[] { act("ActionMateria", "Close") }),
				("Close", new[] { act("ActionClose", null) }));
			foreach (FSMState st in fsm.states.Skip(2)) st.outConnections.Clear();
			Func<string, ConditionTask> on = key => Condition(task + "EventCondition", ("sendKey", key));
			Func<string, ConditionTask> value = key => new ScenesStatus.CheckEventValue { value = Enum.Parse(T(task + "EventKey"), key) };
			Func<string, int> blackboard = name => Get<int>(state, name);
			Action<string, string, ConditionTask> go = (from, to, condition) => fsm.GetStateWithName(from).AddTransition(condition, fsm.GetStateWithName(to));
			go("Show", "RidySetup", on("Ridy"));
			go("RidySetup", "RidyShow", null);
			go("RidyShow", "RidyClose", on("Status"));
			go("RidyClose", "Show", null);
			go("Show", "ZoomSetup", on("Picture"));
			go("ZoomSetup", "ZoomShow", null);
			go("ZoomShow", "ZoomReturn", on("Status"));
			go("ZoomReturn", "Show", null);
			go("Show", "VoiceSetup", Game.When(() => MenuVoice(manager) > shown));
			go("VoiceSetup", "VoiceShow", null);
			go("VoiceShow", "VoiceClose", value("Status"));
			go("VoiceClose", "Show", null);
			go("Show", "MateriaSlot", value("Materia"));
			go("MateriaSlot", "MateriaLoad", Game.When(() => blackboard("SlotNumber") != 0));
			go("MateriaSlot", "MateriaRemove", Game.When(() => blackboard("SlotRemove") != 0));
			go("MateriaSlot", "MateriaClose", value("Status"));
			go("MateriaLoad", "MateriaList", null);
			go("MateriaList", "MateriaEquip", Game.When(() => blackboard("UserMaterialId") != 0));
			go("MateriaList", "MateriaLock", Game.When(() => blackboard("LockUserMaterialId") != 0));
			go("MateriaList", "MateriaSlot", Game.When(() => blackboard("SlotNumber") == 0));
			go("MateriaEquip", "MateriaSlot", Game.When(() => blackboard("SlotNumber") == 0));
			go("MateriaEquip", "MateriaList", null);
			go("MateriaLock", "MateriaList", null);
			go("MateriaRemove", "MateriaSlot", null);
			go("MateriaClose", "Show", null);
			foreach (FSMState st in fsm.states.Skip(2).Where(st => st.name != "Close")) st.AddTransition(Condition(task + "ConditionActive"), fsm.GetStateWithName("Close"));
			go("Close", "Standby", null);
			return manager;
		}

		/// <summary>When the shown weapon's line that the menu's voice button plays (voice 3) last started: its clip's time in the sound manager's cache, or -1.</summary>
		static float MenuVoice(Component manager)
		{
			var weapon = Get(manager, "statusData.CurrentWeapon");
			if (weapon == null) return -1f;
			object asset = Call(T("Nordatro.WeaponVoice"), "GetWeaponAssetId", Get<int>(weapon, "id"));
			var cache = (System.Collections.IDictionary)Get(All("Nordatro.SoundManager").First(), "audioCache");
			object clip = cache["Voice-" + asset + "-3"];
			return clip == null ? -1f : Get<float>(clip, "StartTime");
		}
	
		// ---------------- Formation ----------------

		/// <summary>
		/// Decks: stand by, load the decks, show them; a slot's tap (weapon_position) lists the weapons; a weapon's tap
		/// (weapon_id) puts it in the slot and sends the decks (setup), then the decks again.
		/// </summary>
		public static void Formation(Game g, bool additive)
		{
			IconAtlas();
			var root = Scenes.SceneRoot("Formation");
			Component manager = Add(root, "Formation.FormationManager");
			object party = Get(manager, "uiCanvas.uiParty");
			Endless(Get(party, "scroll"), "Formation.UI.DeckParts", party, "OnUpdateItem");
			// A deck row's three slots, numbered in the row prefab.
			var deckRow = ((Component)Get(party, "scroll.itemBase")).GetComponent(T("Formation.UI.DeckParts"));
			var slots = (Array)Get(deckRow, "partners");
			var three = Array.CreateInstance(slots.GetType().GetElementType(), 3);
			for (int i = 0; i < 3; i++) { three.SetValue(slots.GetValue(i), i); Set(slots.GetValue(i), "index", i + 1); }
			Set(deckRow, "partners", three);
			// The page dots under the decks: the scene has the first one, the others are cloned from it.
			var point = (Component)Get(party, "point");
			((System.Collections.IList)Get(point, "dotIcons")).Add(Add(Child(point.gameObject, "dot"), typeof(UnityEngine.UI.Image)));
			object weapons = Get(manager, "frontCanvas.weaponList");
			Endless(Get(weapons, "scroll"), "Formation.UI.WeaponItem", weapons, "OnUpdateItem");
			object state = Get(manager, "fsm");
			var fsm = g.Flow((FSMOwner)Get(state, "owner"), "Formation",
				("Standby", new[] { Action("Formation.Task.ActionStandby") }),
				("Load", new[] { Action("Formation.Task.ActionDeck", ("type", "Load")) }),
				("Decks", new[] { Action("Formation.Task.ActionDeck", ("type", "Show")) }),
				("Weapons", new[] { Action("Formation.Task.ActionWeapon") }),
				("Setup", new[] { Action("Formation.Task.ActionSetup") }),
				("Back", new[] { Game.Do(() => { Set(state, "WeaponPosition", 0); Set(state, "WeaponId", 0); }) }));
			FSMState decks = fsm.GetStateWithName("Decks"), list = fsm.GetStateWithName("Weapons");
			decks.outConnections.Clear();
			list.outConnections.Clear();
			decks.AddTransition(Game.When(() => Get<int>(state, "WeaponPosition") > 0), list);
			list.AddTransition(Game.When(() => Get<int>(state, "WeaponId") != 0), fsm.GetStateWithName("Setup"));
			fsm.GetStateWithName("Back").AddTransition(null, decks);
			Scenes.Open(root);
		}
	
		// ---------------- Materia ----------------

		/// <summary>
		/// Materia: stand by, load, the top; its materia button (MateriaList) shows the player's materia, back
		/// (MateriaTop) returns to the top; its grind button (GrindList) loads the materia list; the list's grind
		/// button (GrindConfirm) asks the server what crushing gives; yes (GrindExecute) crushes, the result's close
		/// (GrindClose) goes back to the list.
		/// </summary>
		public static void Materia(Game g, bool additive)
		{
			IconAtlas();
			var root = Scenes.SceneRoot("Materia");
			Component manager = Add(root, "Materia.MateriaManager");
			Rows(Get(manager, "uiCanvas.materiaList.listScroll"), "Materia.UI.MateriaListItem");
			Rows(Get(manager, "uiCanvas.materiaList.gridScroll"), "Materia.UI.MateriaGridItem");
			const string top = "Materia.Task.ActionTop", grind = "Materia.Task.ActionGrind", ev = "Materia.Task.ConditionEvent";
			var fsm = g.Flow((FSMOwner)Get(manager, "fsm.owner"), "Materia",
				("Standby", new[] { Action("Materia.Task.ActionStandby") }),
				("TopLoad", new[] { Action(top, ("type", "Load")) }),
				("Top", new[] { Action(top, ("type", "Show")) }),
				("MateriaLoad", new[] { Action("Materia.Task.ActionMateria", ("type", "Load")) }),
				("Materias", new[] { Action("Materia.Task.ActionMateria", ("type", "Show")) }),
				("GrindLoad", new[] { Action(grind, ("type", "Load")) }),
				("Grind", new[] { Action(grind, ("type", "Select")) }),
				("GrindConfirm", new[] { Action(grind, ("type", "Confirm")) }),
				("GrindExecute", new[] { Action(grind, ("type", "Execute")) }));
			foreach (string s in new[] { "Top", "Materias", "Grind", "GrindConfirm", "GrindExecute" }) fsm.GetStateWithName(s).outConnections.Clear();
			OnEvent(fsm, "Top", "MateriaLoad", ev, "MateriaList");
			OnEvent(fsm, "Materias", "Top", ev, "MateriaTop");
			OnEvent(fsm, "Top", "GrindLoad", ev, "GrindList");
			OnEvent(fsm, "Grind", "GrindConfirm", ev, "GrindConfirm");
			OnEvent(fsm, "GrindConfirm", "GrindExecute", ev, "GrindExecute");
			OnEvent(fsm, "GrindConfirm", "Grind", ev, "GrindClose");
			OnEvent(fsm, "GrindExecute", "Grind", ev, "GrindClose");
			Scenes.Open(root);
		}
	}
}
