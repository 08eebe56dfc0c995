// The start: the builders of the profile and status screens that Root holds (StatusEngine's profile, the weapon and job
// status overlays) and of the memories and comic scenes (Memory, ComicReader), each the screen's real classes and its
// flow of the screen's real tasks.
using System;
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static class ScenesStatus
	{
		/// <summary>The scenes of the group, under the names that the code loads.</summary>
		public static void Register(Dictionary<string, Action<Game, bool>> d)
		{
			d["Memory"] = Memory;
			d["ComicReader"] = ComicReader;
		}

		/// <summary>The profile and status screens, parts of Root that open over the screen shown (no key switches to them).</summary>
		public static void InRoot(Game g, GameObject root, List<(string key, ActionTask task)> keys)
		{
			// The global menus' cameras carry NGUI's UICamera, as in the scene (the profile's close restarts them).
			object background = Get(root.GetComponentInChildren(T("Global.UI.Manager"), true), "Background");
			foreach (string camera in new[] { "GlobalCamera", "BackgroundCamera" }) Add(Get<Camera>(background, camera).gameObject, "UICamera");
			Profile(g, Child(root, "Status"));
			ScenesWeapons.WeaponStatus(g, Child(root, "WeaponStatus"));
			JobStatus(g, Child(root, "JobStatus"));
		}

		/// <summary>A NodeCanvas event check of the plug-in (not in its replacement): holds when an event carries the value (the screens' SendEvent(string.Empty, key)).</summary>
		[Task.EventReceiver("OnCustomEvent")]
		public class CheckEventValue : ConditionTask
		{
			public object value;
			protected override bool OnCheck() { return false; }
			void OnCustomEvent(ParadoxNotion.EventData data) { if (Equals(data.value, value)) YieldReturn(true); }
		}

		/// <summary>Goes from one state to another on a condition.</summary>
		static void On(FSM fsm, string from, string to, ConditionTask condition)
		{
			fsm.GetStateWithName(from).AddTransition(condition, fsm.GetStateWithName(to));
		}

		/// <summary>A reference to another object of the scene, in place of the one that Wire made for it (destroyed).</summary>
		static void Refer(Component holder, string field, object value)
		{
			object made = Get(holder, field);
			var go = made as GameObject ?? (made as Component)?.gameObject;
			if (go != null && go != holder.gameObject) UnityEngine.Object.DestroyImmediate(go);
			Set(holder, field, value);
		}

		/// <summary>A button of the scene, a child object carrying its class.</summary>
		static Component Button(GameObject parent, string name, string type)
		{
			return Add(Child(parent, name), type);
		}

		// ---------------- Profile (StatusEngine, part of Root) ----------------

		/// <summary>
		/// The player's profile (StatusEngine, under Root): the scene manager and its maker; the game menu's status button
		/// (StartStatus) or another player's row (StartOtherStatus) sends Standby, then Load: the user's detail, then Top.
		/// From the top the title's edit button loads the titles (TitleLoad), their rows' buttons change the title and
		/// its back button returns (Top); the password button shows the device change (DeviceChangeIntro, then its issue
		/// DeviceChangeResult); the record button the battle record (BattleRecord); the back button goes to Standby.
		/// The name and comment edit buttons open the input dialog, whose OK button sends the change.
		/// </summary>
		public static Component Profile(Game g, GameObject root)
		{
			IconAtlas();
			Component manager = Add(root, "StatusEngine.StatusSceneManager");
			var owner = root.AddComponent<LegacyNodeCanvas.StateMachines.FSMOwner>();
			Set(manager, "owner", owner);
			Component maker = Add(Child(root, "Maker"), "StatusEngine.StatusMaker");
			// The profile's edit buttons share one input dialog (its child) with its input and OK button.
			Component status = (Component)Get(maker, "status");
			Component nameEdit = (Component)Get(status, "nameEdit");
			Component comment = Add(Get<GameObject>(status, "commentEdit"), "StatusEngine.StatusEdit");
			Set(comment, "type", "Comment");
			Refer(nameEdit, "statusChange", Get(status, "statusChange"));
			foreach (string field in new[] { "statusChange", "child", "input" }) Refer(comment, field, Get(nameEdit, field));
			Component ok = Button(Get<GameObject>(nameEdit, "child"), "OkButton", "StatusEngine.StatusOkButton");
			Refer(ok, "child", Get(nameEdit, "child"));
			Refer(ok, "input", Get(nameEdit, "input"));
			Refer(ok, "status", status);
			// The title list's rows (a template the maker clones) and their update buttons; the rows and the list take touches.
			Component titles = (Component)Get(maker, "titleMaker");
			GameObject row = Get<GameObject>(titles, "titlePrefab");
			Component prefab = Add(row, "StatusEngine.TitlePrefab");
			row.AddComponent<BoxCollider>();
			Refer((Component)Get(prefab, "button"), "maker", titles);
			Refer((Component)Get(prefab, "button"), "status", status);
			((Component)Get(titles, "widget")).gameObject.AddComponent<BoxCollider>();
			Button(Get<GameObject>(maker, "statusTop"), "TitleEditButton", "StatusEngine.TitleEditButton");
			Button(Get<GameObject>(maker, "titleTop"), "TitleBackButton", "StatusEngine.TitleBackButton");
			Button(Get<GameObject>(manager, "backButtonObject"), "BackButton", "StatusEngine.StatusBackButton");
			const string task = "StatusEngine.";
			var fsm = g.Flow(owner, "Profile",
				("Standby", new[] { Action(task + "StatusStandbyAction") }),
				("Load", new[] { Action(task + "StatusLoadAction") }),
				("Top", new[] { Action(task + "StatusTopAction") }),
				("TitleLoad", new[] { Action(task + "TitleDataloadAction") }),
				("TitleTop", new[] { Action(task + "TitleTopAction") }),
				("DeviceChangeIntro", new[] { Action(task + "DeviceChangeIntroAction") }),
				("DeviceChangeResult", new[] { Action(task + "DeviceChangeResultAction") }),
				("BattleRecord", new[] { Action(task + "BattleRecordAction") }));
			foreach (FSMState st in fsm.states) st.outConnections.Clear();
			Func<string, ConditionTask> key = k => Condition(task + "StatusSceneCondition", ("sendKey", k));
			On(fsm, "Standby", "Load", key("Load"));
			On(fsm, "Load", "Top", key("Top"));
			On(fsm, "Top", "TitleLoad", key("TitleLoad"));
			On(fsm, "TitleLoad", "TitleTop", key("TitleTop"));
			On(fsm, "Top", "DeviceChangeIntro", key("DeviceChangeIntro"));
			On(fsm, "DeviceChangeIntro", "DeviceChangeResult", key("DeviceChangeResult"));
			On(fsm, "Top", "BattleRecord", key("BattleRecord"));
			foreach (string from in new[] { "TitleTop", "DeviceChangeIntro", "DeviceChangeResult", "BattleRecord" }) On(fsm, from, "Top", key("Top"));
			foreach (FSMState st in fsm.states.Skip(1)) st.AddTransition(key("Standby"), fsm.states[0]);
			return manager;
		}

		// ---------------- Job status (part of Root) ----------------

		/// <summary>
		/// The job status overlay (under Root) that the soul book's tiles and the decks open (StatusManager.Show): stand
		/// by until shown, set up the job's status, show; closed (its back button), close and stand by again.
		/// </summary>
		public static Component JobStatus(Game g, GameObject root)
		{
			Component manager = Add(root, "JobStatus.StatusManager");
			// The skills' list: a scroll view on its panel, cloning a row for each skill.
			PrefabOf(Get(manager, "uiCanvas.skill"), "skillParts", "JobStatus.UI.Skill");
			Add(Get<Component>(manager, "uiCanvas.skill.scrollView").gameObject, "UIPanel");
			var owner = (FSMOwner)Get(manager, "owner");
			var fsm = g.Flow(owner, "JobStatus",
				("Standby", new[] { Action("JobStatus.Task.ActionStandby") }),
				("Setup", new[] { Action("JobStatus.Task.ActionSetup") }),
				("Show", new[] { Action("JobStatus.Task.ActionShow") }),
				("Close", new[] { Action("JobStatus.Task.ActionClose") }));
			fsm.GetStateWithName("Show").outConnections.Clear();
			On(fsm, "Show", "Close", Condition("JobStatus.Task.ConditionActive"));
			On(fsm, "Close", "Standby", null);
			return manager;
		}

		// ---------------- Memory ----------------

		/// <summary>
		/// The memories (additive scene "Memory", Memory.MemoryAction): stand by until a load starts, load the player's
		/// scenarios and the parts' banners, then the parts (or the part and chapter kept from before a replay); a part's
		/// row (part_id) shows its chapters, a chapter's (chapter_id) its scenarios, a scenario's (scenario_id) opens it
		/// (a page story, or its replay in Utage), then the scenarios again; the menu's back clears the id and goes up.
		/// Each goes back to Standby once Root switches to another screen (ConditionStandby).
		/// </summary>
		public static void Memory(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("Memory");
			Component manager = Add(root, "Memory.MemoryManager");
			foreach (var (list, row) in new[] { ("uiPart", "PartParts"), ("uiChapter", "ChapterParts"), ("uiScenario", "ScenarioParts") })
				ScenesWeapons.Rows(Get(manager, "uiCanvas." + list + ".reuseScroll"), "Memory.UI." + row);
			object state = Get(manager, "state");
			var owner = (FSMOwner)Get(state, "owner");
			const string task = "Memory.Task.";
			var fsm = g.Flow(owner, "Memory",
				("Standby", new[] { Action(task + "ActionStandby") }),
				("Load", new[] { Action(task + "ActionLoad") }),
				("Part", new[] { Action(task + "ActionPart") }),
				("Chapter", new[] { Action(task + "ActionChapter") }),
				("Scenario", new[] { Action(task + "ActionScenario") }),
				("Open", new[] { Action(task + "ActionOpen") }));
			foreach (FSMState st in fsm.states.Skip(1)) st.outConnections.Clear();
			Func<string, int> id = name => Get<int>(state, name);
			On(fsm, "Load", "Scenario", Game.When(() => id("ChapterId") != 0));
			On(fsm, "Load", "Chapter", Game.When(() => id("PartId") != 0));
			On(fsm, "Load", "Part", null);
			On(fsm, "Part", "Chapter", Game.When(() => id("PartId") != 0));
			On(fsm, "Chapter", "Scenario", Game.When(() => id("ChapterId") != 0));
			On(fsm, "Chapter", "Part", Game.When(() => id("PartId") == 0));
			On(fsm, "Scenario", "Open", Game.When(() => id("ScenarioId") != 0));
			On(fsm, "Scenario", "Chapter", Game.When(() => id("ChapterId") == 0));
			On(fsm, "Open", "Scenario", null);
			foreach (FSMState st in fsm.states.Skip(2)) st.AddTransition(Condition(task + "ConditionStandby"), fsm.states[0]);
			Scenes.Open(root);
		}

		// ---------------- Comic reader ----------------

		/// <summary>
		/// The comic reader (additive scene "ComicReader", ComicManager.Show): stand by until shown, set up the comic's
		/// pages, show them (its end menu's close clears "active"), close and stand by again.
		/// </summary>
		public static void ComicReader(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("ComicReader");
			Component manager = Add(root, "ComicReader.ComicManager");
			var pages = (Component)Get(manager, "uiCanvas.pageScroll");
			ScenesWeapons.Endless(Get(pages, "infinite"), "ComicReader.UI.Page", pages, "OnUpdateItem");
			// The fixed scroll's content carries the pages' endless scroll; it tells the page shown (its event, wired in the editor).
			var scroll = (FixedScrollRect)Get(pages, "scroll");
			var infinite = (Component)Get(pages, "infinite");
			infinite.transform.SetParent(scroll.transform, false);
			scroll.content = (RectTransform)infinite.transform;
			scroll.onFixedScroll.AddListener(n => Call(pages, "OnPageNumber", n));
			object state = Get(manager, "comicFSM");
			var owner = (FSMOwner)Get(state, "owner");
			const string task = "ComicReader.Task.";
			// The pages load (and unload) while the comic shows and closes (ActionAsset).
			ActionTask close = Action(task + "ActionClose");
			var fsm = g.Flow(owner, "ComicReader",
				("Standby", new[] { Action(task + "ActionStandby") }),
				("Setup", new[] { Action(task + "ActionSetup") }),
				("Show", new[] { Action(task + "ActionShow"), Action(task + "ActionAsset") }),
				("Close", new[] { close, Action(task + "ActionAsset") }));
			fsm.GetStateWithName("Show").outConnections.Clear();
			On(fsm, "Show", "Close", Game.When(() => !Get<bool>(state, "IsActive")));
			On(fsm, "Close", "Standby", Game.When(() => !close.isRunning));
			Scenes.Open(root);
			// The host reads it as a player would: swipes to the last page, its menu, then close on the end menu.
			object end = Get(manager, "uiCanvas.endMenu");
			g.AddTap("a swipe to the comic's next page", () => owner.currentStateName == "Show" && !Get<bool>(state, "PageEnded"), () => scroll.MoveNext());
			g.AddTap("the comic's page menu", () => owner.currentStateName == "Show" && Get<bool>(state, "PageEnded") && !Shown(end), () => Call(pages, "OnMenu"));
			g.AddTap("close on the comic's end menu", () => owner.currentStateName == "Show" && Shown(end), () => Call(end, "CloseComic"));
		}
	}
}
