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
	public static class ScenesBattle
	{
		/// <summary>
		/// The FSMOwner that a scene's state component drives, on the state's own object as in the scene (the
		/// tasks find the state component on their agent).
		/// </summary>
		static FSMOwner OwnerOf(Component state, string field = "owner")
		{
			var made = (FSMOwner)Get(state, field);
			var owner = (FSMOwner)state.gameObject.AddComponent(made.GetType());
			Set(state, field, owner);
			UnityEngine.Object.Destroy(made.gameObject);
			return owner;
		}

		/// <summary>A UI scene's objects sit on RectTransforms (the screen's canvas), as the editor makes them.</summary>
		static void Rects(GameObject root)
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true).ToArray())
				if (!(t is RectTransform)) t.gameObject.AddComponent<RectTransform>();
		}

		/// <summary>
		/// The prefab asset that a Prefab field holds, carrying the component that the code takes from its
		/// clones (its own references filled, on RectTransforms as a UI prefab is).
		/// </summary>
		static Component PrefabOf(object holder, string field, string typeName)
		{
			object p = Get(holder, field);
			if (p == null) Set(holder, field, p = Activator.CreateInstance(T("Prefab")));
			var go = Get(p, "prefab") as GameObject;
			if (go == null) Set(p, "prefab", go = AsPrefab(new GameObject(field)));
			Component c = Add(go, typeName);
			Rects(go);
			return c;
		}

		/// <summary>Makes the state wait for the named event (sent by the UI) instead of going on at once.</summary>
		static void OnEvent(FSM fsm, string state, ConditionTask condition)
		{
			FSMState s = fsm.GetStateWithName(state);
			FSMState next = (FSMState)s.outConnections[0].targetNode;
			s.outConnections.Clear();
			s.AddTransition(condition, next);
		}

		/// <summary>Makes the state go on once the check holds.</summary>
		static void OnCheck(FSM fsm, string state, Func<bool> check) { OnEvent(fsm, state, Game.When(check)); }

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
			Component deckScroll = PrefabOf(Get(ui, "Preparation"), "scrollViewPrefab", "QuestEngine.UI.DeckScroll");
			PrefabOf(deckScroll, "deckPartsPrefab", "Nordatro.UI.PartySelect");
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
			// Shown as Root's scene switch shows it (SceneActionTask.SwitchScene).
			Call(scene, "SetEnable", true);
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
			// Shown as Root's scene switch shows it (SceneActionTask.SwitchScene).
			Call(scene, "SetEnable", true);
		}

		static void Open(GameObject root) { Scenes.Open(root); }
	}
}
