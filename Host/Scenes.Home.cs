// The start: builders of the scenes of the "Home" group of jobs (invite serial, gift box, mini missions,
// options, profile, login bonus, home hub), each creating the scene's real root classes and running its
// real tasks in the order of the scene's flow.
using System;
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static class ScenesHome
	{
		/// <summary>The group's scenes, under the names that the code loads.</summary>
		public static void Register(Dictionary<string, Action<Game, bool>> d)
		{
			d["InviteSerial"] = InviteSerial;
			d["Gift"] = Gift;
			d["MiniMission"] = MiniMission;
			d["Status"] = Status;
			d["LoginBonus"] = LoginBonus;
		}

		/// <summary>The group's screens that are part of Root, and the keys of Root's scene switcher with their tasks.</summary>
		public static void InRoot(Game g, GameObject root, List<(string key, ActionTask task)> keys)
		{
			Home(g, root);
			keys.Add(("Home", Action("HomeEngine.HomeAction")));
			keys.Add(("Home", ScenesRoot.Footer("MyPage")));
			Option(g, Child(root, "Option"));
			keys.Add(("Option", Action("OptionEngine.OptionAction")));
			keys.Add(("MiniMission", Action("MiniMission.MiniMissionAction")));
			keys.Add(("Present", Action("Present.PresentAction")));
		}

		/// <summary>
		/// The home's scene switcher (Nordatro.SceneManager with its state machine): one state for each scene
		/// action given as (scene key, action class), the first running at once and each entered on the event
		/// of its key (SceneSendKey), as the Root scene's switcher does when the menu asks for a screen.
		/// </summary>
		public static Component Switcher(Game g, params (string key, string action)[] scenes)
		{
			var root = Scenes.SceneRoot("SceneManager");
			var owner = (FSMOwner)root.AddComponent<LegacyNodeCanvas.StateMachines.FSMOwner>();
			Component manager = Add(root, "Nordatro.SceneManager");
			Set(manager, "owner", owner);
			var fsm = g.Flow(owner, "Switcher", (scenes[0].key, new[] { Action(scenes[0].action) }));
			foreach (var scene in scenes.Skip(1)) fsm.AddState(scene.key, Action(scene.action));
			foreach (FSMState from in fsm.states)
				foreach (FSMState to in fsm.states.Where(t => t != from))
					from.AddTransition(Condition("LegacyNodeCanvas.Conditions.CheckEvent", ("eventName", to.name)), to);
			Scenes.Open(root);
			return manager;
		}

		/// <summary>
		/// Puts in place of holder's scroll list (field) one as the editor makes it: a UI object (RectTransform)
		/// with its NGUI panel and widget, and its row prefab (a UI object with the row's class).
		/// </summary>
		public static void ScrollPanel(object holder, string field, string rowType)
		{
			var old = (Component)Get(holder, field);
			var go = new GameObject(field, typeof(RectTransform));
			go.transform.SetParent(old.transform.parent, false);
			UnityEngine.Object.DestroyImmediate(old.gameObject);
			Add(go, "UIPanel");
			var row = new GameObject(rowType.Split('.').Last(), typeof(RectTransform));
			Add(row, rowType);
			Component scroll = go.AddComponent(old.GetType());
			Set(scroll, "itemBase", AsPrefab(row));
			var widget = new GameObject("Widget", typeof(RectTransform));
			widget.transform.SetParent(go.transform, false);
			Set(scroll, "uiWidget", Add(widget, "UIWidget"));
			Set(holder, field, Add(go, old.GetType()));
		}

		/// <summary>Invite serial (additive): standby, then (once asked for) load the player's serials and show the list.</summary>
		public static void InviteSerial(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("InviteSerial");
			Component manager = Add(root, "InviteSerial.InviteSerialManager");
			ScrollPanel(Get(manager, "uiCanvas.uiSerials"), "reuseScroll", "InviteSerial.UI.SerialParts");
			var owner = (FSMOwner)Get(manager, "state.owner");
			g.Flow(owner, "InviteSerial",
				("Standby", new[] { Action("InviteSerial.Task.ActionStandby") }),
				("Load", new[] { Action("InviteSerial.Task.ActionLoad") }),
				("Show", new[] { Action("InviteSerial.Task.ActionShow") }));
			Scenes.Open(root);
		}

		/// <summary>
		/// Gift box (additive): standby, load the gifts, show the list; a row's receive (its gid on the
		/// blackboard) runs the receive, then the list loads again. The host closes the received-gift dialog.
		/// </summary>
		public static void Gift(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("Gift");
			Component manager = Add(root, "GiftEngine.GiftManager");
			var template = (GameObject)Get(manager, "giftList.giftItem");
			Add(template, "GiftEngine.UI.GiftItem");
			Component scroll = (Component)Get(manager, "giftList.scrollRect");
			Set(scroll, "content", new GameObject("Content", typeof(RectTransform)).transform);
			((Transform)Get(scroll, "content")).SetParent(scroll.transform, false);
			var owner = (FSMOwner)Get(manager, "state.owner");
			object state = Get(manager, "state");
			var fsm = g.Flow(owner, "Gift",
				("Standby", new[] { Action("GiftEngine.Task.ActionsStandby") }),
				("Load", new[] { Action("GiftEngine.Task.ActionLoad") }),
				("List", new[] { Action("GiftEngine.Task.ActionList") }),
				("Receive", new[] { Action("GiftEngine.Task.ActionReceive") }));
			fsm.GetStateWithName("List").outConnections.Clear();
			fsm.GetStateWithName("List").AddTransition(Game.When(() => Get(state, "ReceiveGift") != null), fsm.GetStateWithName("Receive"));
			fsm.GetStateWithName("Receive").AddTransition(null, fsm.GetStateWithName("Load"));
			Scenes.Open(root);
			object confirm = Get(All("Nordatro.SceneFront").First(), "GiftConfirm");
			g.AddTap("OK on the received gift", () => owner.currentStateName == "Receive" && Shown(confirm) && !Get<Animator>(confirm, "animator").GetBool("IsClose"), () => Call(confirm, "Close"));
		}

		/// <summary>
		/// Mini missions (additive): standby, load the missions, show the list; a row's submit (its id on the
		/// blackboard) runs the reward claim, then the list shows again. The host closes the reward popup.
		/// </summary>
		public static void MiniMission(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("MiniMission");
			Component manager = Add(root, "MiniMission.MiniMissionManager");
			Component scroll = (Component)Get(manager, "scrollCanvas");
			var camera = (Transform)Get(scroll, "uiCamera");
			Add(camera.gameObject, "UIDraggableCamera");
			camera.gameObject.AddComponent<Camera>();
			// The pool's first row, the template of the others, under the list's content.
			var content = new GameObject("Content", typeof(RectTransform));
			content.transform.SetParent(scroll.transform, false);
			Set(scroll, "content", content.transform);
			var row = new GameObject("ListParts", typeof(RectTransform));
			row.transform.SetParent(content.transform, false);
			Call(Get(scroll, "pool"), "Add", Add(row, "MiniMission.ListParts"));
			var owner = (FSMOwner)Get(manager, "state.owner");
			object state = Get(manager, "state");
			var fsm = g.Flow(owner, "MiniMission",
				("Standby", new[] { Action("MiniMission.Task.ActionStandby") }),
				("Load", new[] { Action("MiniMission.Task.ActionLoad") }),
				("Show", new[] { Action("MiniMission.Task.ActionShow") }),
				("Receive", new[] { Action("MiniMission.Task.ActionReceive") }));
			fsm.GetStateWithName("Show").outConnections.Clear();
			fsm.GetStateWithName("Show").AddTransition(Game.When(() => Get<int>(state, "UserMiniMissionId") != 0), fsm.GetStateWithName("Receive"));
			fsm.GetStateWithName("Receive").AddTransition(null, fsm.GetStateWithName("Show"));
			Scenes.Open(root);
			object popup = Get(manager, "frontCanvas.rewardPopup");
			g.AddTap("close on the reward popup", () => Shown(popup) && !Get<Animator>(popup, "animator").GetBool("IsClose"), () => Call(popup, "Close"));
		}

		/// <summary>
		/// Player profile (additive, scene "Status": PlayerStatus.Manager.Show(id), from a guild member's or a chat row's
		/// button): stand by until shown, set up (the detail of the user on top of its stack), the profile. Its edit
		/// buttons send UserName, UserComment and Title: the input form, whose close submits (Submit) the name or the
		/// comment; the title list, whose rows set title_id (the title changes), closed by back (Status). Record shows
		/// the battle record; Register asks whether to issue a password (Entry issues it, then its result, Password).
		/// Show(id) while shown reloads (Reload); back goes to the previous user (Previous) or closes (Close, Standby).
		/// </summary>
		public static void Status(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("Status");
			Component manager = Add(root, "PlayerStatus.Manager");
			ScenesWeapons.Rows(Get(manager, "statusCanvas.titleSelect.reuseScroll"), "PlayerStatus.UI.TitleParts");
			object state = Get(manager, "state");
			var owner = (FSMOwner)Get(state, "owner");
			const string task = "PlayerStatus.Task.";
			Func<string, string, ActionTask> act = (name, type) => type == null ? Action(task + name) : Action(task + name, ("type", type));
			var fsm = g.Flow(owner, "Status",
				("Standby", new[] { act("ActionStandby", null) }),
				("Setup", new[] { act("ActionSetup", null) }),
				("Status", new[] { act("ActionStatus", null) }),
				("UserName", new[] { act("ActionUserName", "Confirm") }),
				("UserNameSubmit", new[] { act("ActionUserName", "Submit") }),
				("Comment", new[] { act("ActionComment", "Confirm") }),
				("CommentSubmit", new[] { act("ActionComment", "Submit") }),
				("TitleSetup", new[] { act("ActionTitle", "Setup") }),
				("TitleSelect", new[] { act("ActionTitle", "Select") }),
				("TitleChange", new[] { act("ActionTitle", "Change") }),
				("TitleClose", new[] { act("ActionTitle", "Close") }),
				("Record", new[] { act("ActionRecord", "Show") }),
				("RecordView", new[] { act("ActionRecord", "View") }),
				("RecordHide", new[] { act("ActionRecord", "Hide") }),
				("Register", new[] { act("ActionRegister", "Register") }),
				("Entry", new[] { act("ActionRegister", "Entry") }),
				("Password", new[] { act("ActionRegister", "Result") }),
				("Previous", new[] { act("ActionStack", "Pop") }),
				("Reload", new[] { act("ActionStack", "Reload") }),
				("Close", new[] { act("ActionClose", null) }));
			foreach (FSMState st in fsm.states.Skip(2)) st.outConnections.Clear();
			Action<string, string, ConditionTask> go = (from, to, condition) => fsm.GetStateWithName(from).AddTransition(condition, fsm.GetStateWithName(to));
			Func<string, ConditionTask> on = key => Condition(task + "ConditionEvent", ("sendKey", key));
			foreach (var (key, to) in new[] { ("UserName", "UserName"), ("UserComment", "Comment"), ("Title", "TitleSetup"), ("Record", "Record"), ("Register", "Register"), ("Previous", "Previous"), ("Reload", "Reload") })
				go("Status", to, on(key));
			go("Status", "Close", Condition(task + "ConditionActive"));
			foreach (var (form, submit) in new[] { ("UserName", "UserNameSubmit"), ("Comment", "CommentSubmit") })
			{
				go(form, submit, on("Submit"));
				go(form, "Status", on("Status"));
				go(submit, "Status", on("Error"));
				go(submit, "Status", null);
			}
			go("TitleSetup", "TitleSelect", null);
			go("TitleSelect", "TitleChange", Game.When(() => Get<int>(state, "TitleId") != 0));
			go("TitleChange", "TitleSelect", null);
			go("TitleSelect", "TitleClose", on("Status"));
			go("TitleClose", "Status", null);
			go("Record", "RecordView", null);
			go("RecordView", "RecordHide", on("Status"));
			go("RecordHide", "Status", null);
			go("Register", "Entry", on("Entry"));
			go("Register", "Status", on("Status"));
			go("Entry", "Password", null);
			go("Password", "Status", on("Status"));
			go("Previous", "Reload", null);
			go("Reload", "Status", null);
			go("Close", "Standby", null);
			Scenes.Open(root);
		}

		/// <summary>
		/// The home screen, part of Root: its state machine on the HomeState's object (its tasks find HomeState on
		/// their agent). Standby until Root's Home task starts a load, then (HomeTop) load the player's data or take
		/// the cached one, make the home, show its top; from the top the quest menu, the quest select and the multi
		/// quest pages on the home's own events; a page asked for from elsewhere goes through Redirect. Each goes
		/// back to Standby once Root switches to another screen (HomeEndCondition).
		/// </summary>
		public static void Home(Game g, GameObject root)
		{
			Component home = Add(Child(root, "Home"), "HomeEngine.HomeScene");
			var state = (Component)Get(home, "homeState");
			var owner = state.gameObject.AddComponent<FSMOwner>();
			Set(state, "owner", owner);
			object billboard = Get(home, "bonus.billboard");
			ScrollPanel(billboard, "reuseScroll", "HomeEngine.UI.ListBanner");
			// The slide banners: a scroll view made for each slide show, cloning a banner for each of the server's.
			Component slides = PrefabOf(Get(home, "canvas.home.dragBanner"), "scrollViewPrefab", "HomeEngine.UI.BannerScrollView");
			Component banner = PrefabOf(slides, "bannerPrefab", "HomeEngine.UI.SlideBanner");
			Add(banner.gameObject, "UIDragScrollView");
			const string task = "HomeEngine.Task.";
			var fsm = g.Flow(owner, "Home",
				("Standby", new[] { Action(task + "ActionStandby") }),
				("Load", new[] { Action(task + "ActionLoad", ("isCache", true)) }),
				("Make", new[] { Action(task + "ActionMake") }),
				("Home", new[] { Action(task + "ActionHomeTop"), Game.Do(() => g.HomeLoaded = true) }));
			FSMState standby = fsm.GetStateWithName("Standby"), top = fsm.GetStateWithName("Home");
			standby.outConnections.Clear();
			FSMState redirect = fsm.AddState("Redirect", Action(task + "ActionRedirect"));
			FSMState menu = fsm.AddState("Menu", Action(task + "ActionQuestMenu"));
			FSMState select = fsm.AddState("Select", Action(task + "ActionQuestSelect"));
			FSMState entry = fsm.AddState("MultiEntry", Action(task + "ActionMultiQuest"));
			FSMState recruit = fsm.AddState("MultiRecruit", Action(task + "ActionMultiQuest"));
			Func<string, ConditionTask> on = key => Condition(task + "ConditionEvent", ("sendKey", key));
			standby.AddTransition(on("HomeTop"), fsm.GetStateWithName("Load"));
			standby.AddTransition(on("Redirect"), redirect);
			// The top's quest button (Home.OnQuest) asks for its page through Redirect too.
			top.AddTransition(on("Redirect"), redirect);
			foreach (FSMState from in new[] { top, redirect, menu, select, entry, recruit })
			{
				from.AddTransition(Condition(task + "HomeEndCondition"), standby);
				foreach (FSMState to in new[] { top, menu, select, entry, recruit })
					if (to != from) from.AddTransition(on(to == top ? "HomeTop" : to == menu ? "QuestMenu" : to == select ? "QuestSelect" : to.name), to);
			}
			g.AddTap("close on the billboard", () => Shown(billboard) && !Get<Animator>(billboard, "animator").GetBool("IsClose"), () => Call(billboard, "Close"));
		}

		/// <summary>Login bonus (additive): standby, then (once asked for) receive today's bonus and show the bonus bar.</summary>
		public static void LoginBonus(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("LoginBonus");
			Component manager = Add(root, "LoginBonus.LoginBonusManager");
			var owner = (FSMOwner)Get(manager, "state.owner");
			g.Flow(owner, "LoginBonus",
				("Standby", new[] { Action("LoginBonus.Task.ActionStandby") }),
				("Load", new[] { Action("LoginBonus.Task.ActionLoad") }),
				("Show", new[] { Action("LoginBonus.Task.ActionShow") }));
			Scenes.Open(root);
		}

		/// <summary>
		/// The option screen (part of the Root scene): waiting until the switcher enables it, shown, its settings
		/// saved to the server once the player leaves it, then waiting for the next visit.
		/// </summary>
		public static void Option(Game g, GameObject root)
		{
			Component scene = Add(root, "OptionEngine.OptionScene");
			var owner = (FSMOwner)Get(scene, "owner");
			var fsm = g.Flow(owner, "Option",
				("Wait", new[] { Action("OptionEngine.ActionWait") }),
				("Show", new[] { Action("OptionEngine.ActionShow") }),
				("Save", new[] { Action("OptionEngine.ActionSave") }));
			FSMState show = fsm.GetStateWithName("Show");
			show.outConnections.Clear();
			show.AddTransition(Condition("OptionEngine.OptionEndCondition"), fsm.GetStateWithName("Save"));
			fsm.GetStateWithName("Save").AddTransition(null, fsm.GetStateWithName("Wait"));
			Scenes.Open(root);
		}
	}
}
