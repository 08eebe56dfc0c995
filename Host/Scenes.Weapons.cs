// The start: the builders of the weapon screens' additive scenes (supply, repair, reinforce, items, materia, decks)
// and of the weapon status overlay, each the screen's real manager and its flow of the screen's real tasks; the keys
// of Root's scene switcher that open them; and the home menu's step that loads such a scene by name.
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
		/// <summary>The group's scenes, under the names that the code loads.</summary>
		public static void Register(Dictionary<string, Action<Game, bool>> d)
		{
			d["Supply"] = Supply;
			d["Hospital"] = Hospital;
			d["Blacksmith"] = Blacksmith;
			d["Item"] = Item;
			d["Formation"] = Formation;
			d["Materia"] = Materia;
			d["FormationMenu"] = FormationMenu;
			d["Note"] = Note;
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
			Reinforce(g, root);
			keys.Add(("Reinforce", Action("ReinforceEngine.ReinforceAction")));
			Party(g, root);
			keys.Add(("Party", Action("PartyEngine.PartyAction")));
			ItemList(g, root);
			keys.Add(("ItemList", Action("ItemListEngine.ItemListAction")));
		}

		/// <summary>Adds a transition taken on an event of the scene's EventKey (its ConditionEvent task, as in the graph).</summary>
		static void OnEvent(FSM fsm, string from, string to, string condition, string key)
		{
			FSMState a = fsm.GetStateWithName(from), b = fsm.GetStateWithName(to);
			a.AddTransition(Condition(condition, ("sendKey", key)), b);
		}

		/// <summary>Replaces a state's transitions (but the way back to standby) by one taken when the check holds.</summary>
		static void On(FSM fsm, string from, string to, Func<bool> check)
		{
			FSMState a = fsm.GetStateWithName(from);
			if (!a.outConnections.Any(c => ((FSMConnection)c).condition != null)) a.outConnections.Clear();
			a.AddTransition(Game.When(check), fsm.GetStateWithName(to));
		}

		/// <summary>The way back to Standby (the scene's "Active？" condition) from every other state, as the graph has it.</summary>
		static void Standby(FSM fsm, string condition)
		{
			FSMState standby = fsm.GetStateWithName("Standby");
			foreach (FSMState s in fsm.states.Where(s => s != standby))
				s.outConnections.Insert(0, new FSMConnection { sourceNode = s, targetNode = standby, condition = Condition(condition) });
		}

		/// <summary>
		/// The flow's owner made last among the scene's objects: the scene's lists make their rows on their first
		/// frame, before the flow's first state hides them.
		/// </summary>
		static FSMOwner OwnerLast(object holder, string field = "owner")
		{
			var made = (FSMOwner)Get(holder, field);
			var owner = (FSMOwner)Child(made.transform.parent.gameObject, "FSM").AddComponent(made.GetType());
			Set(holder, field, owner);
			UnityEngine.Object.Destroy(made.gameObject);
			return owner;
		}

		/// <summary>
		/// A paging scroll view (FixedScrollRect) as the scene has it: its endless list (InfiniteScroll) is the
		/// content that it moves, laid out across, and its page changes go to the screen and its page dots.
		/// </summary>
		static void Paging(object rect, object scroll, object screen, object dots)
		{
			var list = (Component)scroll;
			list.transform.SetParent(((Component)rect).transform, false);
			Set(rect, "content", list.transform);
			Set(scroll, "direction", "Horizontal");
			var changed = (UnityEngine.Events.UnityEvent<int>)Get(rect, "onFixedScroll");
			foreach (object target in new[] { screen, dots }.Where(t => t != null))
			{
				var m = target.GetType().GetMethods().First(x => (x.Name == "OnFixedScroll" || x.Name == "OnScrollChange") && x.GetParameters().Length == 1);
				changed.AddListener((UnityEngine.Events.UnityAction<int>)Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction<int>), target, m));
			}
		}

		/// <summary>Page dots (FixedScrollPoint): the scene has the first dot, the others are cloned from it.</summary>
		static object Dots(object point)
		{
			var dots = (Component)point;
			((System.Collections.IList)Get(dots, "dotIcons")).Add(Add(Child(dots.gameObject, "dot"), typeof(UnityEngine.UI.Image)));
			return dots;
		}

		/// <summary>A dialog's rows (a list field): the scene has the first one, under the rows' parent; the others are cloned from it.</summary>
		static void FirstRow(object dialog, string list, string parent, string rowType)
		{
			((System.Collections.IList)Get(dialog, list)).Add(Add(Child(((Component)Get(dialog, parent)).gameObject, "row"), rowType));
		}

		/// <summary>A scroll view's content, the child that the view moves.</summary>
		static void Content(object view)
		{
			var content = Child(((Component)view).gameObject, "Content");
			Set(view, "content", content.transform);
		}

		/// <summary>
		/// A reusing scroll list (Nordatro.ReuseScroll) as the scene has it: a panel with a rect and its scroll view, and its row prefab
		/// that carries the row's class (the list clones the prefab for each row).
		/// </summary>
		public static void Rows(object scroll, string rowType)
		{
			var go = ((Component)scroll).gameObject;
			if (go.GetComponent<RectTransform>() == null) go.AddComponent(typeof(RectTransform));
			Add(go, "UIPanel");
			// Its scroll view sits on the list's own object (the list requires one there).
			var view = (Component)Get(scroll, "scrollView");
			if (view != null && view.gameObject != go)
			{
				UnityEngine.Object.Destroy(view.gameObject);
				Set(scroll, "scrollView", Add(go, "UIScrollView"));
			}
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

		/// <summary>
		/// Supply: stand by, load the decks, show (one page a deck and the weapons in no deck); the menu's supply button
		/// (supply_execute) runs the supply, then the pages again.
		/// </summary>
		public static void Supply(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("Supply");
			Component manager = Add(root, "Supply.SupplyManager");
			object decks = Get(manager, "uiCanvas.deckList");
			Endless(Get(decks, "infiniteScroll"), "Supply.UI.DeckParts", decks, "OnUpdateDeckItem");
			Paging(Get(decks, "fixedScrollRect"), Get(decks, "infiniteScroll"), decks, Dots(Get(manager, "uiCanvas.menu.pagedots")));
			object state = Get(manager, "state");
			var fsm = g.Flow(OwnerLast(state), "Supply",
				("Standby", new[] { Action("Supply.Task.ActionStandby") }),
				("Load", new[] { Action("Supply.Task.ActionLoad") }),
				("Show", new[] { Action("Supply.Task.ActionShow") }),
				("Supply", new[] { Action("Supply.Task.ActionSupply") }));
			On(fsm, "Show", "Supply", () => Get<bool>(state, "SupplyExecute"));
			fsm.GetStateWithName("Supply").AddTransition(null, fsm.GetStateWithName("Show"));
			Standby(fsm, "Supply.Task.ConditionStandby");
			Scenes.Open(root);
		}

		// ---------------- Hospital (repair) ----------------

		/// <summary>
		/// Repair: stand by, load the docks, welcome, show the beds. A bed's tap (Weapons) lists the weapons, back
		/// (dock_sequence 0) shows the beds; a weapon's tap confirms (the carte: Confirm) or puts it in the bed (BedIn:
		/// the repair), then the beds again. A bed's speed repair (Leave) repairs its weapon at once; a locked bed's tap
		/// (Addition) opens it.
		/// </summary>
		public static void Hospital(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("Hospital");
			Component manager = Add(root, "Hospital.HospitalManager");
			Rows(Get(manager, "uiCanvas.bedList.reuseScroll"), "Hospital.UI.BedItem");
			Rows(Get(manager, "uiCanvas.weaponList.reuseScroll"), "Hospital.UI.WeaponItem");
			// A bed's curtain closes as it is shown (its controller's first state).
			var curtain = (Component)Get(((GameObject)Get(manager, "uiCanvas.bedList.reuseScroll.itemBase")).GetComponent(T("Hospital.UI.BedItem")), "curtainAnimator");
			curtain.gameObject.AddComponent<EntryState>().state = "Close";
			const string bed = "Hospital.Task.ActionBed", repair = "Hospital.Task.ActionRepair", ev = "Hospital.Task.ConditionEvent";
			object state = Get(manager, "state");
			var fsm = g.Flow((FSMOwner)Get(state, "owner"), "Hospital",
				("Standby", new[] { Action("Hospital.Task.ActionStandby") }),
				("Load", new[] { Action(bed, ("state", "Load")) }),
				("Welcome", new[] { Action(bed, ("state", "Welcome")) }),
				("Beds", new[] { Action(bed, ("state", "Show")) }));
			fsm.AddState("Weapons", Action("Hospital.Task.ActionWeapon"));
			fsm.AddState("Confirm", Action(repair, ("type", "Confirm")));
			fsm.AddState("Repair", Action(repair, ("type", "Execute")));
			fsm.AddState("Refresh", Action(bed, ("state", "Refresh")));
			fsm.AddState("Addition", Action(bed, ("state", "Addition")));
			fsm.GetStateWithName("Beds").outConnections.Clear();
			OnEvent(fsm, "Beds", "Weapons", ev, "Weapons");
			OnEvent(fsm, "Beds", "Repair", ev, "Leave");
			OnEvent(fsm, "Beds", "Addition", ev, "Addition");
			OnEvent(fsm, "Weapons", "Confirm", ev, "Confirm");
			OnEvent(fsm, "Weapons", "Repair", ev, "BedIn");
			On(fsm, "Weapons", "Beds", () => Get<int>(state, "DockSequence") == 0);
			OnEvent(fsm, "Confirm", "Repair", ev, "BedIn");
			On(fsm, "Confirm", "Weapons", () => Get<int>(state, "UserWeaponId") == 0);
			fsm.GetStateWithName("Repair").AddTransition(null, fsm.GetStateWithName("Refresh"));
			fsm.GetStateWithName("Refresh").AddTransition(null, fsm.GetStateWithName("Beds"));
			fsm.GetStateWithName("Addition").AddTransition(null, fsm.GetStateWithName("Beds"));
			Standby(fsm, "Hospital.Task.ConditionStandby");
			Scenes.Open(root);
		}
	
		// ---------------- Blacksmith (reinforce, remodel) ----------------

		/// <summary>
		/// Reinforce and remodel: stand by, load the weapons, the weapon list of the work the menu asked for; a weapon's
		/// tap (weapon_id) sets up its reinforce or remodel screen; there submit (up_level, recipe_id) reinforces or
		/// evolves, then the screen again; the work's switch (work_type) swaps the screens; change or back (weapon_id 0)
		/// goes back to the weapon list.
		/// </summary>
		public static void Blacksmith(Game g, bool additive)
		{
			IconAtlas();
			var root = Scenes.SceneRoot("Blacksmith");
			Component manager = Add(root, "Blacksmith.BlacksmithManager");
			// Its two canvases (the effects take their sorting from the canvas above them).
			foreach (string canvas in new[] { "uiCanvas", "frontCanvas" }) ((Component)Get(manager, canvas)).gameObject.AddComponent<Canvas>();
			object weapons = Get(manager, "uiCanvas.uiWeapon");
			Endless(Get(weapons, "scroll"), "Blacksmith.WeaponItem", weapons, "OnUpdateItem");
			object state = Get(manager, "state");
			const string weapon = "Blacksmith.Task.ActionWeapon", reinforce = "Blacksmith.Task.ActionReinforce", remodel = "Blacksmith.Task.ActinoRemodel";
			var fsm = g.Flow(OwnerLast(state), "Blacksmith",
				("Standby", new[] { Action("Blacksmith.Task.ActionStandby") }),
				("Load", new[] { Action(weapon, ("type", "Load")) }));
			foreach (string work in new[] { "Reinforce", "Remodel" })
			{
				string task = work == "Reinforce" ? reinforce : remodel;
				fsm.AddState(work + "Weapons", Action(weapon, ("type", work)));
				fsm.AddState(work + "Setup", Action(task, ("type", "Setup")));
				fsm.AddState(work, Action(task, ("type", "Show")));
				fsm.AddState(work + "Submit", Action(task, ("type", "Submit")));
				fsm.AddState(work + "Switch", Action(task, ("type", "Switch")));
			}
			FSMState load = fsm.GetStateWithName("Load");
			load.outConnections.Clear();
			Func<string, object> value = name => Get(state, name);
			foreach (string work in new[] { "Reinforce", "Remodel" })
			{
				string other = work == "Reinforce" ? "Remodel" : "Reinforce", chosen = work == "Reinforce" ? "UpLevel" : "RecipeId";
				On(fsm, "Load", work + "Weapons", () => load.status.ToString() != "Running" && value("WorkType").ToString() == work);
				On(fsm, work + "Weapons", work + "Setup", () => (int)value("WeaponId") != 0);
				fsm.GetStateWithName(work + "Setup").AddTransition(null, fsm.GetStateWithName(work));
				On(fsm, work, work + "Submit", () => (int)value(chosen) > 0);
				On(fsm, work, work + "Weapons", () => (int)value("WeaponId") == 0);
				On(fsm, work, other + "Switch", () => value("WorkType").ToString() == other);
				fsm.GetStateWithName(work + "Submit").AddTransition(null, fsm.GetStateWithName(work));
				fsm.GetStateWithName(work + "Switch").AddTransition(null, fsm.GetStateWithName(work));
			}
			Standby(fsm, "Blacksmith.Task.ConditionStandby");
			Scenes.Open(root);
		}

		/// <summary>
		/// An animator's first state, played each time its object is shown: the state that its controller (an asset
		/// that the engine's stand-in lacks) enters first.
		/// </summary>
		class EntryState : MonoBehaviour
		{
			public string state;

			void OnEnable() { GetComponent<Animator>().Play(state); }
		}

		// ---------------- Item ----------------

		/// <summary>
		/// Items: stand by, load the items, the item list. An item's use button (use_item_id) loads the weapons it fits;
		/// a weapon's tap (user_weapon_id) asks how many; the answer (use_quantity) uses them; back (use_item_id 0)
		/// goes back to the items. An item's make button (gen_item_id) asks how many to make; the answer
		/// (gen_quantity) makes them; the result closed (gen_item_id 0), the items again.
		/// </summary>
		public static void Item(Game g, bool additive)
		{
			IconAtlas();
			var root = Scenes.SceneRoot("Item");
			Component manager = Add(root, "Item.ItemManager");
			Rows(Get(manager, "uiCanvas.itemList.listScroll"), "Item.UI.ItemListParts");
			Rows(Get(manager, "uiCanvas.itemList.gridScroll"), "Item.UI.ItemGridParts");
			Rows(Get(manager, "uiCanvas.weaponList.reuseScroll"), "Item.UI.WeaponItem");
			FirstRow(Get(manager, "frontCanvas.itemGenerate"), "items", "itemFlame", "Item.UI.ItemQuantity");
			object state = Get(manager, "fsm");
			const string item = "Item.Task.ActionItem", weapon = "Item.Task.ActionWeapon", generate = "Item.Task.ActionGenerate";
			var fsm = g.Flow((FSMOwner)Get(state, "owner"), "Item",
				("Standby", new[] { Action("Item.Task.ActionStandby") }),
				("Load", new[] { Action(item, ("type", "Load")) }),
				("Items", new[] { Action(item, ("type", "List")) }));
			fsm.AddState("WeaponLoad", Action(weapon, ("type", "Load")));
			fsm.AddState("Weapons", Action(weapon, ("type", "List")));
			fsm.AddState("Confirm", Action(weapon, ("type", "Confirm")));
			fsm.AddState("Use", Action(weapon, ("type", "Success")));
			fsm.AddState("Generate", Action(generate, ("type", "Confirm")));
			fsm.AddState("Make", Action(generate, ("type", "Submit")));
			Func<string, int> value = name => Get<int>(state, name);
			FSMState make = fsm.GetStateWithName("Make");
			On(fsm, "Items", "WeaponLoad", () => value("UseItemId") != 0);
			On(fsm, "Items", "Generate", () => value("GenItemId") != 0);
			fsm.GetStateWithName("WeaponLoad").AddTransition(null, fsm.GetStateWithName("Weapons"));
			On(fsm, "Weapons", "Confirm", () => value("UserWeaponId") != 0);
			On(fsm, "Weapons", "Items", () => value("UseItemId") == 0);
			On(fsm, "Confirm", "Use", () => value("UseQuantity") > 0);
			On(fsm, "Confirm", "Weapons", () => value("UserWeaponId") == 0);
			On(fsm, "Use", "Weapons", () => value("UserWeaponId") == 0);
			On(fsm, "Generate", "Make", () => value("GenQuantity") > 0);
			On(fsm, "Generate", "Items", () => value("GenItemId") == 0);
			On(fsm, "Make", "Items", () => make.status.ToString() != "Running" && value("GenItemId") == 0);
			Standby(fsm, "Item.Task.ConditionStandby");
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
		/// Decks: stand by, load the decks, show them; a slot's weapon or soul tap (weapon_position, job_position) lists
		/// the weapons or souls, back (the position 0) shows the decks again; a weapon's or soul's tap (weapon_id,
		/// job_id) puts it in the slot and sends the decks (setup), then the decks again.
		/// </summary>
		public static void Formation(Game g, bool additive)
		{
			IconAtlas();
			var root = Scenes.SceneRoot("Formation");
			Component manager = Add(root, "Formation.FormationManager");
			object party = Get(manager, "uiCanvas.uiParty");
			Endless(Get(party, "scroll"), "Formation.UI.DeckParts", party, "OnUpdateItem");
			Paging(Get(party, "rect"), Get(party, "scroll"), party, Dots(Get(party, "point")));
			// A deck row's three slots, numbered in the row prefab.
			var deckRow = ((Component)Get(party, "scroll.itemBase")).GetComponent(T("Formation.UI.DeckParts"));
			var slots = (Array)Get(deckRow, "partners");
			var three = Array.CreateInstance(slots.GetType().GetElementType(), 3);
			for (int i = 0; i < 3; i++) { three.SetValue(slots.GetValue(i), i); Set(slots.GetValue(i), "index", i + 1); }
			Set(deckRow, "partners", three);
			object weapons = Get(manager, "frontCanvas.weaponList");
			Endless(Get(weapons, "scroll"), "Formation.UI.WeaponItem", weapons, "OnUpdateItem");
			object jobs = Get(manager, "frontCanvas.jobList");
			Endless(Get(jobs, "scroll"), "Formation.UI.JobItem", jobs, "OnUpdateItem");
			object state = Get(manager, "fsm");
			var fsm = g.Flow(OwnerLast(state), "Formation",
				("Standby", new[] { Action("Formation.Task.ActionStandby") }),
				("Load", new[] { Action("Formation.Task.ActionDeck", ("type", "Load")) }),
				("Decks", new[] { Action("Formation.Task.ActionDeck", ("type", "Show")) }),
				("Weapons", new[] { Action("Formation.Task.ActionWeapon") }),
				("Jobs", new[] { Action("Formation.Task.ActionJob") }),
				("Setup", new[] { Action("Formation.Task.ActionSetup") }));
			Func<string, int> value = name => Get<int>(state, name);
			On(fsm, "Decks", "Weapons", () => value("WeaponPosition") > 0);
			On(fsm, "Decks", "Jobs", () => value("JobPosition") > 0);
			On(fsm, "Weapons", "Setup", () => value("WeaponId") != 0);
			On(fsm, "Weapons", "Decks", () => value("WeaponPosition") == 0);
			On(fsm, "Jobs", "Setup", () => value("JobId") != 0);
			On(fsm, "Jobs", "Decks", () => value("JobPosition") == 0);
			fsm.GetStateWithName("Setup").AddTransition(null, fsm.GetStateWithName("Decks"));
			Standby(fsm, "Formation.Task.ConditionStandby");
			Scenes.Open(root);
		}
	
		// ---------------- Materia ----------------

		/// <summary>
		/// Materia: stand by, load, the top (or, opened from the decks, the weapons); the top's buttons (their events)
		/// open the weapons, the materia, the fusion, the recipes and the grind, or take every materia off.
		/// Weapons: a weapon's tap (weapon_id) shows its slots; a filled slot's tap (slot_remove) takes its materia off,
		/// an empty one's (slot_number) lists the materia, whose tap (user_material_id) puts it there. Materia: a
		/// materia's tap lists the weapons, a weapon's tap shows its slots, an empty slot's tap puts the materia there.
		/// A long press on a materia (lock_user_material_id) protects it or stops protecting it. Fusion: a base
		/// materia's tap (user_material_id) shows what it can take in, the fusion button confirms (FusionConfirm), yes
		/// fuses (FusionExecute), the result closed (FusionClose) shows the base again. Recipes: a recipe's tap
		/// (recipe_id) confirms, yes (RecipeCreation) makes it. Grind: the list's grind button asks what crushing gives
		/// (GrindConfirm), yes crushes (GrindExecute), the result's close (GrindClose) goes back to the list. Back
		/// (MateriaTop, or the id 0) goes back a step.
		/// </summary>
		public static void Materia(Game g, bool additive)
		{
			IconAtlas();
			var root = Scenes.SceneRoot("Materia");
			Component manager = Add(root, "Materia.MateriaManager");
			Rows(Get(manager, "uiCanvas.materiaList.listScroll"), "Materia.UI.MateriaListItem");
			Rows(Get(manager, "uiCanvas.materiaList.gridScroll"), "Materia.UI.MateriaGridItem");
			Rows(Get(manager, "uiCanvas.weaponList.reuseScroll"), "Materia.UI.WeaponItem");
			Rows(Get(manager, "uiCanvas.recipeList.reuseScroll"), "Materia.UI.RecipeItem");
			Rows(Get(manager, "uiCanvas.materiaFusion.reuseScroll"), "Materia.UI.MateriaGridItem");
			// The fusion's rows list the materia to fuse in (their list type set in the row prefab).
			Set(((GameObject)Get(manager, "uiCanvas.materiaFusion.reuseScroll.itemBase")).GetComponent(T("Materia.UI.MateriaGridItem")), "listType", "Slave");
			FirstRow(Get(manager, "uiFront.recipeConfirm"), "items", "itemFlame", "Materia.UI.ItemQuantity");
			FirstRow(Get(manager, "uiFront.fusionConfirm"), "materiaIcons", "materiaBase", "Materia.UI.GrindMateriaIcon");
			FirstRow(Get(manager, "uiFront.grindConfirm"), "materiaIcons", "materiaBase", "Materia.UI.GrindMateriaIcon");
			FirstRow(Get(manager, "uiFront.grindConfirm"), "itemIcons", "itemBase", "Materia.UI.GrindItemIcon");
			FirstRow(Get(manager, "uiFront.grindResult"), "itemIcons", "itemBase", "Materia.UI.GrindItemIcon");
			// The message popup starts hidden (the standby hides the other dialogs).
			((Component)Get(manager, "uiFront.popupMessage")).gameObject.SetActive(false);
			// The slot window's slots: a slot's tap goes to the window (its onClick, set in the editor, passes the slot).
			object equip = Get(manager, "uiFront.materiaSlot.materiaEquip");
			foreach (Component item in (Array)Get(equip, "items"))
			{
				// Deeper than the first fill reaches: the slot's three faces and their parts.
				Wire(item);
				foreach (string face in new[] { "listParts", "selectParts", "equipParts" }) Wire(Get(item, face));
				((UnityEngine.Events.UnityEvent)Get(item, "onClick")).AddListener(() => Call(equip, "ClickEvent", item));
			}
			object state = Get(manager, "fsm");
			const string top = "Materia.Task.ActionTop", weapon = "Materia.Task.ActionWeapon", slot = "Materia.Task.ActionSlot", materia = "Materia.Task.ActionMateria",
				fusion = "Materia.Task.ActionFusion", recipe = "Materia.Task.ActionRecipe", grind = "Materia.Task.ActionGrind", ev = "Materia.Task.ConditionEvent";
			var fsm = g.Flow((FSMOwner)Get(state, "owner"), "Materia",
				("Standby", new[] { Action("Materia.Task.ActionStandby") }),
				("TopLoad", new[] { Action(top, ("type", "Load")) }),
				("Top", new[] { Action(top, ("type", "Show")) }));
			foreach (var st in new (string name, string task, string type)[] {
				("SlotClear", slot, "Clear"),
				("WeaponLoad", weapon, "Load"), ("Weapons", weapon, "Show"), ("Slots", slot, "Show"), ("SlotRemove", slot, "Remove"),
				("SlotMateriaLoad", materia, "Load"), ("SlotMaterias", materia, "Show"), ("SlotEquip", slot, "Equip"),
				("MateriaLoad", materia, "Load"), ("Materias", materia, "Show"), ("MateriaWeaponLoad", weapon, "Load"), ("MateriaWeapons", weapon, "Show"), ("Replace", "Materia.Task.ActionReplace", "Show"),
				("ReplaceRemove", slot, "Remove"), ("WeaponEquip", weapon, "Equip"), ("Lock", materia, "Lock"),
				("FusionLoad", fusion, "Load"), ("FusionMaster", fusion, "Master"), ("FusionGrowth", fusion, "Growth"), ("FusionSlave", fusion, "Slave"),
				("FusionConfirm", fusion, "Confirm"), ("FusionExecute", fusion, "Execute"),
				("RecipeLoad", recipe, "Load"), ("Recipes", recipe, "List"), ("RecipeConfirm", recipe, "Confirm"), ("RecipeCreation", recipe, "Creation"),
				("GrindLoad", grind, "Load"), ("Grind", grind, "Select"), ("GrindConfirm", grind, "Confirm"), ("GrindExecute", grind, "Execute") })
				fsm.AddState(st.name, Action(st.task, ("type", st.type)));
			Func<string, int> value = name => Get<int>(state, name);
			Action<string, string> then = (from, to) => fsm.GetStateWithName(from).AddTransition(null, fsm.GetStateWithName(to));
			Action<string, string, string> on = (from, to, key) => OnEvent(fsm, from, to, ev, key);
			// The top and its buttons; opened from the decks, the load goes straight to the weapons.
			fsm.GetStateWithName("Top").outConnections.Clear();
			on("TopLoad", "WeaponLoad", "WeaponList");
			foreach (var b in new[] { ("WeaponList", "WeaponLoad"), ("MateriaList", "MateriaLoad"), ("FusionList", "FusionLoad"), ("RecipeList", "RecipeLoad"), ("GrindList", "GrindLoad"), ("SlotClear", "SlotClear") })
				on("Top", b.Item2, b.Item1);
			then("SlotClear", "Top");
			// Weapons first: a weapon's slots, a filled slot emptied, an empty one filled from the materia list; the
			// weapons again (their slots shown again while a weapon is picked).
			then("WeaponLoad", "Weapons");
			On(fsm, "Weapons", "Slots", () => value("WeaponId") > 0);
			on("Weapons", "Top", "MateriaTop");
			On(fsm, "Slots", "SlotRemove", () => value("SlotRemove") > 0);
			On(fsm, "Slots", "SlotMateriaLoad", () => value("SlotNumber") > 0);
			On(fsm, "Slots", "Weapons", () => value("WeaponId") == 0);
			then("SlotRemove", "Slots");
			then("SlotMateriaLoad", "SlotMaterias");
			On(fsm, "SlotMaterias", "SlotEquip", () => value("UserMaterialId") > 0);
			On(fsm, "SlotMaterias", "Weapons", () => value("SlotNumber") == 0);
			On(fsm, "SlotEquip", "Weapons", () => value("SlotNumber") == 0);
			On(fsm, "SlotEquip", "SlotMaterias", () => value("UserMaterialId") == 0);
			// Materia first: a materia's weapon, its slots, an empty one filled, a filled one emptied.
			then("MateriaLoad", "Materias");
			On(fsm, "Materias", "MateriaWeaponLoad", () => value("UserMaterialId") > 0);
			then("MateriaWeaponLoad", "MateriaWeapons");
			on("Materias", "Top", "MateriaTop");
			On(fsm, "MateriaWeapons", "Replace", () => value("WeaponId") > 0);
			On(fsm, "MateriaWeapons", "Materias", () => value("UserMaterialId") == 0);
			On(fsm, "Replace", "WeaponEquip", () => value("SlotNumber") > 0);
			On(fsm, "Replace", "ReplaceRemove", () => value("SlotRemove") > 0);
			On(fsm, "Replace", "MateriaWeapons", () => value("WeaponId") == 0);
			then("ReplaceRemove", "Replace");
			On(fsm, "WeaponEquip", "Materias", () => value("UserMaterialId") == 0);
			On(fsm, "WeaponEquip", "Replace", () => value("SlotNumber") == 0);
			// A long press on a materia in a list protects it; the message closed, the list again.
			foreach (string list in new[] { "Materias", "SlotMaterias", "FusionMaster", "FusionSlave", "Grind" })
				On(fsm, list, "Lock", () => value("LockUserMateriaId") > 0);
			FSMState lockState = fsm.GetStateWithName("Lock");
			foreach (string list in new[] { "Materias", "SlotMaterias", "FusionMaster", "FusionSlave", "Grind" })
			{
				FSMState back = fsm.GetStateWithName(list);
				lockState.AddTransition(Game.When(() => value("LockUserMateriaId") == 0 && fsm.previousState == back), back);
			}
			// Fusion.
			then("FusionLoad", "FusionMaster");
			On(fsm, "FusionMaster", "FusionGrowth", () => value("UserMaterialId") > 0);
			on("FusionMaster", "Top", "MateriaTop");
			then("FusionGrowth", "FusionSlave");
			on("FusionSlave", "FusionConfirm", "FusionConfirm");
			On(fsm, "FusionSlave", "FusionMaster", () => value("UserMaterialId") == 0);
			on("FusionConfirm", "FusionExecute", "FusionExecute");
			on("FusionConfirm", "FusionSlave", "FusionClose");
			on("FusionExecute", "FusionGrowth", "FusionClose");
			// Recipes.
			then("RecipeLoad", "Recipes");
			On(fsm, "Recipes", "RecipeConfirm", () => value("RecipeId") > 0);
			on("Recipes", "Top", "MateriaTop");
			on("RecipeConfirm", "RecipeCreation", "RecipeCreation");
			On(fsm, "RecipeConfirm", "Recipes", () => value("RecipeId") == 0);
			On(fsm, "RecipeCreation", "Recipes", () => value("RecipeId") == 0);
			// Grind.
			then("GrindLoad", "Grind");
			on("Grind", "GrindConfirm", "GrindConfirm");
			on("Grind", "Top", "MateriaTop");
			on("GrindConfirm", "GrindExecute", "GrindExecute");
			on("GrindConfirm", "Grind", "GrindClose");
			on("GrindExecute", "Grind", "GrindClose");
			Standby(fsm, "Materia.Task.ConditionStandby");
			// The materia icons' loads, run beside the screen's states.
			g.Flow((FSMOwner)Child(root, "AssetLoad").AddComponent(typeof(FSMOwner)), "MateriaAsset", ("AssetLoad", new[] { Action("Materia.Task.ActionAsset") }));
			Scenes.Open(root);
		}
	}
}
