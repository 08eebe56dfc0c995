// The start: the builders of the "Social" group's scenes (gacha, purchase, shops, guild, chat, story, poll,
// mini game). Each creates the scene's real root classes (their serialized references filled as the editor
// would have them) and runs the scene's real tasks, in the order of the scene's flow, on the scene's FSMOwner.
using System;
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static class ScenesSocial
	{
		/// <summary>The group's scenes, under the names that the code loads.</summary>
		public static void Register(Dictionary<string, Action<Game, bool>> d)
		{
			d["GuildPortal"] = GuildPortal;
			d["Story"] = Story;
			d["Poll"] = Poll;
		}

		/// <summary>The group's screens that are part of Root, and the keys of Root's scene switcher with their tasks.</summary>
		public static void InRoot(Game g, GameObject root, List<(string key, ActionTask task)> keys)
		{
			Gacha(g, false);
			keys.Add(("Gacha", Action("GachaEngine.GachaAction")));
			keys.Add(("Gacha", ScenesRoot.Footer("Lot")));
			DiamondShop(g, false);
			keys.Add(("DiamondShop", Action("PurchaseEngine.DiamondShopAction")));
			Shop(g, false);
			keys.Add(("Shop", Action("ShopEngine.ShopAction")));
			LogChat(g, false);
			keys.Add(("Guild", Action("Guild.GuildAction")));
			keys.Add(("Guild", ScenesRoot.Footer("Guild")));
		}

		/// <summary>
		/// The home scene's scene manager (Nordatro.SceneManager on its legacy FSMOwner), running one of the home's
		/// scene tasks that load a sub-scene additively and switch to it.
		/// </summary>
		public static Component Home(Game g, string label, ActionTask loader)
		{
			Scenes.Lasting(g);
			var root = Scenes.SceneRoot("Home");
			var owner = (FSMOwner)root.AddComponent<LegacyNodeCanvas.StateMachines.FSMOwner>();
			Component manager = Add(root, "Nordatro.SceneManager");
			Set(manager, "owner", owner);
			g.Flow(owner, label, (label, new[] { loader }));
			Scenes.Open(root);
			return manager;
		}

		// ---------------- Gacha (part of Root) ----------------

		/// <summary>The gacha: wait, load the groups, set up the menu, then (once a group and plan are picked) confirm and draw.</summary>
		public static void Gacha(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("Gacha");
			Component scene = Add(root, "GachaEngine.GachaScene");
			// The flow runs on the state's own object (its tasks find the GachaState on their agent).
			var gachaState = (Component)Get(scene, "gachaState");
			var owner = gachaState.gameObject.AddComponent<FSMOwner>();
			Set(gachaState, "owner", owner);
			Type draw = T("GachaEngine.DrawGacha");
			var fsm = g.Flow(owner, "Gacha",
				("Wait", new[] { Action("GachaEngine.Task.ActionWait") }),
				("Load", new[] { Action("GachaEngine.Task.ActionLoad") }),
				("Setup", new[] { Action("GachaEngine.Task.ActionSetup") }),
				("Select", new ActionTask[0]),
				("Confirm", new[] { Action("GachaEngine.Task.ActionConfirm", ("type", "Free")) }),
				("Draw", new[] { Action("GachaEngine.Task.ActionDraw", ("type", "Free")) }));
			On(fsm, "Select", "Confirm", Game.When(() => Get(draw, "Instance.PlanType").ToString() != "None"));
			Scenes.Open(root);
		}

		// ---------------- Diamond shop (part of Root) ----------------

		/// <summary>
		/// The diamond shop with the store's manager that lasts across scenes: wait, load the packs, resume the
		/// store, show the packs, buy the picked one (once a buy button set it), and the store's answer (cancel).
		/// </summary>
		public static void DiamondShop(Game g, bool additive)
		{
			if (!All("Store.Manager").Any()) Scenes.Open(AddTo(Scenes.SceneRoot("~StoreManager"), "Store.Manager"));
			var root = Scenes.SceneRoot("DiamondShop");
			Component scene = Add(root, "PurchaseEngine.DiamondShopScene");
			var task = (Component)Get(scene, "task");
			var owner = task.gameObject.AddComponent<FSMOwner>();
			Set(task, "owner", owner);
			var fsm = g.Flow(owner, "DiamondShop",
				("Wait", new[] { Action("PurchaseEngine.PurchaseWaitAction") }),
				("StoreLoad", new[] { Action("PurchaseEngine.PurchaseStoreLoadAction") }),
				("Restore", new[] { Action("PurchaseEngine.PurchaseRestoreAction") }),
				("StoreSale", new[] { Action("PurchaseEngine.PurchaseStoreSaleAction") }),
				("Execution", new[] { Action("PurchaseEngine.PurchaseExecutionAction") }),
				("Cancel", new[] { Action("PurchaseEngine.PurchaseCancelAction") }));
			On(fsm, "StoreLoad", "Restore", Condition("PurchaseEngine.PurchaseEventCondition", ("sendKey", "Restore")));
			On(fsm, "StoreSale", "Execution", Condition("PurchaseEngine.PurchaseExecutionCondition"));
			On(fsm, "Execution", "Cancel", Condition("PurchaseEngine.PurchaseEventCondition", ("sendKey", "Cancel")));
			fsm.GetStateWithName("Cancel").AddTransition(Condition("PurchaseEngine.PurchaseEventCondition", ("sendKey", "StoreLoad")), fsm.GetStateWithName("StoreLoad"));
			Scenes.Open(root);
		}

		// ---------------- Shop (part of Root) ----------------

		/// <summary>The item shop: wait for the shop's type, load its item sets and list them, show them, trade the one picked.</summary>
		public static void Shop(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("Shop");
			Component manager = Add(root, "ShopEngine.ShopManager");
			var state = (Component)Get(manager, "shopState");
			var owner = (FSMOwner)state.gameObject.AddComponent<LegacyNodeCanvas.StateMachines.FSMOwner>();
			Set(state, "owner", owner);
			// The list's row prefab (a UI object) carries its row class.
			GameObject row = Get<GameObject>(manager, "scrollCanvas.itemGrid.itemPrefab.prefab");
			row.AddComponent<RectTransform>();
			Add(row, "ShopEngine.UI.ItemParts");
			var fsm = g.Flow(owner, "Shop",
				("Wait", new[] { Action("ShopEngine.Task.ActionWait") }),
				("Load", new[] { Action("ShopEngine.Task.ActionLoad", ("type", "Item")) }),
				("Item", new[] { Action("ShopEngine.Task.ActionShow", ("type", "Item")) }),
				("Trade", new[] { Action("ShopEngine.Task.ActionTrade", ("type", "ItemData")) }));
			On(fsm, "Wait", "Load", Condition("ShopEngine.Task.ConditionEvent", ("sendKey", "ItemShop")));
			On(fsm, "Item", "Trade", Condition("ShopEngine.Task.ConditionEvent", ("sendKey", "Trade")));
			Scenes.Open(root);
		}

		// ---------------- Guild portal ----------------

		/// <summary>The guild portal: stand by, load my guild, finish loading, the create menu, then create once it is submitted.</summary>
		public static void GuildPortal(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("GuildPortal");
			Component manager = Add(root, "Guild.GuildManager");
			object state = Get(manager, "state");
			var owner = (FSMOwner)Get(state, "owner");
			var fsm = g.Flow(owner, "Guild",
				("Standby", new[] { Action("Guild.Task.ActionStandby") }),
				("Load", new[] { Action("Guild.Task.ActionLoad") }),
				("LoadFinish", new[] { Action("Guild.Task.ActionLoadFinish") }),
				("CreateMenu", new[] { Action("Guild.Task.ActionGuildCreate", ("type", "Menu")) }),
				("CreateSubmit", new[] { Action("Guild.Task.ActionGuildCreate", ("type", "Submit")) }));
			On(fsm, "CreateMenu", "CreateSubmit", Game.When(() => Get(state, "PortalState").ToString() == "Submit"));
			Scenes.Open(root);
		}

		// ---------------- Chat log (part of Root) ----------------

		/// <summary>The chat log: init, set up the area chat (its messages), post the message typed, set it up again (reload).</summary>
		public static void LogChat(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("LogChat");
			Component manager = Add(root, "LogChatEngine.ChatManager");
			var owner = (FSMOwner)root.AddComponent<LegacyNodeCanvas.StateMachines.FSMOwner>();
			Set(manager, "owner", owner);
			// The area log's message prefabs (UI objects) carry their message classes.
			foreach (var (field, type) in new[] { ("mineMessage", "ChatMessage"), ("otherMessage", "ChatMessage"), ("infoMessage", "InfoMessage") })
			{
				GameObject prefab = Get<GameObject>(manager, "areaCanvas." + field + ".prefab");
				prefab.AddComponent<RectTransform>();
				Add(prefab, "LogChatEngine.UI." + type);
			}
			IconAtlas();
			var fsm = g.Flow(owner, "LogChat",
				("Init", new[] { Action("LogChatEngine.Task.ActionInit") }),
				("Area", new[] { Action("LogChatEngine.Task.ActionSetup", ("type", "Area")) }),
				("PostMessage", new[] { Action("LogChatEngine.Task.ActionMessage") }),
				("Reload", new[] { Action("LogChatEngine.Task.ActionSetup", ("type", "Area")) }));
			On(fsm, "Area", "PostMessage", Game.When(() => Get<int>(manager, "PostMessages.Count") > 0));
			Scenes.Open(root);
		}

		// ---------------- Story ----------------

		/// <summary>
		/// A page story (additive scene "Story", StoryManager.Show: the title's ActionStory, the memories' page scenarios):
		/// stand by until shown, load its pages (SetupApi); a story with a cover shows it (the setup's Cover event:
		/// SetupCover, then Cover), else its first page (SetupStory, Show); the cover's tap and the Next and Prev buttons
		/// (the footer's, a page's) turn the pages (PageNext, PagePrev: Prev on the first page opens the cover again); a
		/// page's close button closes it (read: ReadScenario), then it stands by again. The host reads it as a player
		/// would: the cover's tap, each page's Next, then its close.
		/// </summary>
		public static void Story(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("Story");
			Component manager = Add(root, "Story.StoryManager");
			var owner = (FSMOwner)Get(manager, "owner");
			// The page layout's first item of each kind, which it clones for more.
			Component layout = (Component)Get(manager, "storyUI.Story.Layout");
			foreach (var (list, type) in new[] { ("images", "ItemImage"), ("spaces", "ItemSpace"), ("texts", "ItemText"), ("buttons", "ItemButton"), ("musics", "ItemSound") })
			{
				GameObject item = Child(layout.gameObject, type);
				item.AddComponent<RectTransform>();
				item.SetActive(false);
				((System.Collections.IList)Get(layout, list)).Add(Add(item, "Story.UI." + type));
			}
			const string task = "Story.Task.";
			var fsm = g.Flow(owner, "Story",
				("Standby", new[] { Action(task + "ActionStandby") }),
				("SetupApi", new[] { Action(task + "ActionSetup", ("type", "Api")) }),
				("SetupStory", new[] { Action(task + "ActionSetup", ("type", "Story")) }),
				("Show", new[] { Action(task + "ActionShow") }),
				("SetupCover", new[] { Action(task + "ActionSetup", ("type", "Cover")) }),
				("Cover", new[] { Action(task + "ActionCover") }),
				("PageNext", new[] { Action(task + "ActionPaginate", ("type", "Next")) }),
				("PagePrev", new[] { Action(task + "ActionPaginate", ("type", "Prev")) }),
				("Close", new[] { Action(task + "ActionClose") }));
			foreach (FSMState st in fsm.states.Skip(1)) st.outConnections.Clear();
			Func<string, ConditionTask> on = key => Condition(task + "ConditionEvent", ("sendKey", key));
			Action<string, string, ConditionTask> go = (from, to, condition) => fsm.GetStateWithName(from).AddTransition(condition, fsm.GetStateWithName(to));
			Func<bool> cover = () => Get<bool>(manager, "storyUI.Cover.IsActive");
			go("SetupApi", "SetupCover", on("Cover"));
			go("SetupApi", "SetupStory", null);
			go("SetupStory", "Show", null);
			go("SetupCover", "Cover", null);
			foreach (string from in new[] { "Show", "Cover" })
			{
				go(from, "PageNext", on("Next"));
				go(from, "Close", Condition(task + "ConditionActive"));
			}
			go("Show", "PagePrev", on("Prev"));
			foreach (string from in new[] { "PageNext", "PagePrev" })
			{
				go(from, "Cover", Game.When(() => fsm.GetStateWithName(from).status.ToString() != "Running" && cover()));
				go(from, "Show", null);
			}
			go("Close", "Standby", null);
			Scenes.Open(root);
			g.AddTap("the story's cover (tap)", () => owner.currentStateName == "Cover", () => Call(Get(manager, "storyUI.Cover"), "TapNext"));
			Func<string, Component> button = tag => All("Story.UI.ItemButton").FirstOrDefault(b => Shown(b) && Get(b, "itemTag").ToString() == tag);
			g.AddTap("Next on the story's page", () => owner.currentStateName == "Show" && button("Next") != null, () => Call(button("Next"), "OnButton"));
			g.AddTap("close on the story's last page", () => owner.currentStateName == "Show" && button("Close") != null, () => Call(button("Close"), "OnButton"));
		}

		// ---------------- Mini game (part of Downloader) ----------------

		/// <summary>The mini game played while assets download: playing, then (the finish button's Finish event) the score popup.</summary>
		public static void Mochicoptor(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("Mochicoptor");
			Component manager = Add(root, "Mochicoptor.MochicoptorManager");
			var owner = (FSMOwner)root.AddComponent<LegacyNodeCanvas.StateMachines.FSMOwner>();
			Set(manager, "owner", owner);
			// The player counts into the UI's own score popup.
			Set(Get(manager, "ui.player"), "popup", Get(manager, "ui.popup"));
			var fsm = g.Flow(owner, "Mochicoptor",
				("Playing", new[] { Action("Mochicoptor.MochiCoptorPlayingAction") }),
				("Finish", new[] { Action("Mochicoptor.MochiCoptorFinishAction") }));
			On(fsm, "Playing", "Finish", Condition("LegacyNodeCanvas.Conditions.CheckEvent", ("eventName", "Finish")));
			// The result popup's cancel plays on (Popup.OnCancel sends Playing).
			fsm.GetStateWithName("Finish").AddTransition(Condition("LegacyNodeCanvas.Conditions.CheckEvent", ("eventName", "Playing")), fsm.GetStateWithName("Playing"));
			Scenes.Open(root);
		}

		/// <summary>The state goes on to the next one when the condition holds (instead of when its tasks end).</summary>
		static void On(FSM fsm, string from, string to, ConditionTask condition)
		{
			FSMState s = fsm.GetStateWithName(from);
			s.outConnections.Clear();
			s.AddTransition(condition, fsm.GetStateWithName(to));
		}

		static GameObject AddTo(GameObject go, string type)
		{
			Add(go, type);
			return go;
		}

		// ---------------- Poll ----------------

		/// <summary>The poll: stand by, load the voting, then vote once the confirm dialog has set the tickets.</summary>
		public static void Poll(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("Poll");
			Component manager = Add(root, "Poll.PollManager");
			var owner = (FSMOwner)Get(manager, "state.owner");
			object state = Get(manager, "state");
			var fsm = g.Flow(owner, "Poll",
				("Standby", new[] { Action("Poll.Task.ActionStandby") }),
				("Load", new[] { Action("Poll.Task.ActionLoad") }),
				("Ballot", new[] { Action("Poll.Task.ActionBallot") }),
				("Vote", new[] { Action("Poll.Task.ActionVote") }));
			On(fsm, "Ballot", "Vote", Game.When(() => Get<int>(state, "Ticket1") + Get<int>(state, "Ticket2") > 0));
			Scenes.Open(root);
		}
	}
}
