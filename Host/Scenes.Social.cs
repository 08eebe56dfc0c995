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
			d["GuildPortal"] = ScenesRooms.GuildPortal;
			d["GuildBattle"] = ScenesRooms.GuildBattle;
			d["Story"] = Story;
			d["Poll"] = Poll;
		}

		/// <summary>The group's screens that are part of Root, and the keys of Root's scene switcher with their tasks.</summary>
		public static void InRoot(Game g, GameObject root, List<(string key, ActionTask task)> keys)
		{
			Gacha(g, root);
			keys.Add(("Gacha", Action("GachaEngine.GachaAction")));
			keys.Add(("Gacha", ScenesRoot.Footer("Lot")));
			DiamondShop(g, root);
			keys.Add(("DiamondShop", Action("PurchaseEngine.DiamondShopAction")));
			keys.Add(("DiamondShop", ScenesShops.DiamondShopBack()));
			Shop(g, root);
			keys.Add(("Shop", Action("ShopEngine.ShopAction")));
			ScenesShops.MedalShop(g, root);
			ScenesShops.LuckyBag(g, root);
			keys.Add(("LuckyBag", Action("LuckyBag.LuckyBagAction")));
			// The poll's and the invite serial's loaders, which no key, button or link of the code names.
			keys.Add(("Poll", Action("Poll.PollAction")));
			keys.Add(("InviteSerial", Action("InviteSerial.InviteSerialAction")));
			ScenesRooms.LogChat(g, root);
			ScenesRooms.Chat(g, root);
			keys.Add(("Chat", Action("ChatEngine.ChatAction")));
			keys.Add(("Guild", Action("Guild.GuildAction")));
			keys.Add(("Guild", ScenesRoot.Footer("Guild")));
		}

		// ---------------- Gacha (part of Root) ----------------

		/// <summary>
		/// The gacha, part of Root: its carousel of slides (the maker clones a scroller, one slide a group), the lists,
		/// result views and popups as the scene holds them, and its flow on the GachaState's object. Wait until Root's
		/// task starts its load, load the groups, set up the menu, then the sale: a lot button of a free or paid group
		/// goes through its plan flow (FreeGacha, PaymentGacha: plan, confirm, draw), a ticket group's button through
		/// the ticket list, a ticket's draw buttons and the confirm; a draw goes through the drop effects (loaded, the
		/// machine played, each weapon shown) to the result, whose lot button draws again and whose back returns to the
		/// sale. The slot slide opens the slot machines (pick one, draw, its result, once more, back), the spell slide
		/// the serial code input (submit and its result, the list of used codes, back). Back on the sale goes home; any
		/// state goes back to Wait once Root switches away.
		/// </summary>
		public static void Gacha(Game g, GameObject root)
		{
			const string ui = "GachaEngine.UI.", t = "GachaEngine.Task.";
			Component scene = Add(Child(root, "Gacha"), "GachaEngine.GachaScene");
			object select = Get(scene, "gachaSelect"), front = Get(scene, "gachaFront");
			// The maker's scroller (a clipped scroll view, its grid laying out and centring the slides once made) and its slides.
			Component scroller = PrefabOf(Get(select, "gachaMaker"), "scrollerPrefab", ui + "GachaScroller");
			Set(scroller, "panel", Add(scroller.gameObject, "UIPanel"));
			Set(scroller, "scroll", Add(scroller.gameObject, "UIScrollView"));
			var grid = (Behaviour)Get(scroller, "grid");
			foreach (var (field, type) in new[] { ("wrapContent", "UIWrapContent"), ("centerOnChild", "UICenterOnChild") }) Set(scroller, field, Add(grid.gameObject, type));
			foreach (string field in new[] { "grid", "wrapContent", "centerOnChild" }) ((Behaviour)Get(scroller, field)).enabled = false;
			foreach (var (field, type) in new[] { ("slidePrefab", "GachaSlide"), ("spellSlidePrefab", "SpellSlide"), ("slotSlidePrefab", "SlotSlide") }) PrefabOf(scroller, field, ui + type);
			PrefabOf(Get(select, "gachaPaginate.scrollPosition"), "prefab", "Nordatro.UI.ScrollDot");
			// The result's multi view clones a scroll view holding a row for each weapon drawn.
			Component results = PrefabOf(Get(select, "gachaResult.multi"), "scrollPrefab", ui + "ResultScroll");
			Set(results, "panel", Add(results.gameObject, "UIPanel"));
			Set(results, "scrollView", Add(results.gameObject, "UIScrollView"));
			PrefabOf(results, "itemPrefab", ui + "WeaponItem");
			PrefabOf(Get(front, "bonus"), "bonusPrefab", ui + "BonusItem");
			ScenesWeapons.Rows(Get(front, "ticketList.reuseScroll"), ui + "TicketItem");
			ScenesWeapons.Rows(Get(front, "slotList.reuseScroll"), ui + "SlotItem");
			ScenesWeapons.Rows(Get(scene, "spellUI.spellList.reuseScroll"), ui + "MySpell");
			// The draw reveal's animator controller, in the part that the engine's stand-in cannot guess.
			var reveal = Get<Component>(scene, "gachaDrop.animator");
			reveal.gameObject.AddComponent<ScenesShops.RevealEnds>().animator = Get<Animator>(reveal, "animator");
			// The slot result's first drop, which it clones for more.
			var slotResult = (Component)Get(front, "slotResult");
			((System.Collections.IList)Get(slotResult, "drops")).Add(Add(Child(Get<Component>(slotResult, "layout").gameObject, "SlotDrop"), ui + "SlotDrop"));

			var state = (Component)Get(scene, "gachaState");
			var owner = OwnerOf(state);
			Func<string, ConditionTask> on = key => Condition(t + "ConditionEvent", ("sendKey", key));
			Func<string, ConditionTask> picked = type => Condition(t + "ConditionConfirm", ("type", type), ("planCheck", false));
			Func<string, string, ActionTask> task = (name, type) => Action(t + name, ("type", type));
			var fsm = g.Flow(owner, "Gacha",
				("Wait", new[] { Action(t + "ActionWait") }),
				("Load", new[] { Action(t + "ActionLoad") }),
				("Setup", new[] { Action(t + "ActionSetup") }),
				("Sale", new[] { Action(t + "ActionSale") }));
			FSMState wait = fsm.GetStateWithName("Wait"), sale = fsm.GetStateWithName("Sale"),
				back = fsm.AddState("Back", task("ActionBack", "BackScene")),
				free = ScenesShops.GachaPlan(fsm, owner, "Free"), paid = ScenesShops.GachaPlan(fsm, owner, "Payment"),
				effect = fsm.AddState("EffectLoad", ScenesShops.GachaArt(), Action("GachaEngine.EffectLoadAction")),
				play = fsm.AddState("EffectPlay", Action("GachaEngine.EffectPlayAction")),
				first = fsm.AddState("FirstEffect", Action("GachaEngine.EffectGetAction", ("isFirst", true))),
				shown = fsm.AddState("EffectFinish", Action("GachaEngine.EffectFinishAction")),
				next = fsm.AddState("NextEffect", Action("GachaEngine.EffectGetAction")),
				finish = fsm.AddState("Finish", Action(t + "ActionFinish")),
				result = fsm.AddState("Result", Action(t + "ActionResult")),
				resultBack = fsm.AddState("ResultBack", task("ActionBack", "BackSale"));
			sale.To(back, on("BackEvent")).To(free, picked("Free")).To(paid, picked("Payment"));
			foreach (FSMState plan in new[] { free, paid })
				plan.To(effect, ScenesShops.GachaPlanAt(plan, "Drawn")).To(sale, ScenesShops.GachaPlanAt(plan, "Exit")).To(result, ScenesShops.GachaPlanAt(plan, "ExitResult"));
			// Each weapon drawn is shown in turn; the finish step ends at once (failed) until the last one.
			Type draw = T("GachaEngine.DrawGacha");
			effect.To(play);
			play.To(first);
			first.To(shown);
			shown.To(next, Game.When(() => Get<int>(draw, "Instance.DrawIndex") + 1 < Get<int>(draw, "Instance.Result.user_weapons.Length"))).To(finish);
			next.To(shown);
			finish.To(result);
			result.To(resultBack, on("BackEvent")).To(free, picked("Free")).To(paid, picked("Payment"));
			resultBack.To(sale, on("BackSale"));

			// Tickets: the ticket group's list, a ticket's page (its draw buttons), the confirm, the draw.
			FSMState tickets = fsm.AddState("Ticket", task("ActionTicket", "ListLoad")), ticketList = fsm.AddState("TicketList"),
				ticketBack = fsm.AddState("TicketBack", task("ActionTicket", "SaleBack")),
				ticket = fsm.AddState("TicketSelect", task("ActionTicket", "Select")), ticketShow = fsm.AddState("TicketShow"),
				ticketListBack = fsm.AddState("TicketListBack", task("ActionTicket", "ListBack")),
				ticketConfirm = fsm.AddState("TicketConfirm", task("ActionConfirm", "Ticket")), ticketDraw = fsm.AddState("TicketDraw", task("ActionDraw", "Ticket"));
			sale.To(tickets, picked("Ticket"));
			tickets.To(ticketList);
			ticketList.To(ticket, on("TicketSelect")).To(ticketBack, Condition(t + "ConditionPlan", ("invert", true)));
			ticketBack.To(sale, on("BackSale"));
			ticket.To(ticketShow);
			ticketShow.To(ticketConfirm, Condition(t + "ConditionConfirm", ("type", "Ticket"))).To(ticketListBack, on("BackEvent"));
			ticketListBack.To(ticketList);
			ticketConfirm.To(ticketDraw).To(ticketShow, Condition(t + "ConditionConfirm", ("type", "Ticket"), ("invert", true)));
			ticketDraw.To(effect);

			// The slot machines: the list, a machine (picked by its row), its draw and result, once more; back to the list, the sale.
			Func<int> slotId = () => Get<int>(state, "SlotId");
			FSMState slotLoad = fsm.AddState("SlotLoad", task("ActionSlot", "Load")), slotList = fsm.AddState("SlotList"),
				slotBack = fsm.AddState("SlotSaleBack", task("ActionSlot", "SaleBack")),
				slotSelect = fsm.AddState("SlotSelect", task("ActionSlot", "Select")), slotMachine = fsm.AddState("SlotMachine"),
				slotListBack = fsm.AddState("SlotListBack", task("ActionSlot", "ListBack")),
				slotDraw = fsm.AddState("SlotDraw", task("ActionSlot", "Draw")), slotShown = fsm.AddState("SlotResult"),
				slotAgain = fsm.AddState("SlotOnceMore", task("ActionSlot", "OnceMore"));
			sale.To(slotLoad, on("SlotList"));
			slotLoad.To(slotList);
			slotList.To(slotSelect, Game.When(() => slotId() != 0)).To(slotBack, on("BackEvent"));
			slotBack.To(sale, on("BackSale"));
			slotSelect.To(slotMachine);
			slotMachine.To(slotDraw, on("SlotDraw")).To(slotListBack, Game.When(() => slotId() == 0));
			slotListBack.To(slotList);
			slotDraw.To(slotShown);
			slotShown.To(slotAgain, Game.When(() => !slotResult.gameObject.activeSelf));
			slotAgain.To(slotMachine);

			// The spell (serial code): the input, its submit and result, the list of used codes, back to the sale.
			FSMState spell = fsm.AddState("SpellMove", task("ActionSpell", "SaleMove")), spellTop = fsm.AddState("SpellTop"),
				spellBack = fsm.AddState("SpellBack", task("ActionSpell", "SaleBack")),
				submit = fsm.AddState("SpellSubmit", task("ActionSpell", "Submit")), spellResult = fsm.AddState("SpellResult", Action("GachaEngine.ActionSpellResult")),
				spellList = fsm.AddState("SpellListMove", task("ActionSpell", "ListMove")), spellListShow = fsm.AddState("SpellList"),
				spellListBack = fsm.AddState("SpellListBack", task("ActionSpell", "ListBack"));
			sale.To(spell, on("SpellInput"));
			spell.To(spellTop);
			spellTop.To(submit, on("SpellResult")).To(spellList, on("SpellList")).To(spellBack, on("BackEvent"));
			spellBack.To(sale, on("BackSale"));
			submit.To(spellResult);
			spellResult.To(spellTop, on("SpellInput"));
			spellList.To(spellListShow);
			spellListShow.To(spellListBack, on("BackEvent"));
			spellListBack.To(spellTop);
			foreach (FSMState s in fsm.states.Where(s => s != wait)) s.To(wait, Condition("GachaEngine.GachaEndCondition"));
		}

		// ---------------- Diamond shop (part of Root) ----------------

		/// <summary>
		/// The diamond shop, part of Root, with the store's manager that lasts across scenes: wait until Root switches to
		/// it, open the store, the age question (an adult loads the store, a minor confirms first or is refused), load
		/// the packs, resume the store's unfinished purchases, the packs (one row each, made by its list); a row's buy
		/// button buys its pack and the store's answer (success, cancel, error) loads the store again once its dialog is
		/// closed. Back or a refusal closes the store, and it waits again.
		/// </summary>
		public static void DiamondShop(Game g, GameObject root)
		{
			if (!All("Store.Manager").Any())
			{
				ScenesShops.BillingUnbound();
				Scenes.Open(AddTo(Scenes.SceneRoot("~StoreManager"), "Store.Manager"));
			}
			const string p = "PurchaseEngine.";
			Component scene = Add(Child(root, "DiamondShop"), p + "DiamondShopScene");
			ScenesWeapons.Rows(Get(scene, "userInterface.shop.reuseScroll"), p + "ShopItem");
			Func<string, ConditionTask> on = key => Condition(p + "PurchaseEventCondition", ("sendKey", key));
			var fsm = g.Flow(OwnerOf((Component)Get(scene, "task")), "DiamondShop",
				("Wait", new[] { Action(p + "PurchaseWaitAction") }),
				("StoreOpen", new[] { Action(p + "PurchaseStoreOpen") }),
				("AgeConfirm", new[] { Action(p + "PurchaseAgeConfirmAction") }));
			FSMState wait = fsm.GetStateWithName("Wait"), age = fsm.GetStateWithName("AgeConfirm"), minor = fsm.AddState("MinorConfirm", Action(p + "PurchaseMinorConfirmAction")),
				without = fsm.AddState("WithoutPermission", Action(p + "PurchaseWithoutPermissionAction")),
				load = fsm.AddState("StoreLoad", Action(p + "PurchaseStoreLoadAction")), restore = fsm.AddState("Restore", Action(p + "PurchaseRestoreAction")),
				sale = fsm.AddState("StoreSale", Action(p + "PurchaseStoreSaleAction")), buy = fsm.AddState("Execution", Action(p + "PurchaseExecutionAction")),
				close = fsm.AddState("StoreClose", Action(p + "PurchaseStoreCloseAction"));
			age.To(minor, on("MinorConfirm")).To(load, on("StoreLoad")).To(close, on("StoreClose"));
			minor.To(load, on("StoreLoad")).To(without, on("WithoutPermission")).To(age, on("AgeConfirm"));
			without.To(close, on("StoreClose"));
			load.To(restore, on("Restore")).To(close, on("StoreClose"));
			restore.To(sale).To(close, on("StoreClose"));
			sale.To(buy, Condition(p + "PurchaseExecutionCondition")).To(close, on("StoreClose"));
			foreach (string answer in new[] { "Success", "Cancel", "Error" })
				buy.To(fsm.AddState(answer, Action(p + "Purchase" + answer + "Action")).To(load, on("StoreLoad")), on(answer));
			// A pick that no pack matches ends the purchase with no answer.
			buy.To(load);
			foreach (FSMState s in fsm.states.Where(s => s != wait)) s.To(wait, Condition(p + "PurchaseEndCondition"));
			object box = Get(All("Nordatro.SceneFront").First(), "diamondBox");
			g.AddTap("OK on the diamond dialog", () => Shown(box) && !Get<Animator>(box, "animator").GetBool("IsClose"), () => Call(box, "Confirm"));
		}

		// ---------------- Shop (part of Root) ----------------

		/// <summary>
		/// The shop, part of Root: its lists' prefabs (an item set's row, a weapon's cell for the pictures, the portal's
		/// first signboard) and its flow on the ShopState's object. Wait for the shop's type (the secret shop, the item
		/// shop or the medal shop), load its item sets and list them, show them; a row's trade asks, buys and says so
		/// (or is cancelled), then the list is loaded again. The secret shop's photo row opens the weapon pictures: a
		/// weapon's cell buys its next picture the same way, and back returns to the secret shop. Any state waits again
		/// once Root switches away.
		/// </summary>
		public static void Shop(Game g, GameObject root)
		{
			const string t = "ShopEngine.Task.";
			Component manager = Add(Child(root, "Shop"), "ShopEngine.ShopManager");
			object scroll = Get(manager, "scrollCanvas");
			PrefabOf(Get(scroll, "itemGrid"), "itemPrefab", "ShopEngine.UI.ItemParts");
			PrefabOf(Get(scroll, "girlGrid"), "partsPrefab", "ShopEngine.UI.GirlParts");
			object portal = Get(scroll, "portalGrid");
			((System.Collections.IList)Get(portal, "shopParts")).Add(Add(Child(Get<Component>(portal, "selfRect").gameObject, "ShopParts"), "ShopEngine.UI.ShopParts"));
			Func<string, ConditionTask> on = key => Condition(t + "ConditionEvent", ("sendKey", key));
			var fsm = g.Flow(OwnerOf((Component)Get(manager, "shopState")), "Shop", ("Wait", new[] { Action(t + "ActionWait") }));
			FSMState wait = fsm.GetStateWithName("Wait");
			// A shop: loaded, shown; its trade, then its list loaded again; a cancelled trade back to the list.
			Func<string, string, FSMState> shop = (type, trade) =>
			{
				FSMState load = fsm.AddState(type + "Load", Action(t + "ActionLoad", ("type", type))), show = fsm.AddState(type, Action(t + "ActionShow", ("type", type))),
					trading = fsm.AddState(type + "Trade", Action(t + "ActionTrade", ("type", trade))), refresh = fsm.AddState(type + "Refresh", Action(t + "ActionRefresh", ("type", type)));
				load.To(show);
				show.To(trading, on("Trade"));
				trading.To(refresh).To(show, on("Cancel"));
				refresh.To(show);
				return load;
			};
			wait.To(shop("Secret", "ItemData"), on("SecretShop")).To(shop("Item", "ItemData"), on("ItemShop")).To(shop("Medal", "ItemData"), on("MedalShop"));
			fsm.GetStateWithName("Secret").To(shop("Photo", "PhotoData"), on("PhotoShop"));
			fsm.GetStateWithName("Photo").To(fsm.GetStateWithName("SecretLoad"), on("SecretShop"));
			foreach (FSMState s in fsm.states.Where(s => s != wait)) s.To(wait, Condition(t + "ConditionWait"));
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

		static GameObject AddTo(GameObject go, string type)
		{
			Add(go, type);
			return go;
		}

		// ---------------- Poll ----------------

		/// <summary>
		/// The poll (additive): stand by, load the voting, the ballot. Its list button loads the candidates' icons and lists
		/// them (each rank's grid filling its rows from the first, cloned); an icon's tap loads the candidate and shows her,
		/// whose vote button's confirm (the tickets set) votes, then the candidate hides and the ballot shows again. Its
		/// ranking button loads the ranking and shows it (the popular banners from the first, cloned); the menu's back
		/// returns from the list or the ranking to the ballot, from the candidate to the list. Standby again once Root
		/// switches away.
		/// </summary>
		public static void Poll(Game g, bool additive)
		{
			const string t = "Poll.Task.";
			var root = Scenes.SceneRoot("Poll");
			Component manager = Add(root, "Poll.PollManager");
			// The list's and the ranking's scroll camera, and the first row of each rank's grid and the first popular banner.
			Get<Transform>(manager, "uiScroll.uiCamera").gameObject.AddComponent<Camera>();
			foreach (string rank in new[] { "uiRankSS", "uiRankS", "uiRankAA", "uiRankA" })
			{
				var grid = Get<Component>(manager, "uiScroll.girlLayout." + rank);
				((System.Collections.IList)Get(grid, "lines")).Add(Add(Child(grid.gameObject, "GirlLine"), "Poll.UI.GirlLine"));
			}
			var popular = Get<Component>(manager, "uiScroll.popularLayout");
			((System.Collections.IList)Get(popular, "girls")).Add(Add(Child(popular.gameObject, "PopularGirl"), "Poll.UI.PopularGirl"));
			object state = Get(manager, "state");
			Func<string, ConditionTask> on = key => Condition(t + "ConditionEvent", ("sendKey", key));
			Func<string, string, ActionTask> task = (name, type) => Action(t + name, ("type", type));
			var fsm = g.Flow((FSMOwner)Get(state, "owner"), "Poll",
				("Standby", new[] { Action(t + "ActionStandby") }),
				("Load", new[] { Action(t + "ActionLoad") }),
				("Ballot", new[] { Action(t + "ActionBallot") }));
			FSMState standby = fsm.GetStateWithName("Standby"), ballot = fsm.GetStateWithName("Ballot"),
				girlLoad = fsm.AddState("GirlLoad", task("ActionGirl", "Load")), girls = fsm.AddState("GirlList", task("ActionGirl", "List")),
				candidateLoad = fsm.AddState("CandidateLoad", task("ActionCandidate", "Load")), candidate = fsm.AddState("Candidate", task("ActionCandidate", "Show")),
				candidateHide = fsm.AddState("CandidateHide", task("ActionCandidate", "Hide")),
				vote = fsm.AddState("Vote", Action(t + "ActionVote")), voted = fsm.AddState("Voted", task("ActionCandidate", "Hide")),
				rankingLoad = fsm.AddState("RankingLoad", task("ActionRanking", "Load")), ranking = fsm.AddState("Ranking", task("ActionRanking", "Show"));
			ballot.To(girlLoad, on("GirlList")).To(rankingLoad, on("Ranking"));
			girlLoad.To(girls);
			girls.To(candidateLoad, Game.When(() => Get<int>(state, "WeaponId") != 0)).To(ballot, on("Ballot"));
			candidateLoad.To(candidate);
			candidate.To(vote, Game.When(() => Get<int>(state, "Ticket1") + Get<int>(state, "Ticket2") > 0)).To(candidateHide, Game.When(() => Get<int>(state, "WeaponId") == 0));
			candidateHide.To(girls);
			vote.To(voted);
			voted.To(ballot);
			rankingLoad.To(ranking);
			ranking.To(ballot, on("Ballot"));
			foreach (FSMState s in fsm.states.Where(s => s != standby)) s.To(standby, Condition(t + "ConditionStandby"));
			Scenes.Open(root);
		}
	}
}
