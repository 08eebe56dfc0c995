// The start: the builders of the collection group's screens, all part of the Root scene: the collection screen
// (CollectionEngine.CollectionScene: the weapon book, the soul book and the depot) that the game menu's task
// (CollectionEngine.CollectionAction) starts and switches to, the weapon detail screen (WeaponDetailEngine) that the
// older book's rows open, and the older job list and job detail screens (JobListEngine, JobDetailEngine) that no code
// opens; the profile, status, memory and comic screens are in Scenes.Status.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static class ScenesCollection
	{
		/// <summary>The group's scenes, under the names that the code loads.</summary>
		public static void Register(Dictionary<string, Action<Game, bool>> d)
		{
			ScenesStatus.Register(d);
		}

		/// <summary>The group's screens that are part of Root, and the keys of Root's scene switcher with their tasks.</summary>
		public static void InRoot(Game g, GameObject root, List<(string key, ActionTask task)> keys)
		{
			Collection(g, Child(root, "Collection"));
			keys.Add(("Collection", Action("CollectionEngine.CollectionAction")));
			WeaponDetail(g, Child(root, "WeaponDetail"));
			JobList(g, Child(root, "JobList"));
			JobDetail(g, Child(root, "JobDetail"));
			// The memories' loader (scene "Memory"): no SceneSendKey names it, so its state is entered on its own name's event.
			keys.Add(("Memory", Action("Memory.MemoryAction")));
			ScenesStatus.InRoot(g, root, keys);
		}

		/// <summary>A transition taken on an event of the scene's SendKey (its EventCondition task, as in the graph).</summary>
		static void OnEvent(FSM fsm, string from, string to, string key)
		{
			fsm.GetStateWithName(from).AddTransition(Condition("CollectionEngine.Task.EventCondition", ("sendKey", Enum.Parse(T("CollectionEngine.Task.SendKey"), key))), fsm.GetStateWithName(to));
		}

		/// <summary>
		/// The collection screen (under Root): stand by until the menu's task starts a load, load the player's weapons,
		/// show the weapon book (a tile a master weapon, the player's own with their art). The menu's change button
		/// (JobList, WeaponList) loads and shows the soul book or the weapon book; its depot button (Storage) shows the
		/// depot list, pressed again (Submit) it sends the weapons moved, then the weapons are loaded again and the depot
		/// shown; the change button leaves the depot for the soul book, dropping the moves not sent (Reset). Each goes
		/// back to Standby once Root switches to another screen (StandbyCondition).
		/// </summary>
		public static Component Collection(Game g, GameObject root)
		{
			IconAtlas();
			// The state and the flow's owner on one object: the tasks take the state from their agent.
			var stateObject = Child(root, "state");
			var owner = stateObject.AddComponent<LegacyNodeCanvas.StateMachines.FSMOwner>();
			Component state = stateObject.AddComponent(T("CollectionEngine.CollectionState"));
			Set(state, "owner", owner);
			Component scene = root.AddComponent(T("CollectionEngine.CollectionScene"));
			Set(scene, "state", state);
			Wire(scene);
			// The books' grids clone a tile prefab for each master weapon (ListParts) and job (JobParts).
			PrefabOf(Get(scene, "scrollCanvas.weaponList"), "partsPrefab", "CollectionEngine.UI.ListParts");
			PrefabOf(Get(scene, "scrollCanvas.jobList"), "partsPrefab", "CollectionEngine.UI.JobParts");
			// The depot list: an endless scroll whose rows (WeaponUnit) hold the weapons' parts.
			var scroll = ((Component)Get(scene, "uiCanvas.weaponList")).GetComponent<InfiniteScroll>();
			var row = new GameObject("row", typeof(RectTransform));
			Add(row, "CollectionEngine.UI.WeaponUnit");
			((RectTransform)row.transform).sizeDelta = new Vector2(100, 100);
			Set(scroll, "itemBase", AsPrefab(row).transform);
			const string load = "CollectionEngine.Task.LoadAction", show = "CollectionEngine.Task.ShowAction", storage = "CollectionEngine.Task.StorageAction";
			Func<string, object> book = n => Enum.Parse(T("CollectionEngine.Task.CollectionType"), n);
			Func<string, object> type = n => Enum.Parse(T(storage + "+Type"), n);
			var fsm = g.Flow(owner, "Collection",
				("Standby", new[] { Action("CollectionEngine.Task.StandbyAction") }),
				("Load", new[] { Action(load, ("type", book("Weapon"))) }),
				("Weapon", new[] { Action(show, ("type", book("Weapon"))) }),
				("JobLoad", new[] { Action(load, ("type", book("Job"))) }),
				("Job", new[] { Action(show, ("type", book("Job"))) }),
				("Storage", new[] { Action(storage, ("type", type("Storage"))) }),
				("Submit", new[] { Action(storage, ("type", type("Submit"))) }),
				("Reload", new[] { Action(load, ("type", book("Weapon"))) }),
				("Reset", new[] { Action(storage, ("type", type("Reset"))) }));
			foreach (string s in new[] { "Weapon", "Job", "Storage", "Reload", "Reset" }) fsm.GetStateWithName(s).outConnections.Clear();
			OnEvent(fsm, "Weapon", "JobLoad", "JobList");
			OnEvent(fsm, "Job", "Load", "WeaponList");
			OnEvent(fsm, "Weapon", "Storage", "Storage");
			OnEvent(fsm, "Storage", "Submit", "Submit");
			OnEvent(fsm, "Storage", "Reset", "JobList");
			fsm.GetStateWithName("Reload").AddTransition(null, fsm.GetStateWithName("Storage"));
			fsm.GetStateWithName("Reset").AddTransition(null, fsm.GetStateWithName("JobLoad"));
			foreach (FSMState st in fsm.states.Where(st => st.name != "Standby"))
				st.AddTransition(Condition("CollectionEngine.Task.StandbyCondition"), fsm.GetStateWithName("Standby"));
			return scene;
		}

		/// <summary>NodeCanvas's own event check (a condition of the plug-in, not in its replacement): holds when the named event arrives.</summary>
		[Task.EventReceiver("OnCustomEvent")]
		class CheckEvent : ConditionTask
		{
			public string eventName;
			protected override bool OnCheck() { return false; }
			void OnCustomEvent(ParadoxNotion.EventData data) { if (data.name == eventName) YieldReturn(true); }
		}

		/// <summary>
		/// The weapon detail screen (under Root) that the older book's rows open (WeaponDetail.Show, ShowSimplified):
		/// the screen with its front panel, and its state machine with a state for each key (DetailSendKey) that its tab
		/// and zoom buttons send, entered on that key from the others. The code has no tasks for these states.
		/// </summary>
		public static Component WeaponDetail(Game g, GameObject root)
		{
			Component detail = Add(root, "WeaponDetailEngine.WeaponDetail");
			string[] keys = Enum.GetNames(T("WeaponDetailEngine.DetailSendKey"));
			var fsm = g.Flow((FSMOwner)Get(detail, "detailState.owner"), "WeaponDetail", keys.Select(k => (k, new ActionTask[0])).ToArray());
			OnKeys(fsm, keys, key => new CheckEvent { eventName = key });
			return detail;
		}

		/// <summary>Each state is entered on its key's event from every other state.</summary>
		static void OnKeys(FSM fsm, string[] keys, Func<string, ConditionTask> on)
		{
			foreach (FSMState state in fsm.states)
			{
				state.outConnections.Clear();
				foreach (string key in keys.Where(k => k != state.name)) state.AddTransition(on(key), fsm.GetStateWithName(key));
			}
		}

		/// <summary>
		/// The older job list (under Root; no key's task switches to it: SceneSendKey.JobList has none): its scene manager
		/// with a state for each key (Standby, Load, Make, Top, Sort) that its maker and sort buttons send, entered on
		/// that key from the others. The code has no tasks for these states.
		/// </summary>
		public static Component JobList(Game g, GameObject root)
		{
			Component manager = Add(root, "JobListEngine.JobListSceneManager");
			Add(root, "JobListEngine.JobListScene");
			Add(Child(root, "Maker"), "JobListEngine.JobListMaker");
			string[] keys = Enum.GetNames(T("JobListEngine.JobListSceneManager+SceneSendKey"));
			var owner = root.AddComponent<LegacyNodeCanvas.StateMachines.FSMOwner>();
			Set(manager, "owner", owner);
			OnKeys(g.Flow(owner, "JobList", keys.Select(k => (k, new ActionTask[0])).ToArray()), keys, key => new CheckEvent { eventName = key });
			return manager;
		}

		/// <summary>
		/// The older job detail (under Root; no key's task switches to it): stand by until started, load the jobs' art,
		/// make the pages, show them, the top; each step goes on on the key that its task sends, and back to Standby once
		/// the start flag drops (its back button).
		/// </summary>
		public static Component JobDetail(Game g, GameObject root)
		{
			Component manager = Add(root, "JobDetailEngine.JobDetailSceneManager");
			Add(root, "JobDetailEngine.JobDetailScene");
			Add(Child(root, "Maker"), "JobDetailEngine.JobDetailMaker");
			var owner = root.AddComponent<LegacyNodeCanvas.StateMachines.FSMOwner>();
			Set(manager, "owner", owner);
			const string task = "JobDetailEngine.JobDetail";
			var fsm = g.Flow(owner, "JobDetail",
				("Standby", new[] { Action(task + "StandbyAction") }),
				("Load", new[] { Action(task + "LoadAction"), Action(task + "StandbyCheckAction") }),
				("MakeSetup", new[] { Action(task + "MakeSetupAction"), Action(task + "StandbyCheckAction") }),
				("ShowUI", new[] { Action(task + "ShowUIAction"), Action(task + "StandbyCheckAction") }),
				("Top", new[] { Action(task + "TopAction"), Action(task + "StandbyCheckAction") }));
			string[] keys = fsm.states.Select(st => st.name).ToArray();
			OnKeys(fsm, keys, key => Condition(task + "SceneCondition", ("sendKey", key)));
			return manager;
		}
	}
}
