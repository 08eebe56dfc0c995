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
			d["WarRoom"] = WarRoom;
			d["EventVenue"] = EventVenue;
		}

		/// <summary>The group's screens that are part of Root, and the keys of Root's scene switcher with their tasks.</summary>
		public static void InRoot(Game g, GameObject root, List<(string key, ActionTask task)> keys)
		{
			Quest(g, false);
			keys.Add(("Quest", Action("QuestEngine.QuestAction")));
			// The tutorial's quest select (SceneStartAction sets the quest screen's area page, then sends Tutorial).
			keys.Add(("Tutorial", Action("QuestEngine.QuestAction")));
			EventQuest(g, false);
			keys.Add(("EventQuest", Action("EventQuestEngine.EventQuestAction")));
			Mission(g, false);
			keys.Add(("Mission", Action("MissionEngine.MissionAction")));
			AreaBattle(g, false);
			keys.Add(("AreaBattle", Action("AreaBattle.AreaBattleAction")));
			keys.Add(("MultiQuest", Action("WarRoom.WarRoomAction")));
		}

		/// <summary>Makes the state wait for the named event (sent by the UI) instead of going on at once.</summary>
		static void OnEvent(FSM fsm, string state, ConditionTask condition)
		{
			FSMState s = fsm.GetStateWithName(state);
			FSMState next = (FSMState)s.outConnections[0].targetNode;
			s.outConnections.Clear();
			s.AddTransition(condition, next);
		}

		/// <summary>Makes the state go on once its tasks have ended and the check holds.</summary>
		static void OnCheck(FSM fsm, string state, Func<bool> check)
		{
			FSMState s = fsm.GetStateWithName(state);
			OnEvent(fsm, state, Game.When(() => s.status.ToString() != "Running" && check()));
		}

		// ---------------- Quest ----------------

		/// <summary>
		/// The quest screen of Root: load the player's areas and the world map, set up the area list, wait for
		/// an area (AreaParts sends AreaMove), move there, load its dungeons and quests, wait for a quest
		/// (QuestParts sends Preparation), load the decks, wait for the entry button (Preparation sends
		/// Entry), then enter: the code loads Battle.
		/// </summary>
		public static void Quest(Game g, bool additive)
		{
			Scenes.Lasting(g);
			IconAtlas();
			var root = Scenes.SceneRoot("Quest");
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
			Component deck = PrefabOf(deckScroll, "deckPartsPrefab", "Nordatro.UI.PartySelect");
			// A drag on a deck's long-tap areas scrolls the list.
			foreach (string taps in new[] { "weaponLongTaps", "partnerLongTaps" })
				foreach (Component tap in (Array)Get(deck, taps)) Add(tap.gameObject, "UIDragScrollView");
			string task = "QuestEngine.Task.";
			var fsm = g.Flow(owner, "Quest",
				("AreaLoad", new[] { Action(task + "ActionAreaLoad") }),
				("AreaSetup", new[] { Action(task + "ActionAreaSetup") }),
				("LoadFinish", new[] { Action(task + "ActionLoadFinish") }),
				("AreaList", new[] { Action(task + "ActionAreaList") }),
				("AreaMove", new[] { Action(task + "ActionAreaMove", ("type", "Start")) }),
				("DungeonLoad", new[] { Action(task + "ActionDungeonLoad") }),
				("DungeonSetup", new[] { Action(task + "ActionDungeonSetup") }),
				("DungeonList", new[] { Action(task + "ActionDungeonList") }),
				("PreparationLoad", new[] { Action(task + "ActionPreparationLoad") }),
				("PreparationSetup", new[] { Action(task + "ActionPreparationSetup") }),
				("Preparation", new[] { Action(task + "ActionPreparation") }),
				("Entry", new[] { Action(task + "ActionEntry") }));
			OnEvent(fsm, "AreaList", Condition(task + "ConditionEvent", ("eventKey", "AreaMove")));
			OnEvent(fsm, "DungeonList", Condition(task + "ConditionEvent", ("eventKey", "Preparation")));
			OnEvent(fsm, "Preparation", Condition(task + "ConditionEvent", ("eventKey", "Entry")));
			Open(root);
		}

		// ---------------- Root's scene switch ----------------

		/// <summary>
		/// The part of Root's flow that opens one of its screens: Root's scene manager and a state that runs
		/// the screen's scene task (it loads the screen's scene if need be, then switches to it).
		/// </summary>
		public static void RootSwitch(Game g, string label, string sceneTask)
		{
			var root = Scenes.SceneRoot("Root " + label);
			Add(root, "Nordatro.SceneManager");
			var owner = (FSMOwner)root.AddComponent<LegacyNodeCanvas.StateMachines.FSMOwner>();
			g.Flow(owner, "Root " + label, (label, new[] { Action(sceneTask) }));
			Open(root);
		}

		// ---------------- EventQuest ----------------

		/// <summary>
		/// The event quest screen of Root: the event schedules and their banners, then the event areas and
		/// the world map, then the area list.
		/// </summary>
		public static void EventQuest(Game g, bool additive)
		{
			Scenes.Lasting(g);
			IconAtlas();
			var root = Scenes.SceneRoot("EventQuest");
			Component scene = Add(root, "EventQuestEngine.EventQuestScene");
			var owner = OwnerOf((Component)Get(scene, "state"));
			Rects(root);
			Component ui = (Component)Get(scene, "uiCanvas");
			foreach (string list in new[] { "adventList", "eventList" }) Unset(Get(ui, list), "scroll");
			Component advents = PrefabOf(Get(ui, "adventList"), "scrollViewPrefab", "EventQuestEngine.UI.AdventScrollView");
			PrefabOf(advents, "eventPartsPrefab", "EventQuestEngine.UI.AdventParts");
			Component events = PrefabOf(Get(ui, "eventList"), "scrollViewPrefab", "EventQuestEngine.UI.EventScrollView");
			PrefabOf(events, "eventPartsPrefab", "EventQuestEngine.UI.EventParts");
			string task = "EventQuestEngine.Task.";
			g.Flow(owner, "EventQuest",
				("Advent", new[] { Action(task + "ActionAdvent", ("type", "Setup")) }),
				("AreaLoad", new[] { Action(task + "ActionAreaLoad") }),
				("AreaList", new[] { Action(task + "ActionAreaList") }));
			Open(root);
		}

		// ---------------- EventVenue ----------------

		/// <summary>
		/// The event venue (loaded additively by EventVenueAction): stand by until the load is asked for,
		/// then load the event that the opener named, with its art, and show it.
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
			g.Flow(owner, "EventVenue",
				("Standby", new[] { Action(task + "ActionStandby") }),
				("Load", new[] { Action(task + "ActionLoad") }),
				("Show", new[] { Action(task + "ActionShow") }));
			Open(root);
		}

		// ---------------- WarRoom ----------------

		/// <summary>
		/// The multiplayer room screen of Root, as the room's host: load the decks, wait for the entry
		/// button (UIDeck sends Entry once the quest and deck are picked), create the room, wait in it for
		/// the members (its status polled until the server starts it: Battle), then start: the code loads
		/// Battle for the room.
		/// </summary>
		public static void WarRoom(Game g, bool additive)
		{
			Scenes.Lasting(g);
			IconAtlas();
			var root = Scenes.SceneRoot("WarRoom");
			Component manager = Add(root, "WarRoom.WarRoomManager");
			var owner = (FSMOwner)Get(manager, "state.owner");
			Rects(root);
			string task = "WarRoom.Task.";
			var fsm = g.Flow(owner, "WarRoom",
				("DeckLoad", new[] { Action(task + "ActionDeck", ("type", "Load")) }),
				("Deck", new ActionTask[0]),
				("Room", new[] { Action(task + "ActionRoom", ("type", "Create")) }),
				("Match", new[] { Action(task + "ActionMatch") }),
				("Battle", new[] { Action(task + "ActionBattle") }));
			OnEvent(fsm, "Deck", Condition(task + "ConditionEvent", ("sendKey", "Entry")));
			OnEvent(fsm, "Match", Condition(task + "ConditionEvent", ("sendKey", "Battle")));
			Open(root);
			Call(Get(manager, "scene"), "SetEnable", true);
		}

		// ---------------- AreaBattle ----------------

		/// <summary>
		/// The area battle screen of Root: the top (the player's rank, the area), the battle button (AreaTop
		/// sends MatchView), the rival picked and shown, the entry button (BattleMatch sends Entry), then the
		/// entry: the code loads Battle against that rival.
		/// </summary>
		public static void AreaBattle(Game g, bool additive)
		{
			Scenes.Lasting(g);
			IconAtlas();
			var root = Scenes.SceneRoot("AreaBattle");
			Component manager = Add(root, "AreaBattle.AreaBattleManager");
			var owner = (FSMOwner)Get(manager, "fsm.owner");
			Rects(root);
			string task = "AreaBattle.Task.";
			var fsm = g.Flow(owner, "AreaBattle",
				("TopView", new[] { Action(task + "ActionTop", ("type", "Load")) }),
				("MatchView", new[] { Action(task + "ActionMatch", ("type", "Load")) }),
				("RankMatchView", new ActionTask[0]),
				("Entry", new[] { Action(task + "ActionEntry") }));
			OnEvent(fsm, "TopView", Condition(task + "ConditionEvent", ("sendKey", "MatchView")));
			OnEvent(fsm, "RankMatchView", Condition(task + "ConditionEvent", ("sendKey", "Entry")));
			Open(root);
		}

		// ---------------- Mission (hunts) ----------------

		/// <summary>
		/// The hunts screen of Root: load the hunts, their sessions and the decks; wait for the start button
		/// (MissionStartButton sends Start); start the hunt; load again, and once a finished hunt waits for
		/// its result, confirm it.
		/// </summary>
		public static void Mission(Game g, bool additive)
		{
			Scenes.Lasting(g);
			var root = Scenes.SceneRoot("Mission");
			Component scene = Add(root, "MissionEngine.MissionScene");
			var owner = OwnerOf((Component)Get(scene, "missionState"));
			var fsm = g.Flow(owner, "Mission",
				("Load", new[] { Action("MissionEngine.MissionLoadAction") }),
				("List", new ActionTask[0]),
				("Start", new[] { Action("MissionEngine.Task.Start.ActionApi") }),
				("Reload", new[] { Action("MissionEngine.MissionLoadAction") }),
				("End", new[] { Action("MissionEngine.Task.End.ActionApi") }),
				("Result", new ActionTask[0]));
			OnEvent(fsm, "List", Condition("MissionEngine.MissionEventCondition", ("sendKey", "Start")));
			Type sceneType = scene.GetType();
			OnCheck(fsm, "Reload", () => (bool)Call(Get(sceneType, "Data"), "CheckConfirm"));
			Open(root);
		}

		static void Open(GameObject root) { Scenes.Open(root); }
	}
}
