// The start: the builder of the collection screen (CollectionEngine.CollectionScene, the weapon book and the depot),
// a part of the home scene that the home menu's task (CollectionEngine.CollectionAction) starts and switches to, and of
// the weapon detail screen (WeaponDetailEngine) that the book's rows open.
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
		/// <summary>The group's screens that are part of Root, and the keys of Root's scene switcher with their tasks.</summary>
		public static void InRoot(Game g, GameObject root, List<(string key, ActionTask task)> keys)
		{
			Collection(g);
			keys.Add(("Collection", Action("CollectionEngine.CollectionAction")));
		}

		/// <summary>A transition taken on an event of the scene's SendKey (its EventCondition task, as in the graph).</summary>
		static void OnEvent(FSM fsm, string from, string to, string key)
		{
			fsm.GetStateWithName(from).AddTransition(Condition("CollectionEngine.Task.EventCondition", ("sendKey", Enum.Parse(T("CollectionEngine.Task.SendKey"), key))), fsm.GetStateWithName(to));
		}

		/// <summary>
		/// The collection screen: stand by until the menu's task starts a load, load the player's weapons, show the
		/// weapon book; the menu's depot button (Storage) shows the depot list, pressed again (Submit) it sends the
		/// weapons moved, then the weapons are loaded again and the depot shown.
		/// </summary>
		public static Component Collection(Game g)
		{
			IconAtlas();
			var root = Scenes.SceneRoot("Collection");
			// The state and the flow's owner on one object: the tasks take the state from their agent.
			var stateObject = Child(root, "state");
			var owner = stateObject.AddComponent<LegacyNodeCanvas.StateMachines.FSMOwner>();
			Component state = stateObject.AddComponent(T("CollectionEngine.CollectionState"));
			Set(state, "owner", owner);
			Component scene = root.AddComponent(T("CollectionEngine.CollectionScene"));
			Set(scene, "state", state);
			Wire(scene);
			// The depot list: an endless scroll whose rows (WeaponUnit) hold the weapons' parts.
			var scroll = ((Component)Get(scene, "uiCanvas.weaponList")).GetComponent<InfiniteScroll>();
			var row = new GameObject("row", typeof(RectTransform));
			Add(row, "CollectionEngine.UI.WeaponUnit");
			((RectTransform)row.transform).sizeDelta = new Vector2(100, 100);
			Set(scroll, "itemBase", AsPrefab(row).transform);
			const string load = "CollectionEngine.Task.LoadAction", storage = "CollectionEngine.Task.StorageAction";
			var weapon = Enum.Parse(T("CollectionEngine.Task.CollectionType"), "Weapon");
			Func<string, object> type = n => Enum.Parse(T(storage + "+Type"), n);
			var fsm = g.Flow(owner, "Collection",
				("Standby", new[] { Action("CollectionEngine.Task.StandbyAction") }),
				("Load", new[] { Action(load, ("type", weapon)) }),
				("Weapon", new[] { Action("CollectionEngine.Task.ShowAction", ("type", weapon)) }),
				("Storage", new[] { Action(storage, ("type", type("Storage"))) }),
				("Submit", new[] { Action(storage, ("type", type("Submit"))) }),
				("Reload", new[] { Action(load, ("type", weapon)) }));
			foreach (string s in new[] { "Weapon", "Storage", "Reload" }) fsm.GetStateWithName(s).outConnections.Clear();
			OnEvent(fsm, "Weapon", "Storage", "Storage");
			OnEvent(fsm, "Storage", "Submit", "Submit");
			fsm.GetStateWithName("Reload").AddTransition(null, fsm.GetStateWithName("Storage"));
			Scenes.Open(root);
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
		/// The weapon detail screen, a part of the home scene that the weapon rows open (WeaponDetail.Show, ShowSimplified):
		/// the screen with its front panel, and its state machine with a state for each key (DetailSendKey) that its tab
		/// and zoom buttons send, entered on that key from the others. The code has no tasks for these states.
		/// </summary>
		public static Component WeaponDetail(Game g)
		{
			var root = Scenes.SceneRoot("WeaponDetail");
			Component detail = Add(root, "WeaponDetailEngine.WeaponDetail");
			string[] keys = Enum.GetNames(T("WeaponDetailEngine.DetailSendKey"));
			var fsm = g.Flow((FSMOwner)Get(detail, "detailState.owner"), "WeaponDetail", keys.Select(k => (k, new ActionTask[0])).ToArray());
			foreach (FSMState state in fsm.states)
			{
				state.outConnections.Clear();
				foreach (string key in keys.Where(k => k != state.name)) state.AddTransition(new CheckEvent { eventName = key }, fsm.GetStateWithName(key));
			}
			Scenes.Open(root);
			return detail;
		}
	}
}
