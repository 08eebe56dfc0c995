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
			d["Present"] = ScenesHomeHub.Present;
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
			// The home's present button (its badge follows the player's gifts) opens the gift box; the random login
			// bonus, a state that no key enters, comes after Root's start and sends Home itself once shown.
			keys.Add(("Present", Action("GiftEngine.GiftAction")));
			keys.Add(("RandomLoginBonus", Action("Present.PresentAction")));
			ScenesHomeHub.ViralCampaign(g, Child(root, "ViralCampaign"));
			keys.Add(("ViralCampaign", Action("ViralCampaignEngine.ViralCampaignAction")));
			ScenesHomeHub.Information(g, Child(root, "Information"));
			keys.Add(("Information", Action("InformationEngine.InformationAction")));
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

		/// <summary>
		/// Invite serial (additive): standby, then (once asked for) load the player's serials and show the list; a row's tap
		/// (its id on the blackboard) opens its confirm, the menu's back (the id cleared) the list again. Standby again once
		/// Root switches away.
		/// </summary>
		public static void InviteSerial(Game g, bool additive)
		{
			const string t = "InviteSerial.Task.";
			var root = Scenes.SceneRoot("InviteSerial");
			Component manager = Add(root, "InviteSerial.InviteSerialManager");
			ScrollPanel(Get(manager, "uiCanvas.uiSerials"), "reuseScroll", "InviteSerial.UI.SerialParts");
			var owner = (FSMOwner)Get(manager, "state.owner");
			object state = Get(manager, "state");
			var fsm = g.Flow(owner, "InviteSerial",
				("Standby", new[] { Action(t + "ActionStandby") }),
				("Load", new[] { Action(t + "ActionLoad") }),
				("Show", new[] { Action(t + "ActionShow") }));
			FSMState standby = fsm.GetStateWithName("Standby"), show = fsm.GetStateWithName("Show"), confirm = fsm.AddState("Confirm", Action(t + "ActionConfirm"));
			show.AddTransition(Game.When(() => Get<int>(state, "InviteSerialId") != 0), confirm);
			confirm.AddTransition(Game.When(() => Get<int>(state, "InviteSerialId") == 0), show);
			foreach (FSMState s in new[] { show, confirm }) s.AddTransition(Condition(t + "ConditionStandby"), standby);
			Scenes.Open(root);
		}

		/// <summary>
		/// Gift box (additive): standby, load the gifts, show the list; a row's receive (its gid on the
		/// blackboard) runs the receive, then the list loads again; back to standby once Root switches away
		/// (StandbyCondition). The host closes the received-gift dialog.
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
			foreach (FSMState s in fsm.states.Skip(1)) s.AddTransition(Condition("GiftEngine.Task.StandbyCondition"), fsm.states[0]);
			Scenes.Open(root);
			object confirm = Get(All("Nordatro.SceneFront").First(), "GiftConfirm");
			g.AddTap("OK on the received gift", () => owner.currentStateName == "Receive" && Shown(confirm) && !Get<Animator>(confirm, "animator").GetBool("IsClose"), () => Call(confirm, "Close"));
		}

		/// <summary>
		/// Mini missions (additive): standby, load the missions, show the list; a row's submit (its id on the
		/// blackboard) runs the reward claim, then the list shows again; back to standby once Root switches away.
		/// The host closes the reward popup.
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
			// Back to standby once Root switches away (ConditionStandby), for the next visit.
			foreach (FSMState s in fsm.states.Skip(1))
				s.outConnections.Insert(0, new FSMConnection { sourceNode = s, targetNode = fsm.states[0], condition = Condition("MiniMission.Task.ConditionStandby") });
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
		/// their agent). Standby until Root's Home task starts a load, then (HomeTop) load the player's data (each visit,
		/// ActionLoad without its cache, so that the header shows what the server holds), make the home, the special (daily) bonus, the login bonus campaigns' sheets, the
		/// information pop-up and the billboard of banners, each shown only when its data asks for it (the billboard
		/// always), then its top, where the banners' images load alongside; from the top the quest menu, the quest
		/// select and the multi quest pages on the home's own events, the redirect (a page asked for) and the
		/// header's layoff; a page asked for from elsewhere goes through Redirect. Every state goes back to Standby once
		/// Root switches to another screen (HomeEndCondition), e.g. on a billboard banner's link.
		/// </summary>
		public static void Home(Game g, GameObject root)
		{
			Component home = Add(Child(root, "Home"), "HomeEngine.HomeScene");
			var state = (Component)Get(home, "homeState");
			var owner = state.gameObject.AddComponent<FSMOwner>();
			Set(state, "owner", owner);
			BonusPanels(home);
			object billboard = Get(home, "bonus.billboard");
			ScrollPanel(billboard, "reuseScroll", "HomeEngine.UI.ListBanner");
			// The slide banners: a scroll view made for each slide show, cloning a banner for each of the server's.
			Component slides = PrefabOf(Get(home, "canvas.home.dragBanner"), "scrollViewPrefab", "HomeEngine.UI.BannerScrollView");
			Component banner = PrefabOf(slides, "bannerPrefab", "HomeEngine.UI.SlideBanner");
			Add(banner.gameObject, "UIDragScrollView");
			const string task = "HomeEngine.Task.";
			var fsm = g.Flow(owner, "Home",
				("Standby", new[] { Action(task + "ActionStandby") }),
				("Load", new[] { Action(task + "ActionLoad") }),
				("Make", new[] { Action(task + "ActionMake") }),
				("SpecialBonus", new[] { Action(task + "ActionSpecialBonus") }),
				("DailyBonus", new[] { Action(task + "ActionDailyBonus") }),
				("Information", new[] { Action(task + "ActionInformation") }),
				("Banner", new[] { Action(task + "ActionBanner") }),
				("Home", new[] { Action(task + "ActionHomeTop"), Action(task + "ActionConcurrent"), Game.Do(() => g.HomeLoaded = true) }));
			FSMState standby = fsm.GetStateWithName("Standby"), top = fsm.GetStateWithName("Home");
			standby.outConnections.Clear();
			FSMState redirect = fsm.AddState("Redirect", Action(task + "ActionRedirect"));
			FSMState menu = fsm.AddState("Menu", Action(task + "ActionQuestMenu"));
			FSMState select = fsm.AddState("Select", Action(task + "ActionQuestSelect"));
			FSMState entry = fsm.AddState("MultiEntry", Action(task + "ActionMultiQuest"));
			FSMState recruit = fsm.AddState("MultiRecruit", Action(task + "ActionMultiQuest"));
			ActionTask layoffTask = Action(task + "ActionLayoff");
			FSMState layoff = fsm.AddState("Layoff", layoffTask, Action(task + "ActionConcurrent"));
			Func<string, ConditionTask> on = key => Condition(task + "ConditionEvent", ("sendKey", key));
			standby.AddTransition(on("HomeTop"), fsm.GetStateWithName("Load"));
			standby.AddTransition(on("Redirect"), redirect);
			// The header's title button on the top: the girl's layoff (the banners' loader steps it), then the top again.
			top.AddTransition(on("Layoff"), layoff);
			layoff.AddTransition(Game.When(() => !layoffTask.isRunning), top);
			foreach (FSMState from in fsm.states.Where(s => s != standby))
				from.AddTransition(Condition(task + "HomeEndCondition"), standby);
			foreach (FSMState from in new[] { top, redirect, menu, select, entry, recruit, layoff })
			{
				if (from != redirect && from != layoff) from.AddTransition(on("Redirect"), redirect);
				foreach (FSMState to in new[] { top, menu, select, entry, recruit })
					if (to != from && from != layoff) from.AddTransition(on(to == top ? "HomeTop" : to == menu ? "QuestMenu" : to == select ? "QuestSelect" : to.name), to);
			}
			g.AddTap("close on the billboard", () => Shown(billboard) && !Get<Animator>(billboard, "animator").GetBool("IsClose"), () => Call(billboard, "Close"));
			object bonus = Get(home, "bonus"), daily = Get(home, "bonus.daily"), information = Get(home, "bonus.information");
			g.AddTap("close on the special bonus", () => fsm.currentStateName == "SpecialBonus" && Shown(Get(bonus, "bonusFlame")) && !Get<bool>(bonus, "IsClose"), () => Call(bonus, "OnClose"));
			g.AddTap("close on the login bonus campaign's sheet", () => fsm.currentStateName == "DailyBonus" && Shown(Get(daily, "bonusFlame")) && !Get<bool>(daily, "IsClose"), () => Call(daily, "OnClose"));
			g.AddTap("close on the information", () => Shown(information) && !Get<Animator>(information, "animator").GetBool("IsClose"), () => Call(information, "Close"));
		}

		/// <summary>
		/// The bonus canvas's panels as the scene holds them: the campaign sheet, the billboard and the information
		/// pop-up beside the bonus canvas, hidden (their tasks show them while the bonus canvas is off, which only the
		/// special bonus turns on), each group and day of the special bonus with its get mark (an image and its
		/// effect), the sheet's first icon, and the information list's two row templates (with an image, text only).
		/// </summary>
		static void BonusPanels(Component home)
		{
			var bonus = (Component)Get(home, "bonus");
			foreach (string panel in new[] { "daily", "billboard", "information" })
			{
				var c = (Component)Get(bonus, panel);
				c.transform.SetParent(home.transform, false);
				c.gameObject.SetActive(false);
			}
			foreach (object item in (Array)Get(bonus, "bonusItems"))
				foreach (var anim in new[] { Get(item, "bonusGetAnim") }.Concat(((Array)Get(item, "dayItems")).Cast<object>().Select(day => Get(day, "getAnim"))))
				{
					GameObject mark = ((Component)anim).gameObject;
					mark.AddComponent<UnityEngine.UI.Image>();
					Add(mark, "HomeEngine.UI.BonusGet");
				}
			object daily = Get(bonus, "daily");
			Call(Get(daily, "items"), "Add", Add(Child(((Component)Get(daily, "iconParent")).gameObject, "DailyItem"), "HomeEngine.UI.DailyItem"));
			object information = Get(bonus, "information");
			var rows = (GameObject[])Get(information, "items");
			Add(rows[0], "HomeEngine.UI.InfoBanner");
			Add(rows[1], "HomeEngine.UI.InfoMessage");
			var scroll = (Component)Get(information, "scrollRect");
			Set(scroll, "content", Child(scroll.gameObject, "Content").transform);
		}

		/// <summary>
		/// Login bonus (additive; nothing of the game opens it): standby, then (once asked for) receive today's bonus
		/// and show the bonus bar; its touch (the blackboard's effect_start) plays the effect, then the reward
		/// pop-up, whose close receives again and shows the bar; back to standby once Root switches away
		/// (ConditionStandby), so that a second visit shows it again.
		/// </summary>
		public static void LoginBonus(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("LoginBonus");
			Component manager = Add(root, "LoginBonus.LoginBonusManager");
			var owner = (FSMOwner)Get(manager, "state.owner");
			object state = Get(manager, "state");
			var fsm = g.Flow(owner, "LoginBonus",
				("Standby", new[] { Action("LoginBonus.Task.ActionStandby") }),
				("Load", new[] { Action("LoginBonus.Task.ActionLoad") }),
				("Show", new[] { Action("LoginBonus.Task.ActionShow") }),
				("Effect", new[] { Action("LoginBonus.Task.ActionEffect") }),
				("Reward", new[] { Action("LoginBonus.Task.ActionReward") }));
			List<FSMState> states = fsm.states;
			states[2].outConnections.Clear();
			states[2].AddTransition(Game.When(() => Get<bool>(state, "EffectStart")), states[3]);
			states[4].AddTransition(null, states[1]);
			foreach (FSMState s in states.Skip(1)) s.outConnections.Insert(0, new FSMConnection { sourceNode = s, targetNode = states[0], condition = Condition("LoginBonus.Task.ConditionStandby") });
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
