// The start: the builders of the battle group's scenes (quests and battle, event quests, multiplayer rooms,
// area battle, hunts). Each creates the scene's real root classes, their serialized references filled as
// the editor would have them, and runs the scene's real tasks in the order of its flow; where the flow
// waits for the player, the transition waits for the event that the UI sends.
using System;
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class ScenesBattle
	{
		/// <summary>The group's scenes, under the names that the code loads.</summary>
		public static void Register(Dictionary<string, Action<Game, bool>> d)
		{
			d["Battle"] = Battle;
			d["WarRoom"] = ScenesRooms.WarRoom;
			d["EventVenue"] = EventVenue;
		}

		/// <summary>The group's screens that are part of Root, and the keys of Root's scene switcher with their tasks.</summary>
		public static void InRoot(Game g, GameObject root, List<(string key, ActionTask task)> keys)
		{
			Quest(g, Child(root, "Quest"));
			keys.Add(("Quest", Action("QuestEngine.QuestAction")));
			// The tutorial's quest select (SceneStartAction sets the quest screen's area page, then sends Tutorial).
			keys.Add(("Tutorial", Action("QuestEngine.QuestAction")));
			EventQuest(g, Child(root, "EventQuest"));
			keys.Add(("EventQuest", Action("EventQuestEngine.EventQuestAction")));
			Mission(g, Child(root, "Mission"));
			keys.Add(("Mission", Action("MissionEngine.MissionAction")));
			ScenesRooms.AreaBattle(g, root);
			keys.Add(("AreaBattle", Action("AreaBattle.AreaBattleAction")));
			// The home's multi quest buttons set the fields of the multi quest screen of Root (MultiQuestSceneManager).
			ScenesRooms.MultiQuest(g, root);
			keys.Add(("MultiQuest", Action("MultiQuestEngine.MultiQuestAction")));
		}

		/// <summary>Makes the state wait for the named event (sent by the UI) instead of going on at once.</summary>
		static void OnEvent(FSM fsm, string state, ConditionTask condition)
		{
			FSMState s = fsm.GetStateWithName(state);
			FSMState next = (FSMState)s.outConnections[0].targetNode;
			s.outConnections.Clear();
			s.AddTransition(condition, next);
		}

		/// <summary>Adds the states, each going on to the next once its tasks have ended (the first is entered by a transition of its own).</summary>
		static void Steps(FSM fsm, params (string state, ActionTask[] tasks)[] states)
		{
			FSMState last = null;
			foreach (var s in states)
			{
				FSMState st = fsm.GetStateWithName(s.state) ?? fsm.AddState(s.state, s.tasks);
				if (last != null) last.AddTransition(null, st);
				last = st;
			}
		}

		/// <summary>The screen's events: from a state to another on the key (the event condition class with its key field set).</summary>
		static Action<string, string, string> Events(FSM fsm, string condition, string field)
		{
			return (from, key, to) => fsm.GetStateWithName(from).AddTransition(Condition(condition, (field, key)), fsm.GetStateWithName(to));
		}

		/// <summary>Every state but the wait goes back to it once the condition holds (Root has switched to another screen).</summary>
		static void Back(FSM fsm, string wait, Func<ConditionTask> condition)
		{
			FSMState w = fsm.GetStateWithName(wait);
			foreach (FSMState s in fsm.states.Where(s => s != w)) s.outConnections.Insert(0, new FSMConnection { sourceNode = s, targetNode = w, condition = condition() });
		}

		/// <summary>The deck list's row prefab: a deck (PartySelect), a drag on whose long-tap areas scrolls the list.</summary>
		static void DeckPrefab(object scroll, string field)
		{
			Component deck = PrefabOf(scroll, field, "Nordatro.UI.PartySelect");
			foreach (string taps in new[] { "weaponLongTaps", "partnerLongTaps" })
				foreach (Component tap in (Array)Get(deck, taps)) Add(tap.gameObject, "UIDragScrollView");
			DamageEffects(deck);
		}

		/// <summary>A deck's weapon statuses: the effect that a damaged weapon's status clones (its damageEffect prefab) is an animated sprite.</summary>
		internal static void DamageEffects(Component deck)
		{
			foreach (Component status in (Array)Get(deck, "statuses"))
			{
				var effect = (GameObject)Get(status, "damageEffect.prefab");
				effect.AddComponent<SpriteRenderer>();
				effect.AddComponent<Animator>();
			}
		}

		/// <summary>A scroll view prefab's parts that sit on one object as the prefab holds them (its scroll view and panel on its root; its grid, wrap and centring together).</summary>
		static void Gather(Component view, GameObject on, params string[] fields)
		{
			foreach (string field in fields)
			{
				Type type = Get(view, field).GetType();
				Unset(view, field);
				Set(view, field, Add(on, type));
			}
		}

		// ---------------- Quest ----------------

		/// <summary>
		/// The quest screen, part of Root: waits until Root's Quest (or Tutorial) task starts its load, then opens
		/// the area list (the area page or a new area) or the dungeon list of the area the player is in. The area
		/// list: the player's areas and the world map loaded and set up; an area (AreaParts sends AreaMove) is moved
		/// to under the white mask, its dungeons and quests loaded. The dungeon list: a quest (QuestParts sends
		/// Preparation) loads the decks; the entry button (Preparation sends Entry) enters: the code loads Battle.
		/// The back buttons go from the dungeon list to the areas (AreaList) and from the areas or the preparation
		/// to the dungeons (DungeonList); each state goes back to the wait once Root switches away (ConditionEnd).
		/// </summary>
		public static void Quest(Game g, GameObject root)
		{
			Scenes.Lasting(g);
			IconAtlas();
			Component scene = Add(root, "QuestEngine.QuestScene");
			var owner = OwnerOf((Component)Get(scene, "questState"));
			Rects(root);
			// The area panel fades out as a group.
			((Component)Get(scene, "selectArea.areaFade")).gameObject.AddComponent<CanvasGroup>();
			Component ui = (Component)Get(scene, "uiCanvas");
			Component areaScroll = PrefabOf(Get(ui, "Area"), "scrollPrefab", "QuestEngine.UI.AreaScroll");
			PrefabOf(areaScroll, "partsPrefab", "QuestEngine.UI.AreaParts");
			Component dungeonScroll = PrefabOf(Get(ui, "Dungeon"), "scrollParts", "QuestEngine.UI.DungeonScroll");
			Component dungeonParts = PrefabOf(dungeonScroll, "partsPrefab", "QuestEngine.UI.DungeonParts");
			Component questScroll = PrefabOf(dungeonParts, "scrollParts", "QuestEngine.UI.QuestScroll");
			PrefabOf(questScroll, "partsPrefab", "QuestEngine.UI.QuestParts");
			Unset(Get(ui, "Area"), "scroll");
			Unset(Get(ui, "Dungeon"), "scroll");
			Unset(Get(ui, "Preparation"), "scroll");
			// The difficulty buttons: normal, hard, lunatic.
			var levels = (Array)Get(Get(ui, "Preparation"), "levelSelects");
			for (int i = 0; i < levels.Length; i++) Set(levels.GetValue(i), "type", Math.Min(i + 1, 3));
			Component deckScroll = PrefabOf(Get(ui, "Preparation"), "scrollViewPrefab", "QuestEngine.UI.DeckScroll");
			// The page dots under the lists.
			foreach (Component dots in root.GetComponentsInChildren(T("Nordatro.UI.ScrollPosition"), true)) PrefabOf(dots, "prefab", "Nordatro.UI.ScrollDot");
			DeckPrefab(deckScroll, "deckPartsPrefab");
			string task = "QuestEngine.Task.";
			var fsm = g.Flow(owner, "Quest",
				("Wait", new[] { Action(task + "ActionWait") }),
				("AreaLoad", new[] { Action(task + "ActionAreaLoad") }),
				("AreaSetup", new[] { Action(task + "ActionAreaSetup") }),
				("LoadFinish", new[] { Action(task + "ActionLoadFinish") }),
				("AreaList", new[] { Action(task + "ActionAreaList") }));
			Steps(fsm, ("AreaMove", new[] { Action(task + "ActionAreaMove", ("type", "Start")) }),
				("MaskClose", new[] { Action(task + "ActionWhiteMask", ("type", "Close")) }),
				("DungeonLoad", new[] { Action(task + "ActionDungeonLoad") }),
				("DungeonSetup", new[] { Action(task + "ActionDungeonSetup") }),
				("DungeonLoadFinish", new[] { Action(task + "ActionLoadFinish") }),
				("AreaMoveFinish", new[] { Action(task + "ActionAreaMove", ("type", "Finish")) }),
				("MaskOpen", new[] { Action(task + "ActionWhiteMask", ("type", "Open")) }),
				("DungeonList", new[] { Action(task + "ActionDungeonList") }));
			Steps(fsm, ("PreparationLoad", new[] { Action(task + "ActionPreparationLoad") }),
				("PreparationSetup", new[] { Action(task + "ActionPreparationSetup") }),
				("Preparation", new[] { Action(task + "ActionPreparation") }));
			fsm.AddState("Entry", Action(task + "ActionEntry"));
			// The wait goes on only on its own event (ActionWait sends AreaList or DungeonList once the load starts).
			fsm.GetStateWithName("Wait").outConnections.Clear();
			var on = Events(fsm, task + "ConditionEvent", "eventKey");
			on("Wait", "AreaList", "AreaLoad");
			on("Wait", "DungeonList", "DungeonLoad");
			on("AreaList", "AreaMove", "AreaMove");
			on("AreaList", "DungeonList", "DungeonList");
			on("DungeonList", "AreaList", "AreaSetup");
			on("DungeonList", "Preparation", "PreparationLoad");
			on("Preparation", "DungeonList", "DungeonList");
			on("Preparation", "Entry", "Entry");
			Back(fsm, "Wait", () => Condition(task + "ConditionEnd"));
			Scenes.Open(root);
		}

		// ---------------- EventQuest ----------------

		/// <summary>
		/// The event quest screen, part of Root: waits until Root's EventQuest task starts its load, then the event
		/// areas and the world map are loaded and the event list set up. An event tapped (EventParts): a locked one
		/// with a medal price asks to unlock it (UnlockConfirm: the unlock popup, whose submit opens the area and
		/// reloads the list, UnlockSubmit, or cancel, UnlockCancel); an open one is moved to (QuestList: the area
		/// moved to, its dungeon and quests loaded), then a quest (QuestParts sends Preparation) loads the decks and
		/// the entry (Entry) enters: the code loads Battle. The schedule button shows the event schedules
		/// (AdventList), the map button the dungeon map (DungeonMap); the back buttons go from the quests or the
		/// schedules to the event list (DungeonList) and from the preparation to the quests (QuestList). Each state
		/// goes back to the wait once Root switches away (ConditionEnd).
		/// </summary>
		public static void EventQuest(Game g, GameObject root)
		{
			Scenes.Lasting(g);
			IconAtlas();
			Component scene = Add(root, "EventQuestEngine.EventQuestScene");
			var owner = OwnerOf((Component)Get(scene, "state"));
			Rects(root);
			Component ui = (Component)Get(scene, "uiCanvas");
			foreach (string list in new[] { "adventList", "eventList", "questList" }) Unset(Get(ui, list), "scroll");
			Unset(Get(ui, "preparation"), "scroll");
			Component advents = PrefabOf(Get(ui, "adventList"), "scrollViewPrefab", "EventQuestEngine.UI.AdventScrollView");
			PrefabOf(advents, "eventPartsPrefab", "EventQuestEngine.UI.AdventParts");
			Component events = PrefabOf(Get(ui, "eventList"), "scrollViewPrefab", "EventQuestEngine.UI.EventScrollView");
			PrefabOf(events, "eventPartsPrefab", "EventQuestEngine.UI.EventParts");
			Component quests = PrefabOf(Get(ui, "questList"), "scrollViewPrefab", "EventQuestEngine.UI.QuestScrollView");
			PrefabOf(quests, "questPartsPrefab", "EventQuestEngine.UI.QuestParts");
			// The difficulty buttons: normal, hard, lunatic.
			var levels = (Array)Get(Get(ui, "preparation"), "levelSelects");
			for (int i = 0; i < levels.Length; i++) Set(levels.GetValue(i), "type", Math.Min(i + 1, 3));
			Component decks = PrefabOf(Get(ui, "preparation"), "scrollViewPrefab", "EventQuestEngine.UI.DeckScrollView");
			DeckPrefab(decks, "deckPartsPrefab");
			foreach (Component dots in root.GetComponentsInChildren(T("Nordatro.UI.ScrollPosition"), true)) PrefabOf(dots, "prefab", "Nordatro.UI.ScrollDot");
			// The selection tween: the event list fades as a group, the picked event is lifted onto the list's
			// holder, the list's particle plays and the receiver's white mask fades in.
			object select = Get(scene, "selectTween"), eventList = Get(ui, "eventList");
			Set(select, "listFade", ((Component)Get(eventList, "listFade")).transform);
			Set(select, "selectItem", Get(eventList, "selectEvent"));
			Set(select, "particle", ((Component)Get(eventList, "selectParticle")).transform);
			Set(select, "whiteMask", Get(ui, "receiver.whiteMask.image"));
			string task = "EventQuestEngine.Task.";
			var fsm = g.Flow(owner, "EventQuest",
				("Wait", new[] { Action(task + "ActionWait") }),
				("AreaLoad", new[] { Action(task + "ActionAreaLoad") }),
				("AreaSetup", new[] { Action(task + "ActionAreaSetup") }),
				("LoadFinish", new[] { Action(task + "ActionLoadFinish") }),
				("AreaList", new[] { Action(task + "ActionAreaList") }));
			Steps(fsm, ("AreaMove", new[] { Action(task + "ActionAreaMove", ("type", "Start")) }),
				("QuestLoad", new[] { Action(task + "ActionQuestLoad") }),
				("QuestSetup", new[] { Action(task + "ActionQuestSetup") }),
				("AreaMoveEnd", new[] { Action(task + "ActionAreaMove", ("type", "End")) }),
				("QuestList", new[] { Action(task + "ActionQuestList") }));
			Steps(fsm, ("PreparationLoad", new[] { Action(task + "ActionPreparationLoad") }),
				("PreparationSetup", new[] { Action(task + "ActionPreparationSetup") }),
				("Preparation", new[] { Action(task + "ActionPreparation") }));
			Steps(fsm, ("AdventLoad", new[] { Action(task + "ActionAdvent", ("type", "Setup")) }),
				("AdventList", new[] { Action(task + "ActionAdvent", ("type", "List")) }));
			fsm.AddState("UnlockConfirm", Action(task + "ActionUnlockConfirm"));
			Steps(fsm, ("Unlock", new[] { Action(task + "ActionUnlock") }),
				("AreaReset", new[] { Action(task + "ActionAreaReset") }),
				("AreaList", null));
			Steps(fsm, ("DungeonMap", new[] { Action(task + "ActionDungeonMap") }), ("QuestList", null));
			fsm.AddState("Entry", Action(task + "ActionEntry"));
			var on = Events(fsm, task + "ConditionEvent", "eventKey");
			on("AreaList", "QuestList", "AreaMove");
			on("AreaList", "AdventList", "AdventLoad");
			on("AreaList", "UnlockConfirm", "UnlockConfirm");
			on("UnlockConfirm", "UnlockSubmit", "Unlock");
			on("UnlockConfirm", "UnlockCancel", "AreaList");
			on("AdventList", "DungeonList", "AreaList");
			on("QuestList", "DungeonList", "AreaLoad");
			on("QuestList", "DungeonMap", "DungeonMap");
			on("QuestList", "Preparation", "PreparationLoad");
			on("Preparation", "QuestList", "QuestList");
			on("Preparation", "Entry", "Entry");
			Back(fsm, "Wait", () => Condition(task + "ConditionEnd"));
			Scenes.Open(root);
		}

		// ---------------- EventVenue ----------------

		/// <summary>
		/// The event venue (loaded additively by EventVenueAction): stand by until the load is asked for,
		/// then load the event of the venue's event id (its blackboard's event_id), with its art, and show it;
		/// back to standby once Root switches away (ConditionStandby), for the next visit.
		/// </summary>
		public static void EventVenue(Game g, bool additive)
		{
			Scenes.Lasting(g);
			IconAtlas();
			var root = Scenes.SceneRoot("EventVenue");
			Component manager = Add(root, "EventVenue.EventVenueManager");
			var owner = (FSMOwner)Get(manager, "fsm.owner");
			Rects(root);
			string task = "EventVenue.Task.";
			var fsm = g.Flow(owner, "EventVenue",
				("Standby", new[] { Action(task + "ActionStandby") }),
				("Load", new[] { Action(task + "ActionLoad") }),
				("Show", new[] { Action(task + "ActionShow") }));
			Back(fsm, "Standby", () => Condition(task + "ConditionStandby"));
			Scenes.Open(root);
		}

		// ---------------- Mission (hunts) ----------------

		/// <summary>
		/// The hunts screen, part of Root: waits until Root's Mission task starts its load, then loads the hunts,
		/// their sessions and the hunt decks, and lists the hunts (a finished one goes to its result at once:
		/// Finish). A hunt tapped (MissionScrollParts sends Confirm) is shown with its entry or, while it runs, its
		/// recall button; the entry (Select) shows the decks, whose start button (Start) starts the hunt (the
		/// start's effect, then the list again); the recall (Cancel) calls the party back, then the list again.
		/// A finished hunt's result (Finish): confirmed, the return's effect, the result's pages (the host taps
		/// them on), then the next finished one or the list again. The back button goes from the decks to the hunt
		/// (Confirm), from the hunt to the list (List) and from the list home (End); each state goes back to the
		/// wait once Root switches away (MissionEndCondition). Opened from the home's hunt check, the screen
		/// starts over (Reset).
		/// </summary>
		public static void Mission(Game g, GameObject root)
		{
			Scenes.Lasting(g);
			IconAtlas();
			Component scene = Add(root, "MissionEngine.MissionScene");
			var owner = OwnerOf((Component)Get(scene, "missionState"));
			Rects(root);
			object ui = Get(scene, "missionGui");
			Unset(Get(ui, "uiMission"), "scrollView");
			Unset(Get(ui, "uiDeckSelect"), "deckScroll");
			Component hunts = PrefabOf(Get(ui, "uiMission"), "scrollViewPrefab", "MissionEngine.MissionScrollView");
			Gather(hunts, hunts.gameObject, "scrollView", "panel");
			Add(PrefabOf(hunts, "scrollPartsPrefab", "MissionEngine.MissionScrollParts").gameObject, "UIDragScrollView");
			Component decks = PrefabOf(Get(ui, "uiDeckSelect"), "scrollViewPrefab", "MissionEngine.DeckScrollView");
			Gather(decks, decks.gameObject, "scrollView", "panel");
			Gather(decks, ((Component)Get(decks, "grid")).gameObject, "wrapContent", "centerOnChild");
			DeckPrefab(decks, "scrollPartsPrefab");
			PrefabOf(Get(scene, "missionResult.item"), "itemPrefab", "MissionEngine.UI.RewardItemUnit");
			PrefabOf(Get(ui, "uiConfirm.confirmReward"), "rewardPrefab", "MissionEngine.ConfirmItem");
			foreach (Component dots in root.GetComponentsInChildren(T("Nordatro.UI.ScrollPosition"), true)) PrefabOf(dots, "prefab", "Nordatro.UI.ScrollDot");
			string start = "MissionEngine.Task.Start.", end = "MissionEngine.Task.End.";
			var fsm = g.Flow(owner, "Mission",
				("Wait", new[] { Action("MissionEngine.MissionWaitAction") }),
				("Load", new[] { Action("MissionEngine.MissionLoadAction") }),
				("List", new[] { Action("MissionEngine.MissionListAction") }));
			fsm.AddState("Confirm", Action("MissionEngine.MissionConfirmAction"));
			fsm.AddState("Party", Action("MissionEngine.DeckSelectAction"));
			Steps(fsm, ("Cancel", new[] { Action("MissionEngine.MissionCancelAction") }), ("Load", null));
			Steps(fsm, ("StartApi", new[] { Action(start + "ActionApi") }), ("StartLoad", new[] { Action(start + "ActionLoad") }),
				("StartSetup", new[] { Action(start + "ActionSetup") }), ("StartEffect", new[] { Action(start + "ActionEffect") }),
				("StartFinish", new[] { Action(start + "ActionFinish") }), ("Load", null));
			Steps(fsm, ("EndApi", new[] { Action(end + "ActionApi") }), ("EndLoad", new[] { Action(end + "ActionLoad") }),
				("EndSetup", new[] { Action(end + "ActionSetup") }), ("EndEffect", new[] { Action(end + "ActionEffect") }),
				("Result", new[] { Tree(false, HuntResult()) }), ("Next", new[] { Action("MissionEngine.MissionNextAction") }), ("Load", null));
			fsm.AddState("End", Action("MissionEngine.MissionEndAction"));
			var on = Events(fsm, "MissionEngine.MissionEventCondition", "sendKey");
			foreach (string from in new[] { "Load", "List", "Next" }) on(from, "Finish", "EndApi");
			foreach (string from in new[] { "Load", "List" }) on(from, "End", "End");
			on("List", "Confirm", "Confirm");
			on("Confirm", "List", "List");
			on("Confirm", "Select", "Party");
			on("Confirm", "Cancel", "Cancel");
			on("Party", "Confirm", "Confirm");
			on("Party", "Start", "StartApi");
			foreach (FSMState s in fsm.states.Where(s => s.name != "Load").ToArray()) on(s.name, "Reset", "Load");
			Back(fsm, "Wait", () => Condition("MissionEngine.MissionEndCondition"));
			Scenes.Open(root);
			object state = Get(scene, "missionState");
			g.AddTap("touch on the hunt's result", () => Get<bool>(state, "IsResultTapWait") && Shown(Get(scene, "missionResult.toucher")),
				() => Call(Get(scene, "missionResult.toucher"), "OnClick"));
		}

		/// <summary>
		/// The hunt's result pages (Task.Result): set up, the curtain opened, the record, the weapons and their MP,
		/// the girl's cut-in and voice, a tap; the rank and ruby won, a tap; the partners' experience, a tap; the
		/// items (skipped when the check finds none), a tap; then the weapons out, the curtain closed.
		/// </summary>
		static Node HuntResult()
		{
			var slots = new[] { "Fast", "Second", "Third" };
			return Seq(Hunt("ActionSetup"), Hunt("ActionCurtain", ("type", "Open")), Hunt("ActionRecord", ("type", "Show")), Hunt("ActionWeaponList", ("type", "In")),
				Seq(slots.Select(t => (object)Hunt("ActionStatus", ("target", t), ("type", "MP"))).ToArray()),
				Hunt("ActionCutinGirl"), Hunt("ActionGirlVoice"), Hunt("ActionTapWait", ("paginate", "None")),
				Hunt("ActionAchieve", ("type", "Show")), Hunt("ActionAchieve", ("type", "Rank")), Hunt("ActionAchieve", ("type", "Ruby")),
				Hunt("ActionTapWait", ("paginate", "Achieve")), Hunt("ActionAchieve", ("type", "Hide")),
				Hunt("ActionCharacter", ("type", "Show")), Seq(slots.Select(t => (object)Hunt("ActionJob", ("target", t))).ToArray()),
				Hunt("ActionTapWait", ("paginate", "Character")), Hunt("ActionCharacter", ("type", "Hide")),
				Sel(Hunt("ActionItem", ("type", "Check")), Seq(Hunt("ActionItem", ("type", "Show")), Hunt("ActionTapWait", ("paginate", "Item")), Hunt("ActionItem", ("type", "Hide")))),
				Hunt("ActionWeaponList", ("type", "Out")), Hunt("ActionCurtain", ("type", "Close")), Hunt("ActionFinish"));
		}

		static ActionTask Hunt(string task, params (string, object)[] fields) { return Action("MissionEngine.Task.Result." + task, fields); }
	}
}
