// The start: the builders of the multiplayer rooms (the multi quest screen of Root, the war room), the area
// battle, the guild and the chats: each creates the scene's real root classes, their serialized references
// filled as the editor would have them, and runs the scene's real tasks in the states and on the events that
// its code names.
using System;
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static class ScenesRooms
	{
		/// <summary>
		/// A state for each (name, tasks), all entered on the event of their name from every other state; the
		/// first is the start state.
		/// </summary>
		static FSM Events(Game g, FSMOwner owner, string label, Func<string, ConditionTask> on, params (string state, ActionTask[] tasks)[] states)
		{
			FSM fsm = g.Flow(owner, label, states[0]);
			foreach (var s in states.Skip(1)) fsm.AddState(s.state, s.tasks);
			foreach (FSMState from in fsm.states)
			{
				from.outConnections.Clear();
				foreach (FSMState to in fsm.states.Where(t => t != from)) from.AddTransition(on(to.name), to);
			}
			return fsm;
		}

		/// <summary>Goes from one state to another once the task has ended (the state's other tasks run on).</summary>
		static void AfterTask(FSM fsm, string from, ActionTask task, string to)
		{
			fsm.GetStateWithName(from).AddTransition(Game.When(() => !task.isRunning), fsm.GetStateWithName(to));
		}

		/// <summary>The GameObject prefab that a field holds, carrying the named component (on RectTransforms, as a UI prefab is).</summary>
		static Component PrefabObject(object holder, string field, string typeName)
		{
			var go = Get<GameObject>(holder, field);
			if (go == null) Set(holder, field, go = AsPrefab(new GameObject(field)));
			Component c = Add(go, typeName);
			Rects(go);
			return c;
		}

		// ---------------- MultiQuest (part of Root) ----------------

		/// <summary>
		/// The multi quest screen of Root (MultiQuestSceneManager, whose fields the home's multi quest buttons
		/// set): standby until the start flag, then by the scene type the room's creation (the event areas, an
		/// area's quests, the ready screen with the decks, the room made and its members awaited) or an entry
		/// (the ready screen, then the room list or the number pad, the room entered and its members awaited);
		/// once the room starts, the battle is loaded. Every state is entered on the event of its name
		/// (MultiQuestSceneManager.SceneSendKey) and goes back to standby once the screen is left.
		/// </summary>
		public static void MultiQuest(Game g, GameObject root)
		{
			GameObject go = Child(root, "MultiQuest");
			Component manager = Add(go, "MultiQuestEngine.MultiQuestSceneManager");
			Add(go, "MultiQuestEngine.MultiQuestScene");
			var owner = (FSMOwner)Get(manager, "owner");
			Set(Get(manager, "state"), "owner", owner);
			Rects(go);
			// The ready screen's deck view, cloned with its decks; the number pad; the members' tiles; the lists' rows.
			Component ready = (Component)Get(manager, "readyUI");
			Component drag = PrefabObject(ready, "dragViewPrefab", "MultiQuestEngine.MultiQuestDragView");
			// The decks' row: laid out, wrapped and centred by the row's own components, inside the scroll view's panel.
			var row = Get<GameObject>(drag, "deckParent");
			row.transform.SetParent(((Component)Get(drag, "scrollView")).transform, false);
			foreach (var (field, type) in new[] { ("grid", "UIGrid"), ("wrapContent", "UIWrapContent"), ("centerOnChild", "UICenterOnChild") })
			{
				UnityEngine.Object.DestroyImmediate(((Component)Get(drag, field)).gameObject);
				Set(drag, field, Add(row, type));
			}
			Set(drag, "panel", Add(((Component)Get(drag, "scrollView")).gameObject, "UIPanel"));
			Component deck = PrefabObject(drag, "deckPrefab", "Nordatro.UI.PartySelect");
			foreach (string taps in new[] { "weaponLongTaps", "partnerLongTaps" })
				foreach (Component tap in (Array)Get(deck, taps)) Add(tap.gameObject, "UIDragScrollView");
			ScenesBattle.DamageEffects(deck);
			var levels = (Array)Get(drag, "levelSelects");
			for (int i = 0; i < levels.Length; i++) Set(levels.GetValue(i), "type", Math.Min(i + 1, 3));
			foreach (Component dots in drag.GetComponentsInChildren(T("Nordatro.UI.ScrollPosition"), true)) PrefabOf(dots, "prefab", "Nordatro.UI.ScrollDot");
			Component matching = (Component)Get(manager, "matchingUI");
			PrefabObject(matching, "matchingUserPrefab", "MultiQuestEngine.MatchingUser");
			Add(Get<GameObject>(matching, "userParent"), "UIGrid");
			((Component)Get(matching, "button")).gameObject.AddComponent<UnityEngine.UI.Image>();
			Component rooms = (Component)Get(manager, "roomListUI.roomScrollView");
			PrefabObject(rooms, "roomPrefab", "MultiQuestEngine.Room");
			PrefabObject(rooms, "makeRoomPrefab", "MultiQuestEngine.MultiQuestCreateRoom");
			Component areas = PrefabOf(Get(manager, "areaListUI"), "scrollViewPrefab", "MultiQuestEngine.MultiQuestScrollView");
			PrefabOf(areas, "multiQuestPartsPrefab", "MultiQuestEngine.MultiQuestParts");
			Unset(Get(manager, "areaListUI"), "scroll");
			// The selection tween: the area list fades as a group, the picked area is lifted onto the list's holder,
			// the list's particle plays and the receiver's white mask fades in.
			object select = Get(manager, "selectTween"), areaList = Get(manager, "areaListUI");
			Set(select, "listFade", ((Component)Get(areaList, "listFade")).transform);
			Set(select, "selectItem", Get(areaList, "selectEvent"));
			Set(select, "particle", ((Component)Get(areaList, "selectParticle")).transform);
			Set(select, "whiteMask", Get(manager, "receiver.whiteMask.image"));
			Component quests = PrefabOf(Get(manager, "questListUI"), "scrollViewPrefab", "MultiQuestEngine.QuestScrollView");
			PrefabOf(quests, "questPartsPrefab", "MultiQuestEngine.QuestParts");
			Unset(Get(manager, "questListUI"), "scroll");
			Component advents = PrefabOf(Get(manager, "adventListUI"), "scrollViewPrefab", "MultiQuestEngine.AdventScrollView");
			PrefabOf(advents, "eventPartsPrefab", "EventQuestEngine.UI.AdventParts");
			Unset(Get(manager, "adventListUI"), "scroll");

			string t = "MultiQuestEngine.";
			Func<string, ActionTask[]> on = task => new[] { Action(t + task), Action(t + "MultiQuestStandbyCheckAction") };
			ActionTask questLoad = Action(t + "QuestLoadAction");
			var fsm = Events(g, owner, "MultiQuest", key => Condition(t + "MultiQuestSceneCondition", ("sendKey", key)),
				("Standby", new[] { Action(t + "MultiQuestStandbyAction") }),
				("Select", on("MultiQuestSelectAction")),
				("AreaLoad", new[] { Action(t + "MultiQuestBgLoadAction"), Action(t + "MultiQuestAreaLoadAction"), Action(t + "MultiQuestStandbyCheckAction") }),
				("AreaList", on("MultiQuestAreaListAction")),
				("AdventList", new[] { Action(t + "MultiQuestAdventAction", ("type", "Setup")), Action(t + "MultiQuestStandbyCheckAction") }),
				("UnlockConfirm", on("MultiQuestUnlockConfirmAction")),
				("UnlockCancel", on("MultiQuestUnlockCancelAction")),
				("UnlockSubmit", on("MultiQuestUnlockSubmitAction")),
				("AreaReset", on("MultiQuestAreaResetAction")),
				("QuestLoad", new[] { Action(t + "ActionAreaMove", ("type", "Start")), questLoad, Action(t + "MultiQuestStandbyCheckAction") }),
				("QuestSetup", new[] { Action(t + "ActionAreaMove", ("type", "End")), Action(t + "QuestSetupAction"), Action(t + "MultiQuestStandbyCheckAction") }),
				("QuestList", on("QuestListAction")),
				("Ready", on("MultiQuestReadyAction")),
				("RoomList", on("RoomListAction")),
				("Numbers", on("MultiQuestNumbersAction")),
				("Matching", on("MultiQuestMatchingAction")),
				("BattleLoad", on("MultiQuestBattleLoadAction")));
			// Nothing sends QuestSetup: the area's quests are set up once they are loaded.
			AfterTask(fsm, "QuestLoad", questLoad, "QuestSetup");
		}

		// ---------------- AreaBattle (part of Root) ----------------

		/// <summary>
		/// The area battle screen of Root: standby until Root's task loads it, then the view that its opener asked
		/// for (AreaBattleManager.SetOpenState; the normal start is the top). From the top (the player's rank and
		/// area): the defence plans (one picked is sent, then listed again), the area's ranking, the total
		/// ranking and the champions, the ranking rewards, the area move; the battle button (or a ranker's) picks
		/// the rival and shows the match (another one on reload), whose entry opens the PvP items and then
		/// enters the battle. The back button sends the key that the views before set (ActionPrevious): the top
		/// and the total ranking lead back out of the screen. Every state goes back to standby once the screen is
		/// left (ConditionActive).
		/// </summary>
		public static void AreaBattle(Game g, GameObject root)
		{
			GameObject go = Child(root, "AreaBattle");
			Component manager = Add(go, "AreaBattle.AreaBattleManager");
			var owner = (FSMOwner)Get(manager, "fsm.owner");
			Rects(go);
			// The lists' rows and the ranking canvas's ranks.
			foreach (var (list, row) in new[] { ("uiCanvas.areaMove", "AreaMoveParts"), ("uiCanvas.areaRanking", "AreaRankingParts"), ("uiCanvas.defensePolicy", "DefenseParts"),
				("uiCanvas.firstRankers", "FirstRankerParts"), ("uiCanvas.rankReward", "RewardItem"), ("frontCanvas.itemSelect", "BattleItem") })
				ScenesHome.ScrollPanel(Get(manager, list), "reuseScroll", "AreaBattle.UI." + row);
			foreach (string rank in new[] { "prefabRankS", "prefabRankA", "prefabRankB", "prefabRankC" }) PrefabOf(Get(manager, "uiRanking"), rank, "AreaBattle.UI.TotalRankingParts");

			string t = "AreaBattle.Task.";
			Func<string, ActionTask[], (string, ActionTask[])> view = (name, tasks) => (name, tasks.Concat(new[] { Action(t + "ActionAssetLoad") }).ToArray());
			Func<string, ActionTask> previous = key => Action(t + "ActionPrevious", ("previous", key));
			ActionTask match = Action(t + "ActionMatch", ("type", "Load"), ("isReload", true)), reload = Action(t + "ActionMatch", ("type", "Reload"), ("isReload", true)),
				close = Action(t + "ActionItem", ("type", "Close")), plan = Action(t + "ActionDefense", ("type", "Setup")),
				move = Action(t + "ActionAreaMove", ("type", "Move")), rankArea = Action(t + "ActionAreaSwitch", ("type", "Switch"));
			var fsm = g.Flow(owner, "AreaBattle",
				("Standby", new[] { Action(t + "ActionStandby") }),
				view("TopView", new[] { Action(t + "ActionTop", ("type", "Load")), previous("TopView") }),
				view("MatchView", new[] { match }),
				view("RankMatchView", new[] { Action(t + "ActionMatch", ("type", "View"), ("isReload", true)) }),
				view("MatchReload", new[] { reload }),
				view("Item", new[] { Action(t + "ActionItem", ("type", "Setup")) }),
				view("ItemClose", new[] { close }),
				view("Entry", new[] { Action(t + "ActionEntry") }),
				view("DefenseView", new[] { Action(t + "ActionDefense", ("type", "Load")) }),
				view("DefenseSetup", new[] { plan }),
				view("AreaRank", new[] { Action(t + "ActionAreaRank") }),
				view("TotalRank", new[] { Action(t + "ActionTotalRank"), previous("TotalRanking") }),
				view("FirstRank", new[] { Action(t + "ActionFirstRank"), previous("TotalRanking") }),
				view("Reward", new[] { Action(t + "ActionReward") }),
				view("AreaList", new[] { Action(t + "ActionAreaMove", ("type", "View")) }),
				view("AreaMove", new[] { move }),
				view("RankAreaList", new[] { Action(t + "ActionAreaSwitch", ("type", "View")) }),
				view("RankAreaSwitch", new[] { rankArea }),
				view("Back", new[] { Action(t + "ActionBack") }));
			FSMState standby = fsm.GetStateWithName("Standby");
			foreach (FSMState s in fsm.states)
			{
				s.outConnections.Clear();
				if (s != standby) s.AddTransition(Condition(t + "ConditionActive"), standby);
			}
			Action<string, string, string> on = (from, key, to) => fsm.GetStateWithName(from).AddTransition(Condition(t + "ConditionEvent", ("sendKey", key)), fsm.GetStateWithName(to));
			Action<string, ActionTask, string> after = (from, task, to) => AfterTask(fsm, from, task, to);
			// The opener's view (ActionStandby sends its key), or the top for the normal start.
			foreach (var (key, to) in new[] { ("TopView", "TopView"), ("TotalRanking", "TotalRank"), ("AreaRanking", "AreaRank"), ("FirstRankers", "FirstRank") }) on("Standby", key, to);
			Type openState = T("AreaBattle.OpenState");
			standby.AddTransition(Game.When(() => Get<bool>(Get(manager, "scene"), "IsLoad") && Get(manager, "openState").Equals(Enum.Parse(openState, "AreaBattle"))), fsm.GetStateWithName("TopView"));
			// The top's buttons; its back leaves.
			foreach (var (key, to) in new[] { ("MatchView", "MatchView"), ("DefenseView", "DefenseView"), ("AreaRanking", "AreaRank"), ("Reward", "Reward"), ("AreaList", "AreaList"), ("TopView", "Back") }) on("TopView", key, to);
			// The match: its rival picked, then shown; reload, entry (the items, then the battle), back.
			after("MatchView", match, "RankMatchView");
			on("RankMatchView", "MatchReload", "MatchReload");
			after("MatchReload", reload, "RankMatchView");
			on("RankMatchView", "Entry", "Item");
			on("Item", "Entry", "Entry");
			on("Item", "ItemClose", "ItemClose");
			after("ItemClose", close, "RankMatchView");
			// The defence plans: the one picked sent, then the list again.
			on("DefenseView", "DefenseSetup", "DefenseSetup");
			after("DefenseSetup", plan, "DefenseView");
			// The rankings and the champions, each with the others' buttons; a ranker's battle button.
			foreach (var (key, to) in new[] { ("TotalRanking", "TotalRank"), ("AreaList", "RankAreaList") }) on("AreaRank", key, to);
			foreach (var (key, to) in new[] { ("AreaRanking", "AreaRank"), ("FirstRankers", "FirstRank"), ("MatchView", "MatchView"), ("TotalRanking", "Back") }) on("TotalRank", key, to);
			foreach (var (key, to) in new[] { ("TotalRanking", "TotalRank"), ("AreaRanking", "AreaRank") }) on("FirstRank", key, to);
			on("RankAreaList", "AreaMove", "RankAreaSwitch");
			after("RankAreaSwitch", rankArea, "AreaRank");
			// The area move: the area picked, then the top of the new area.
			on("AreaList", "AreaMove", "AreaMove");
			after("AreaMove", move, "TopView");
			// Back (the key the views before set) from the views below the top or the total ranking.
			foreach (string from in new[] { "MatchView", "RankMatchView", "MatchReload", "DefenseView", "AreaRank", "Reward", "AreaList", "RankAreaList" })
			{
				on(from, "TopView", "TopView");
				if (from != "AreaRank") on(from, "TotalRanking", "TotalRank");
			}
		}

		// ---------------- GuildPortal ----------------

		/// <summary>
		/// An endless list (InfiniteScroll) as the scene has it: its row prefab carrying the row's class, and its rows
		/// filled by the screen's method (onUpdateItem, wired in the editor) for the list's length; the rows past it
		/// are hidden.
		/// </summary>
		static void Endless(object holder, string rowType)
		{
			var scroll = (InfiniteScroll)Get(holder, "scroll");
			var row = new GameObject("row", typeof(RectTransform));
			Add(row, rowType);
			((RectTransform)row.transform).sizeDelta = new Vector2(100, 100);
			Set(scroll, "itemBase", AsPrefab(row).transform);
			var fill = (UnityEngine.Events.UnityAction<int, GameObject>)Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction<int, GameObject>), holder, "OnUpdateItem");
			scroll.onUpdateItem.AddListener((index, obj) =>
			{
				obj.SetActive(index < scroll.maximumItemCont);
				if (obj.activeSelf) fill(index, obj);
			});
		}

		/// <summary>
		/// The guild (scene GuildPortal, loaded by Guild.GuildAction): standby until it is loaded, then the player's
		/// guild loaded (its prologue story, if any, first). Without a guild, the portal: create (the form, then the
		/// guild made), search (the form, the guilds found, one joined or asked to join), the board (a request for
		/// invites written) and the invites to the player (one joined). In a guild, its room: the members (a
		/// member's role changed), the emblems (platinum invested), the invites (one sent to a player who waits),
		/// the join requests (one accepted) and the settings (name, description, plans changed; the guild left).
		/// A guild made, joined or left goes back through the load (ActionSwitch, ActionLoad). Each screen's way
		/// back is the blackboard value that its back button resets (PortalState, RoomState, GuildSearch, UserId);
		/// every state goes back to standby once the scene is left (ConditionStandby). The blackboard values
		/// (GuildFSM) that the screens set are the conditions of the transitions.
		/// </summary>
		public static void GuildPortal(Game g, bool additive)
		{
			Scenes.Lasting(g);
			IconAtlas();
			var root = Scenes.SceneRoot("GuildPortal");
			Component manager = Add(root, "Guild.GuildManager");
			object state = Get(manager, "state");
			// The flow starts after the scene's other objects (its lists make their rows on their own Start, as the
			// scene loads, before the flow's standby hides them).
			UnityEngine.Object.Destroy(((Component)Get(state, "owner")).gameObject);
			var owner = Child(root, "FSM").AddComponent<FSMOwner>();
			Set(state, "owner", owner);
			Rects(root);
			foreach (var (list, row) in new[] { ("guildJoinList", "Guild.UI.GuildJoinItem"), ("guildMember", "Guild.UI.MemberItem"), ("guildRole", "Guild.UI.RoleItem"),
				("memberRecruit", "Guild.UI.RecruitItem"), ("memberRequest", "Guild.UI.RecruitItem"), ("guildEmblem", "Guild.UI.EmblemItem") })
				Endless(Get(manager, "uiCanvas." + list), row);
			// The guild card's first emblem gauge (the others are cloned from it).
			var card = Get(manager, "uiCanvas.uiRoom.guildCard");
			((System.Collections.IList)Get(card, "gauges")).Add(Add(Child(Get<GameObject>(card, "gaugeRoot.gameObject"), "Gauge"), "Guild.UI.EffectGauge"));

			string t = "Guild.Task.";
			Func<string, (string, object)[], ActionTask> task = (name, fields) => Action(t + name, fields);
			ActionTask load = task("ActionLoad", new (string, object)[0]), loadFinish = task("ActionLoadFinish", new (string, object)[0]),
				portal = task("ActionPortal", new[] { ("type", (object)"Load") }), change = task("ActionPortal", new[] { ("type", (object)"Change") }),
				searchLoad = task("ActionGuildSearch", new[] { ("type", (object)"Load") }), recruitLoad = task("ActionGuildRecruit", new[] { ("type", (object)"Load") }),
				join = task("ActionGuildJoin", new (string, object)[0]), room = task("ActionRoom", new[] { ("type", (object)"Load") }),
				roleChange = task("ActionGuildRole", new[] { ("type", (object)"Change") }), enhance = task("ActionRoomEmblem", new[] { ("type", (object)"Enhance") }),
				invite = task("ActionRoomRecruit", new[] { ("type", (object)"Invite") }), accept = task("ActionRoomRequest", new[] { ("type", (object)"Join") }),
				update = task("ActionRoomSetting", new[] { ("type", (object)"Update") }), leave = task("ActionGuildLeave", new (string, object)[0]),
				write = task("ActionGuildRequest", new[] { ("type", (object)"Write") });
			Func<string, string, ActionTask[]> one = (name, type) => new[] { task(name, new[] { ("type", (object)type) }) };
			var fsm = g.Flow(owner, "Guild",
				("Standby", new[] { Action(t + "ActionStandby") }),
				("Load", new[] { load }),
				("Scenario", new[] { Action(t + "ActionScenario") }),
				("LoadFinish", new[] { loadFinish }),
				("Switch", new[] { Action(t + "ActionSwitch") }),
				("PortalLoad", new[] { portal }),
				("Portal", one("ActionPortal", "Show")),
				("PortalChange", new[] { change }),
				("CreateReset", one("ActionGuildCreate", "Reset")),
				("CreateMenu", one("ActionGuildCreate", "Menu")),
				("CreateSubmit", one("ActionGuildCreate", "Submit")),
				("SearchMenu", new[] { task("ActionGuildSearch", new[] { ("type", (object)"Reset") }), task("ActionGuildSearch", new[] { ("type", (object)"Menu") }) }),
				("SearchLoad", new[] { searchLoad }),
				("SearchList", one("ActionGuildSearch", "List")),
				("Join", new[] { join }),
				("RequestMenu", new[] { task("ActionGuildRequest", new[] { ("type", (object)"Reset") }), task("ActionGuildRequest", new[] { ("type", (object)"Menu") }) }),
				("RequestWrite", new[] { write }),
				("RecruitLoad", new[] { recruitLoad }),
				("RecruitList", one("ActionGuildRecruit", "List")),
				("RoomLoad", new[] { room }),
				("Room", one("ActionRoom", "Show")),
				("MemberLoad", one("ActionRoomMember", "Load")),
				("Member", one("ActionRoomMember", "Show")),
				("RoleList", one("ActionGuildRole", "List")),
				("RoleChange", new[] { roleChange }),
				("EmblemLoad", one("ActionRoomEmblem", "Load")),
				("Emblem", one("ActionRoomEmblem", "List")),
				("EmblemEnhance", new[] { enhance }),
				("InviteLoad", one("ActionRoomRecruit", "Load")),
				("InviteList", one("ActionRoomRecruit", "List")),
				("Invite", new[] { invite }),
				("JoinRequestLoad", one("ActionRoomRequest", "Load")),
				("JoinRequestList", one("ActionRoomRequest", "List")),
				("JoinRequestAccept", new[] { accept }),
				("Setting", one("ActionRoomSetting", "Show")),
				("SettingUpdate", new[] { update }),
				("Leave", new[] { leave }));
			FSMState standby = fsm.GetStateWithName("Standby");
			foreach (FSMState s in fsm.states)
			{
				s.outConnections.Clear();
				if (s != standby) s.AddTransition(Condition(t + "ConditionStandby"), standby);
			}
			Func<string, object> value = name => Get(state, name);
			Func<string, string, bool> isState = (name, v) => value(name).ToString() == v;
			Action<string, Func<bool>, string> when = (from, check, to) => fsm.GetStateWithName(from).AddTransition(Game.When(check), fsm.GetStateWithName(to));
			Action<string, string> then = (from, to) => fsm.GetStateWithName(from).AddTransition(null, fsm.GetStateWithName(to));
			Action<string, ActionTask, Func<bool>, string> after = (from, done, check, to) => when(from, () => !done.isRunning && check(), to);
			Func<bool> always = () => true;
			Func<bool> guild = () => (int)value("MyGuildId") != 0, noGuild = () => (int)value("MyGuildId") == 0;
			// The load: the prologue story, or the portal (no guild) or the room.
			then("Standby", "Load");
			after("Load", load, () => !string.IsNullOrEmpty((string)value("Scenario")), "Scenario");
			after("Load", load, always, "LoadFinish");
			after("LoadFinish", loadFinish, noGuild, "PortalLoad");
			after("LoadFinish", loadFinish, guild, "RoomLoad");
			then("Switch", "Load");
			then("PortalLoad", "Portal");
			// The portal's buttons (UIPortal sets PortalState); each screen's back sets it to None: the portal again.
			foreach (var (key, to) in new[] { ("Create", "CreateReset"), ("Search", "SearchMenu"), ("Request", "RequestMenu"), ("Recruit", "RecruitLoad") })
				when("Portal", () => isState("PortalState", key), to);
			foreach (string sub in new[] { "CreateMenu", "SearchMenu", "SearchList", "RequestMenu", "RecruitList" })
				when(sub, () => isState("PortalState", "None"), "PortalChange");
			after("PortalChange", change, always, "Portal");
			// Create: the form's defaults set as the portal opens it (not when a failed submit shows it again);
			// the form submitted (PortalState Submit); made (MyGuildId, once its dialog is closed), or the form again.
			then("CreateReset", "CreateMenu");
			when("CreateMenu", () => isState("PortalState", "Submit"), "CreateSubmit");
			when("CreateSubmit", guild, "Switch");
			when("CreateSubmit", () => isState("PortalState", "Create"), "CreateMenu");
			// Search: the form's search (GuildSearch set), the guilds found; a guild picked (JoinGuildId) is joined:
			// a member (MyGuildId) goes through the load again, a request (JoinGuildId cleared) back to the list.
			when("SearchMenu", () => !isState("GuildSearch", "None"), "SearchLoad");
			after("SearchLoad", searchLoad, always, "SearchList");
			when("SearchList", () => isState("GuildSearch", "None"), "SearchMenu");
			when("SearchList", () => (int)value("JoinGuildId") != 0, "Join");
			when("Join", guild, "Switch");
			after("Join", join, () => (int)value("JoinGuildId") == 0 && isState("PortalState", "Search"), "SearchList");
			after("Join", join, () => (int)value("JoinGuildId") == 0 && isState("PortalState", "Recruit"), "RecruitLoad");
			// The board: the request written (PortalState Submit), then the board again (PortalState Request).
			when("RequestMenu", () => isState("PortalState", "Submit"), "RequestWrite");
			after("RequestWrite", write, () => isState("PortalState", "Request"), "RequestMenu");
			// The invites to the player: a guild picked is joined.
			after("RecruitLoad", recruitLoad, always, "RecruitList");
			when("RecruitList", () => (int)value("JoinGuildId") != 0, "Join");
			// The room: its menu's buttons (RoomState); each screen's back sets it to None: the room again.
			after("RoomLoad", room, always, "Room");
			foreach (var (key, to) in new[] { ("Member", "MemberLoad"), ("Emblem", "EmblemLoad"), ("Recruit", "InviteLoad"), ("Request", "JoinRequestLoad"), ("Setting", "Setting") })
				when("Room", () => isState("RoomState", key), to);
			foreach (string sub in new[] { "MemberLoad", "Member", "EmblemLoad", "Emblem", "InviteLoad", "InviteList", "JoinRequestLoad", "JoinRequestList", "Setting" })
				when(sub, () => isState("RoomState", "None"), "Room");
			// The members: a member's edit (UserId), a role picked (RoleId), the change asked and sent, the members again.
			foreach (string from in new[] { "MemberLoad", "Member" }) when(from, () => (int)value("UserId") != 0, "RoleList");
			when("RoleList", () => (int)value("UserId") == 0, "Member");
			when("RoleList", () => (int)value("RoleId") != -100, "RoleChange");
			after("RoleChange", roleChange, () => (int)value("RoleId") == -100, "Member");
			// The emblems: an emblem's platinum (EmblemId, Platinum) invested, the emblems again.
			foreach (string from in new[] { "EmblemLoad", "Emblem" }) when(from, () => (int)value("Platinum") > 0, "EmblemEnhance");
			after("EmblemEnhance", enhance, always, "Emblem");
			// The invites: a waiting player's invite (UserId) sent, the list again.
			foreach (string from in new[] { "InviteLoad", "InviteList" }) when(from, () => (int)value("UserId") != 0, "Invite");
			after("Invite", invite, always, "InviteList");
			// The join requests: one accepted (UserId), the list again (or the room, once its dialog is closed).
			foreach (string from in new[] { "JoinRequestLoad", "JoinRequestList" }) when(from, () => (int)value("UserId") != 0, "JoinRequestAccept");
			after("JoinRequestAccept", accept, always, "JoinRequestList");
			// The settings: an item changed (GuildName, GuildDescription, GuildPlanType, GuildJoinType) is sent, then the
			// settings again; the leave (JoinGuildId set to the player's guild) leaves, then the load again.
			when("Setting", () => !string.IsNullOrEmpty((string)value("GuildName")) || !string.IsNullOrEmpty((string)value("GuildDescription"))
				|| (int)value("GuildPlanType") > 0 || (int)value("GuildJoinType") > 0, "SettingUpdate");
			after("SettingUpdate", update, always, "Setting");
			when("Setting", () => (int)value("JoinGuildId") != 0 && value("JoinGuildId").Equals(value("MyGuildId")), "Leave");
			after("Leave", leave, always, "Switch");
			Scenes.Open(root);
		}

		// ---------------- GuildBattle ----------------

		/// <summary>
		/// The guild battle (scene GuildBattle, loaded by GuildBattle.GuildBattleAction, which no key of Root's switcher
		/// runs): standby until it is loaded, the load, then the battle (blackboard in_battle) or its information;
		/// back to standby once the scene is left (ConditionStandby).
		/// </summary>
		public static void GuildBattle(Game g, bool additive)
		{
			Scenes.Lasting(g);
			var root = Scenes.SceneRoot("GuildBattle");
			Component manager = Add(root, "GuildBattle.GuildBattleManager");
			object state = Get(manager, "fsm");
			var owner = (FSMOwner)Get(state, "owner");
			Rects(root);
			string t = "GuildBattle.Task.";
			var fsm = g.Flow(owner, "GuildBattle",
				("Standby", new[] { Action(t + "ActionStandby") }),
				("Load", new[] { Action(t + "ActionLoad") }),
				("Info", new[] { Action(t + "ActionInfo") }),
				("Battle", new[] { Action(t + "ActionBattle") }));
			FSMState load = fsm.GetStateWithName("Load"), standby = fsm.GetStateWithName("Standby");
			load.outConnections.Clear();
			load.AddTransition(Game.When(() => load.status.ToString() != "Running" && Get<bool>(state, "InBattle")), fsm.GetStateWithName("Battle"));
			load.AddTransition(null, fsm.GetStateWithName("Info"));
			foreach (FSMState s in fsm.states)
			{
				if (s == standby || s == load) continue;
				s.outConnections.Clear();
				s.AddTransition(Condition(t + "ConditionStandby"), standby);
			}
			load.AddTransition(Condition(t + "ConditionStandby"), standby);
			Scenes.Open(root);
		}

		// ---------------- LogChat (part of Root) ----------------

		/// <summary>
		/// The chat log of Root (LogChatEngine.ChatManager; the footer's log button picks its tab): init, standby
		/// until a tab is picked (ConditionType: the footer's log button, the tabs), then that tab's messages set
		/// up (world, area, guild, spell, notice, question) and reloaded after the server's interval or on a forced
		/// reload. A message typed is posted (ActionMessage) and the tab set up again; a message reported from its
		/// clip dialog (AlertMessageGID) is sent (ActionAlert); a spell typed (SerialCode) is used (ActionSpell).
		/// Another footer button picks standby again.
		/// </summary>
		public static void LogChat(Game g, GameObject root)
		{
			GameObject go = Child(root, "LogChat");
			var owner = go.AddComponent<LegacyNodeCanvas.StateMachines.FSMOwner>();
			Component manager = Add(go, "LogChatEngine.ChatManager");
			Set(manager, "owner", owner);
			// Each tab's log: its message prefabs (UI objects) carry their message classes.
			string[] tabs = { "World", "Area", "Guild", "Spell", "Notice", "Question" };
			foreach (string tab in tabs)
				foreach (var (field, type) in new[] { ("mineMessage", "ChatMessage"), ("otherMessage", "ChatMessage"), ("infoMessage", "InfoMessage") })
					PrefabOf(Get(manager, tab.ToLower() + "Canvas"), field, "LogChatEngine.UI." + type);
			// The tab buttons, one a tab.
			object ui = Get(manager, "uiCanvas");
			var buttons = Array.CreateInstance(T("LogChatEngine.UI.TabButton"), tabs.Length);
			for (int i = 0; i < tabs.Length; i++)
			{
				Component tab = Add(Child(((Component)ui).gameObject, tabs[i] + "Tab"), "LogChatEngine.UI.TabButton");
				Set(tab, "type", tabs[i]);
				buttons.SetValue(tab, i);
			}
			Set(ui, "tabs", buttons);
			Rects(go);

			string t = "LogChatEngine.Task.";
			ActionTask post = Action(t + "ActionMessage"), alert = Action(t + "ActionAlert"), spell = Action(t + "ActionSpell");
			var states = new List<(string, ActionTask[])> { ("Init", new[] { Action(t + "ActionInit") }), ("Standby", new[] { Action(t + "ActionStandby") }) };
			var setups = tabs.ToDictionary(tab => tab, tab => Action(t + "ActionSetup", ("type", tab)));
			var intervals = tabs.ToDictionary(tab => tab, tab => Action(t + "ActionInterval"));
			foreach (string tab in tabs)
			{
				states.Add((tab, new[] { setups[tab] }));
				states.Add((tab + "Interval", new[] { intervals[tab] }));
			}
			states.Add(("PostMessage", new[] { post }));
			states.Add(("Alert", new[] { alert }));
			states.Add(("Spell", new[] { spell }));
			var fsm = g.Flow(owner, "LogChat", states.ToArray());
			foreach (FSMState s in fsm.states) s.outConnections.Clear();
			FSMState init = fsm.GetStateWithName("Init");
			init.AddTransition(null, fsm.GetStateWithName("Standby"));
			Func<bool> posting = () => Get<int>(manager, "PostMessages.Count") > 0;
			// A tab picked, from every state but the init; standby picked, likewise.
			foreach (FSMState s in fsm.states.Where(x => x != init))
			{
				foreach (string tab in tabs.Concat(new[] { "Standby" }))
					if (s.name != tab) s.AddTransition(Condition(t + "ConditionType", ("type", tab)), fsm.GetStateWithName(tab));
			}
			foreach (string tab in tabs)
			{
				FSMState setup = fsm.GetStateWithName(tab), interval = fsm.GetStateWithName(tab + "Interval");
				// The typed message, the report and the spell, on a tab's log.
				foreach (FSMState s in new[] { setup, interval })
				{
					s.AddTransition(Game.When(posting), fsm.GetStateWithName("PostMessage"));
					s.AddTransition(Game.When(() => !string.IsNullOrEmpty(Get<string>(manager, "AlertMessageGID"))), fsm.GetStateWithName("Alert"));
					s.AddTransition(Game.When(() => !string.IsNullOrEmpty(Get<string>(manager, "SerialCode"))), fsm.GetStateWithName("Spell"));
				}
				// Set up, then reloaded after the interval (or at once when a reload is forced).
				setup.AddTransition(null, interval);
				interval.AddTransition(null, setup);
				// After a post, a report or a spell: the current tab again.
				foreach (var (from, task) in new[] { ("PostMessage", post), ("Alert", alert), ("Spell", spell) })
				{
					string current = tab;
					fsm.GetStateWithName(from).AddTransition(Game.When(() => !task.isRunning && Get(manager, "CurrentType").ToString() == current), setup);
				}
			}
		}

		// ---------------- Chat (part of Root) ----------------

		/// <summary>
		/// The chat screen of Root (ChatEngine.ChatScene; Root's Chat key runs ChatAction, the one-line log's
		/// balloon opens it): its views (megaphone, area chat, prayer links, sally actions, news), each a tab whose
		/// messages are fetched when shown and reloaded after the server's interval, the messages' buttons (a
		/// mention, a cheer, the sender's status), the form's send and the popups (confirm, mention, cheer, result)
		/// with their request and close buttons. It has no flow of its own: its buttons run it.
		/// </summary>
		public static void Chat(Game g, GameObject root)
		{
			GameObject go = Child(root, "Chat");
			Component scene = Add(go, "ChatEngine.ChatScene");
			// The screen starts hidden (its camera and container), until it is opened.
			Get<GameObject>(scene, "cameraObject").AddComponent<Camera>();
			Get<GameObject>(scene, "cameraObject").SetActive(false);
			Get<GameObject>(scene, "container").SetActive(false);
			// The messages of each kind, with their buttons; the camera scroll that each view makes.
			foreach (string kind in new[] { "messagePrefab", "messageWithWeaponPrefab", "myMessagePrefab", "mochiMessagePrefab", "infoMessagePrefab", "cheeredNoLinkMessagePrefab" })
			{
				Component message = PrefabObject(scene, kind, "ChatEngine.Message");
				foreach (string button in new[] { "MentionInputAction", "CheerConfirmAction", "ShowStatusAction" })
					Set(Add(Child(message.gameObject, button), "ChatEngine." + button), "message", message);
			}
			Component scroll = PrefabObject(scene, "cameraScrollPrefab", "ChatEngine.ChatCameraScroll");
			// The scroll bar follows the scroll's own camera.
			object bar = Get(scroll, "scrollbar");
			UnityEngine.Object.DestroyImmediate(Get<GameObject>(bar, "scrollCamera"));
			Set(bar, "scrollCamera", ((Component)Get(scroll, "draggableCamera")).gameObject);
			Unset(bar, "cameraScroll");
			Set(bar, "cameraScroll", scroll);
			// The views' tabs; the popups (cloned from their prefab, with its request and close buttons); the form's send.
			foreach (var (view, tab) in new[] { ("megaphoneView", "Megaphone"), ("chatView", "Chat"), ("prayView", "Pray"), ("actionView", "Action"), ("newsView", "News") })
			{
				Set(Get(scene, view + ".tab"), "type", tab);
				((Component)Get(scene, view)).transform.SetParent(Get<GameObject>(scene, "container").transform, false);
			}
			foreach (Component wrapper in go.GetComponentsInChildren(T("ChatEngine.PopupWrapper"), true))
			{
				Component popup = PrefabObject(wrapper, "popupPrefab", "ChatEngine.Popup");
				foreach (string button in new[] { "PostAction", "ClosePopupAction" })
					Set(Add(Child(popup.gameObject, button), "ChatEngine." + button), "popup", popup);
				Rects(popup.gameObject);
			}
			Component form = (Component)Get(scene, "messageForm");
			Set(Add(Child(form.gameObject, "Send"), "ChatEngine.ShowMessageConfirmAction"), "form", form);
			Add(Child(go, "Close"), "ChatEngine.CloseAction");
			// The one-line log's balloon (Global.UI.Manager's) opens the chat.
			Component log = (Component)Get(root.GetComponentInChildren(T("Global.UI.Manager"), true), "OneLineLog");
			Add(((Component)Get(log, "balloon")).gameObject, "Global.UI.Balloon");
			Rects(go);
		}

		// ---------------- WarRoom ----------------

		/// <summary>
		/// The war room (scene WarRoom, loaded by WarRoom.WarRoomAction, which Root's MultiQuest state does not run:
		/// the home's multi quest buttons drive the multi quest screen): standby applies the page's role, area and
		/// quest (WarRoomManager.Page). A host picks an event area (or an advent, or unlocks an area), moves there,
		/// picks a quest and a deck, makes the room and waits in it for the members (stamps sent); a guest picks a
		/// deck, then a room from the lobby (or, for a friend's room, its number) and joins it. Once the room
		/// starts, the battle is loaded. The blackboard values that the screens set (area, quest, room, number,
		/// host) and the events that they send (WarRoom.Task.EventKey) are the transitions; every state goes back
		/// to standby once the scene is left (ConditionStandby).
		/// </summary>
		public static void WarRoom(Game g, bool additive)
		{
			Scenes.Lasting(g);
			IconAtlas();
			var root = Scenes.SceneRoot("WarRoom");
			// The area's move lies deep (the tween's picked area, its parts and banner).
			int depth = MaxDepth;
			MaxDepth = 8;
			Component manager;
			try { manager = Add(root, "WarRoom.WarRoomManager"); }
			finally { MaxDepth = depth; }
			object state = Get(manager, "state");
			var owner = (FSMOwner)Get(state, "owner");
			Rects(root);
			foreach (var (list, row) in new[] { ("uiArea", "AreaItem"), ("uiAdvent", "AdventItem"), ("uiQuest", "QuestItem"), ("uiLobby", "RoomItem") })
				ScenesHome.ScrollPanel(Get(manager, "uiCanvas." + list), "reuseScroll", "WarRoom.UI." + row);
			Component decks = PrefabOf(Get(manager, "uiCanvas.uiDeck"), "scrollViewPrefab", "WarRoom.UI.DeckScrollView");
			Component deck = PrefabOf(decks, "deckPartsPrefab", "Nordatro.UI.PartySelect");
			// A drag on a deck's long-tap areas scrolls the list.
			foreach (string taps in new[] { "weaponLongTaps", "partnerLongTaps" })
				foreach (Component tap in (Array)Get(deck, taps)) Add(tap.gameObject, "UIDragScrollView");
			ScenesBattle.DamageEffects(deck);
			foreach (Component dots in root.GetComponentsInChildren(T("Nordatro.UI.ScrollPosition"), true)) PrefabOf(dots, "prefab", "Nordatro.UI.ScrollDot");
			Endless(Get(manager, "frontCanvas.stampList"), "WarRoom.UI.StampItem");
			// The number pad's five digits.
			object pad = Get(manager, "uiCanvas.uiSearch");
			Set(pad, "inputNumbers", Enumerable.Range(0, 5).Select(n => Child(((Component)pad).gameObject, "Number" + n).AddComponent<UnityEngine.UI.Text>()).ToArray());
			Set(pad, "noneNumbers", Enumerable.Range(0, 5).Select(n => Child(((Component)pad).gameObject, "None" + n)).ToArray());
			// The area list fades out as a group.
			((Component)Get(manager, "uiCanvas.uiArea.areaTween.listFade")).gameObject.AddComponent<CanvasGroup>();

			string t = "WarRoom.Task.";
			Func<string, string, ActionTask> task = (name, type) => type == null ? Action(t + name) : Action(t + name, ("type", type));
			ActionTask areaLoad = task("ActionArea", "Load"), loadFinish = task("ActionLoadFinish", null), advent = task("ActionAdvent", "Load"), open = task("ActionArea", "Open"),
				move = task("ActionMove", null), questLoad = task("ActionQuest", "Load"), deckLoad = task("ActionDeck", "Load"), create = task("ActionRoom", "Create"),
				roomLoad = task("ActionRoom", "Load"), join = task("ActionRoom", "Join"), battle = task("ActionBattle", null);
			var fsm = g.Flow(owner, "WarRoom",
				("Standby", new[] { task("ActionStandby", null) }),
				("AreaLoad", new[] { areaLoad }),
				("AreaSetup", new[] { task("ActionArea", "Setup") }),
				("QuestLoad", new[] { questLoad }),
				("QuestSetup", new[] { task("ActionQuest", "Setup") }),
				("LoadFinish", new[] { loadFinish }),
				("Area", new[] { task("ActionArea", "Show") }),
				("AdventLoad", new[] { advent }),
				("Advent", new[] { task("ActionAdvent", "Show") }),
				("Unlock", new[] { task("ActionArea", "Unlock") }),
				("Open", new[] { open }),
				("Move", new[] { move }),
				("Quest", new[] { task("ActionQuest", "List") }),
				("DeckLoad", new[] { deckLoad }),
				("Deck", new[] { task("ActionDeck", "Show") }),
				("Room", new[] { create }),
				("RoomLoad", new[] { roomLoad }),
				("Guest", new[] { task("ActionRoom", "List") }),
				("Search", new[] { task("ActionRoom", "Search") }),
				("Join", new[] { join }),
				("Match", new[] { task("ActionMatch", null) }),
				("Battle", new[] { battle }));
			FSMState standby = fsm.GetStateWithName("Standby");
			foreach (FSMState s in fsm.states)
			{
				s.outConnections.Clear();
				if (s != standby) s.AddTransition(Condition(t + "ConditionStandby"), standby);
			}
			Func<string, int> number = name => Get<int>(state, name);
			Func<bool> host = () => Get<bool>(state, "IsHost"), limited = () => Get<bool>(state, "IsLimited");
			Func<bool> ready = () => Get<bool>(Get(manager, "scene"), "IsReady");
			Action<string, Func<bool>, string> when = (from, check, to) => fsm.GetStateWithName(from).AddTransition(Game.When(check), fsm.GetStateWithName(to));
			Action<string, string, string> on = (from, key, to) => fsm.GetStateWithName(from).AddTransition(Condition(t + "ConditionEvent", ("sendKey", key)), fsm.GetStateWithName(to));
			Action<string, ActionTask, Func<bool>, string> after = (from, done, check, to) => when(from, () => !done.isRunning && check(), to);
			Func<bool> always = () => true;
			// Standby (the page's role applied): a host loads the areas (and, for an area given, its quests), a guest
			// the decks; the scene is ready once the first screen is made (for a quest given: its decks).
			FSMState first = fsm.GetStateWithName("Standby");
			first.AddTransition(Game.When(() => first.status.ToString() != "Running" && host()), fsm.GetStateWithName("AreaLoad"));
			first.AddTransition(null, fsm.GetStateWithName("DeckLoad"));
			after("AreaLoad", areaLoad, () => number("AreaId") > 0, "QuestLoad");
			after("AreaLoad", areaLoad, always, "AreaSetup");
			after("QuestLoad", questLoad, always, "QuestSetup");
			fsm.GetStateWithName("AreaSetup").AddTransition(null, fsm.GetStateWithName("LoadFinish"));
			fsm.GetStateWithName("QuestSetup").AddTransition(null, fsm.GetStateWithName("LoadFinish"));
			after("LoadFinish", loadFinish, () => !host(), "Deck");
			after("LoadFinish", loadFinish, () => number("QuestId") > 0, "DeckLoad");
			after("LoadFinish", loadFinish, () => number("AreaId") > 0, "Quest");
			after("LoadFinish", loadFinish, always, "Area");
			// The areas: one picked (AreaId) is moved to; a locked one (UnlockId) unlocked once its dialog says so; the advents.
			when("Area", () => number("AreaId") > 0, "Move");
			when("Area", () => number("UnlockId") > 0, "Unlock");
			on("Area", "Advent", "AdventLoad");
			after("AdventLoad", advent, always, "Advent");
			on("Advent", "Area", "Area");
			on("Unlock", "Unlock", "Open");
			when("Unlock", () => number("UnlockId") == 0, "Area");
			after("Open", open, always, "Area");
			after("Move", move, always, "Quest");
			// The quests: one picked (QuestId), then the decks; back (AreaId cleared) or closed: the areas.
			when("Quest", () => number("QuestId") > 0, "DeckLoad");
			when("Quest", () => number("AreaId") == 0, "Area");
			on("Quest", "Close", "Area");
			after("DeckLoad", deckLoad, () => !ready(), "LoadFinish");
			after("DeckLoad", deckLoad, always, "Deck");
			// The decks: entry makes the host's room, or takes a guest to the lobby (a friend's room: the number pad);
			// the host's back (QuestId cleared): the quests.
			FSMState entered = fsm.AddState("Entry");
			entered.AddTransition(Game.When(host), fsm.GetStateWithName("Room"));
			entered.AddTransition(Game.When(limited), fsm.GetStateWithName("Search"));
			entered.AddTransition(null, fsm.GetStateWithName("RoomLoad"));
			on("Deck", "Entry", "Entry");
			when("Deck", () => host() && number("QuestId") == 0, "Quest");
			after("Room", create, always, "Match");
			after("RoomLoad", roomLoad, always, "Guest");
			// The lobby: a room picked (RoomId) is joined; the room's making (IsHost) goes to the areas; reload; back: the decks.
			when("Guest", () => number("RoomId") > 0, "Join");
			when("Guest", host, "AreaLoad");
			on("Guest", "Reload", "RoomLoad");
			on("Guest", "Deck", "Deck");
			// The number pad: the number submitted (RoomNumber) is searched and joined; back: the decks.
			when("Search", () => !string.IsNullOrEmpty(Get<string>(state, "RoomNumber")), "Join");
			on("Search", "Deck", "Deck");
			after("Join", join, () => number("RoomId") > 0, "Match");
			on("Join", "Reload", "RoomLoad");
			// The room: its start (Battle), then the battle; left (RoomId cleared): the decks.
			on("Match", "Battle", "Battle");
			when("Match", () => number("RoomId") == 0, "Deck");
			after("Battle", battle, always, "Match");
			Scenes.Open(root);
		}

	}
}
