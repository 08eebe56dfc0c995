// The start: the Root scene as its asset holds it: the global menus (header, footer, game menu), the screens
// that live in Root itself, and the scene switcher (Nordatro.SceneManager on its legacy FSMOwner) whose start
// state runs Nordatro.SceneStartAction and whose other states, one for each SceneSendKey that a SceneActionTask
// handles, are entered on that key's event (Nordatro.SceneSendCondition) from every state.
using System;
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static class ScenesRoot
	{
		/// <summary>
		/// The Root scene: the global menus, each group's screens that are part of Root with the keys that open
		/// them (the groups' InRoot), and the scene switcher.
		/// </summary>
		public static void Root(Game g, bool additive)
		{
			Scenes.Lasting(g);
			IconAtlas();
			var root = Scenes.SceneRoot("Root");
			Add(Child(root, "Global"), "Global.UI.Manager");
			var keys = new List<(string key, ActionTask task)>();
			ScenesHome.InRoot(g, root, keys);
			ScenesSocial.InRoot(g, root, keys);
			ScenesWeapons.InRoot(g, root, keys);
			ScenesBattle.InRoot(g, root, keys);
			ScenesCollection.InRoot(g, root, keys);
			Switcher(g, root, keys);
			ScenesTutorial.Quest(g);
			Scenes.Open(root);
		}

		/// <summary>
		/// The scene switcher: the start state (SceneStartAction, then the random login bonus or Home once it ends)
		/// and one state a key, running that key's tasks, entered on the key's event from every other state; a state
		/// whose name is no SceneSendKey is entered on its own name's event.
		/// </summary>
		static Component Switcher(Game g, GameObject root, List<(string key, ActionTask task)> keys)
		{
			GameObject go = Child(root, "SceneManager");
			var owner = go.AddComponent<LegacyNodeCanvas.StateMachines.FSMOwner>();
			Component manager = Add(go, "Nordatro.SceneManager");
			Set(manager, "owner", owner);
			FSM fsm = g.Flow(owner, "Root", ("Start", new[] { Action("Nordatro.SceneStartAction") }));
			FSMState start = fsm.states[0];
			foreach (var key in keys.GroupBy(k => k.key))
				fsm.AddState(key.Key, key.Select(k => k.task).ToArray());
			// A scene's loader task that no key names is entered on its own name's event (SceneManager.SendEvent(string)).
			foreach (FSMState from in fsm.states)
				foreach (FSMState to in fsm.states.Where(s => s != from && s != start))
					from.AddTransition(Enum.IsDefined(T("Nordatro.SceneSendKey"), to.name) ? Condition("Nordatro.SceneSendCondition", ("sendKey", to.name))
						: Condition("LegacyNodeCanvas.Conditions.CheckEvent", ("eventName", to.name)), to);
			// The start goes on to the login's random bonus when the home group has it (it goes Home itself), else Home.
			start.AddTransition(null, fsm.GetStateWithName("RandomLoginBonus") ?? fsm.GetStateWithName("Home"));
			return manager;
		}

		/// <summary>The footer's button lit while a key's screen is shown, as the Root graph's states set it.</summary>
		public static ActionTask Footer(string menu)
		{
			return Action("Nordatro.FooterActiveAction", ("menu", menu));
		}
	}
}
