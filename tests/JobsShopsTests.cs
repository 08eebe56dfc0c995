// The jobs of the gacha (11), the diamond purchase (12), the shops (13), the poll (28) and the invite serial (29), and
// the rules of their branches: each screen opened from the start's own Root by the button that a player presses.
using System.Collections.Generic;
using System.Linq;
using GachaEngine;
using GachaEngine.UI;
using UnityEngine;
using Xunit;
using static Host.Kit;

namespace Maken.Tests
{
	public class JobsShopsTests : RootFixture
	{
		public JobsShopsTests(Xunit.Abstractions.ITestOutputHelper output) : base(output) { }

		/// <summary>The player's record on the server.</summary>
		long Balance(string name) { return GameServer.Plain.AsLong(Player.Me[name + "_amount"]); }

		long Items(int itemId)
		{
			var item = ((List<object>)Player.State["user_items"]).FirstOrDefault(i => GameServer.Plain.AsLong(GameServer.Plain.Get(i, "item_id")) == itemId);
			return GameServer.Plain.AsLong(GameServer.Plain.Get(item, "quantity"));
		}

		int Weapons { get { return ((List<object>)Player.State["user_weapons"]).Count; } }

		// ---------------- the gacha ----------------

		/// <summary>Steps until the gacha's flow is in the state.</summary>
		bool Gacha(string state, int frames = 900)
		{
			return game.RunUntil(() => Get<string>(GachaScene.State, "owner.currentStateName") == state, frames);
		}

		void OpenGacha()
		{
			Menus.FooterButton.OnLotClick();
			Assert.True(Switched("Gacha"));
			Assert.True(Gacha("Sale"));
		}

		/// <summary>The lot button that the maker made on a group's slide.</summary>
		static LotButton Lot(int group)
		{
			return All("GachaEngine.UI.LotButton").Cast<LotButton>().Single(l => Shown(l) && l.GetComponentInParent<GachaSlide>() != null && Get<GachaGroupData>(l, "gachaGroupData").ID == group);
		}

		static T Slide<T>() where T : Component { return All(typeof(T).FullName).Cast<T>().Single(Shown); }

		/// <summary>Yes on the draw's confirm, then the draw shown weapon after weapon until its result.</summary>
		void Yes()
		{
			Assert.True(game.RunUntil(() => Shown(GachaScene.UIFront.Confirm), 600));
			GachaScene.UIFront.Confirm.OnYes();
			Assert.True(Gacha("Result", 6000));
		}

		/// <summary>The secret shop's photo of the player's weapon of that id.</summary>
		static ShopEngine.UI.GirlParts Photo(int weaponId)
		{
			return All("ShopEngine.UI.GirlParts").Cast<ShopEngine.UI.GirlParts>().Single(c => Shown(c) && c.UserWeapon != null && c.UserWeapon.weapon_id == weaponId);
		}

		int ResultWeapons { get { return All("GachaEngine.UI.WeaponItem").Count(Shown) + (Shown(GachaScene.UISelect.Result.Single) ? 1 : 0); } }

		[Fact]
		public void GachaDrawsEachKindOfPlanAndTheLuckyBagPlaysTheSlotMachineAndSendsASerialAndAnInviteCode()
		{
			OpenGacha();
			long ruby = Balance("ruby"), diamond = Balance("diamond"), materials = Items(301);
			int weapons = Weapons, shownRuby = Menu.UserManager.ruby;

			// The free group's single draw: the sword plan, yes; one weapon for its ruby price: the player's own 102 drawn
			// again, raised (its mature up one) and shown so, with no second copy.
			Lot(2).OnSingleAction();
			Assert.True(game.RunUntil(() => GachaScene.State.IsPlan, 300));
			GachaScene.UISelect.Plan.SelectSword();
			Yes();
			Assert.Equal(1, ResultWeapons);
			Assert.True(Get<GameObject>(GachaScene.UISelect.Result.Single, "karmaUp").activeSelf);
			Assert.Equal(1, Number(Record("user_weapons", 2), "mature"));
			Assert.Equal(ruby - 100, Balance("ruby"));
			Assert.Equal(shownRuby - 100, Menu.UserManager.ruby);

			// The result's lot button: the free group's 10-draw, ten weapons: the same one raised to its max mature (5),
			// then shown at its max.
			GachaScene.UISelect.Result.LotButton.OnMultiAction();
			Yes();
			Assert.Equal(10, ResultWeapons);
			Assert.Equal(6, All("GachaEngine.UI.WeaponItem").Count(w => Shown(w) && Get<GameObject>(w, "karmaMaxFlag").activeSelf));
			Assert.Equal(ruby - 1100, Balance("ruby"));
			Assert.Equal(5, Number(Record("user_weapons", 2), "mature"));
			Assert.Equal(weapons, Weapons);

			// Back to the sale; the paid group's single draw (a confirmed transaction) for its diamonds.
			GachaScene.UIFront.Menu.OnBack();
			Assert.True(Gacha("Sale"));
			Lot(1).OnSingleAction();
			Assert.True(game.RunUntil(() => GachaScene.State.IsPlan, 300));
			GachaScene.UISelect.Plan.SelectMagic();
			Yes();
			Assert.Equal(diamond - 5, Balance("diamond"));

			// The lucky bag's slide: its event button (the bag's sequential draw), yes; three weapons for its diamonds,
			// and the result's retry is the bag's own button.
			GachaScene.UIFront.Menu.OnBack();
			Assert.True(Gacha("Sale"));
			All("GachaEngine.UI.EventButton").Cast<EventButton>().Single(b => Shown(b) && b.GetComponentInParent<GachaSlide>().GachaGroup.IsLuckyBag).OnEventAction();
			Yes();
			Assert.Equal(3, ResultWeapons);
			Assert.Equal(diamond - 35, Balance("diamond"));
			Assert.True(Shown(Get<Component>(GachaScene.UISelect.Result, "eventButton")));

			// The ticket group's slide: its list, a ticket, its single draw.
			GachaScene.UIFront.Menu.OnBack();
			Assert.True(Gacha("Sale"));
			All("GachaEngine.UI.GachaSlide").Cast<GachaSlide>().Single(s => Shown(s) && s.GachaGroup.IsTicket).OpenTicketList();
			Assert.True(Gacha("TicketList"));
			All("GachaEngine.UI.TicketItem").Cast<TicketItem>().First(i => Shown(i) && i.GetComponentInParent<TicketList>() != null).UseItem();
			Assert.True(Gacha("TicketShow"));
			Get<TicketButton>(GachaScene.UISelect.TicketShow, "ticketButton").OnSingleGacha();
			Yes();
			Assert.Equal(2, Items(302));
			Assert.Equal(weapons, Weapons);
			// Each reveal of the owned weapon loaded its element and brilliant effects: none logged an exception.
			Assert.Empty(Exceptions);

			// The slot slide: the machines, the first one's row, one draw: its ticket taken, its prize added and shown.
			GachaScene.UIFront.Menu.OnBack();
			Assert.True(Gacha("Sale"));
			Slide<SlotSlide>().OnEnter();
			Assert.True(Gacha("SlotList"));
			All("GachaEngine.UI.SlotItem").Cast<SlotItem>().First(Shown).OnSlot();
			Assert.True(Gacha("SlotMachine"));
			GachaScene.UISelect.SlotMachine.AddCount(1);
			GachaScene.UISelect.SlotMachine.OnDraw();
			Assert.True(Gacha("SlotResult"));
			Assert.Equal(1, Items(302));
			Assert.Equal(materials + 1, Items(301));
			Assert.Equal("x1", Get<UnityEngine.UI.Text>(All("GachaEngine.UI.SlotDrop").First(Shown), "itemCount").text);

			// Closed, the machine again; back to the list, back to the sale; the spell slide: the code typed and sent.
			Assert.True(game.RunUntil(() => { GachaScene.UIFront.SlotResult.OnClose(); return Gacha("SlotMachine", 1); }, 600));
			GachaScene.UISelect.SlotMachine.OnBack();
			Assert.True(Gacha("SlotList"));
			GachaScene.UIFront.SlotList.OnBack();
			Assert.True(Gacha("Sale"));
			ruby = Balance("ruby");
			Slide<SpellSlide>().ToInput();
			Assert.True(Gacha("SpellTop"));
			var input = GachaScene.UISpell.SpellInput;
			Get<UIInput>(input, "inputField").value = "STANDIN";
			input.OnChangeInputField();
			input.OnSpellSubmit();
			Assert.True(Gacha("SpellResult"));
			Assert.True(game.RunUntil(() => GachaScene.UIFront.SpellResult.SuccessRoot.activeSelf, 300));
			Assert.Equal(ruby + 1000, Balance("ruby"));

			// Another player's code (its invite serial), sent the same way: its reward; the list of used codes shows it.
			string friend;
			lock (server.World) friend = (string)server.World.Register("friend").Me["user_code"];
			GachaScene.UIFront.SpellResult.OnConfirmEnter();
			Assert.True(Gacha("SpellTop"));
			Spell(friend);
			Assert.True(game.RunUntil(() => GachaScene.UIFront.SpellResult.SuccessRoot.activeSelf, 300));
			Assert.Equal(ruby + 1300, Balance("ruby"));
			GachaScene.UIFront.SpellResult.OnConfirmEnter();
			Assert.True(Gacha("SpellTop"));
			input.OnSpellList();
			Assert.True(Gacha("SpellList"));
			Assert.Equal(friend, GachaScene.UISpell.SpellList.Serials.Single().user_invite_serial.code);
			Assert.Single(All("GachaEngine.UI.MySpell").Where(r => Shown(r) && Get<GameObject>(r, "usedObject").activeSelf));

			// The footer's home, its under shop (the secret shop): the photo row lists the owned weapons, 102 once, raised.
			Menus.FooterButton.OnMyPageClick();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsHomeTop, 900));
			Home.OnUnderShop();
			Assert.True(Switched("Shop"));
			Assert.True(Shop("Secret"));
			Row(0).OnTrade();
			Assert.True(Shop("Photo"));
			Assert.Equal(5, Photo(102).UserWeapon.mature);
		}

		// ---------------- the diamond purchase ----------------

		[Fact]
		public void DiamondShopCompletesAPaidPackAndAnUnpaidOneAddsNothing()
		{
			// A pack that the store holds as paid (the test's own purchase) and the server has not yet completed.
			GoogleIAB.AddTestPurchase(new GooglePurchase { productId = "diamond_10", orderId = "GPA.shops-1", originalJson = "{}", signature = "sig",
				developerPayload = Prime31.Json.encode(new Store.DPointPayload { pointId = 1, transactionId = 5 }) });
			OpenGacha();
			long diamond = Balance("diamond");
			GachaScene.UIFront.Menu.OpenDiamondShop();
			Assert.True(Switched("DiamondShop"));
			var task = PurchaseEngine.DiamondShopScene.Task;
			Assert.True(game.RunUntil(() => task.Statename == "AgeConfirm", 300));

			// An adult: the store loads and resumes the paid pack, which the server completes.
			PurchaseEngine.DiamondShopScene.UI.Confirm.Age.OnAdult();
			Assert.True(game.RunUntil(() => task.Statename == "StoreSale" && Menu.UserManager.diamond == diamond + 10, 900));
			Assert.Equal(diamond + 10, Balance("diamond"));

			// The pack's buy button (its row made by the list): the store answers unpaid, nothing is added.
			Call(All("PurchaseEngine.BuyButton").First(Shown), "OnClick");
			Assert.True(game.RunUntil(() => task.Statename == "Cancel", 600));
			Assert.True(game.RunUntil(() => task.Statename == "StoreSale", 600));
			Assert.Equal(diamond + 10, Balance("diamond"));
			Assert.Equal(diamond + 10, Menu.UserManager.diamond);

			// Back closes the store, and Root goes back to the gacha.
			PurchaseEngine.DiamondShopScene.UI.BackButton.OnBack();
			Assert.True(Switched("Gacha"));
			Assert.True(Gacha("Sale"));
		}

		// ---------------- the shops ----------------

		bool Shop(string state, int frames = 900)
		{
			return game.RunUntil(() => Get<string>(ShopEngine.ShopManager.State, "owner.currentStateName") == state, frames);
		}

		static ShopEngine.UI.ItemParts Row(int set)
		{
			return All("ShopEngine.UI.ItemParts").Cast<ShopEngine.UI.ItemParts>().Single(p => Shown(p) && p.Item.ItemId == set);
		}

		/// <summary>A row's trade, yes (or no) on its confirm, OK on the result; the shop's list again.</summary>
		void Trade(int set, bool yes = true)
		{
			string shop = Get<string>(ShopEngine.ShopManager.State, "owner.currentStateName");
			Row(set).OnTrade();
			Assert.True(game.RunUntil(() => Shown(ShopEngine.ShopManager.UI.PopupConfirm), 300));
			ShopEngine.ShopManager.UI.PopupConfirm.OnButton(yes);
			if (yes)
			{
				Assert.True(game.RunUntil(() => Shown(ShopEngine.ShopManager.UI.PopupSuccess), 600));
				ShopEngine.ShopManager.UI.PopupSuccess.OnButton();
			}
			Assert.True(game.RunUntil(() => !Shown(ShopEngine.ShopManager.UI.PopupConfirm) && !Shown(ShopEngine.ShopManager.UI.PopupSuccess), 300));
			Assert.True(Shop(shop));
		}

		[Fact]
		public void ShopsExchangeMedalsTradeItemSetsRefuseATradeBeyondTheBalanceAndBuyAWeaponPicture()
		{
			// The gacha menu's medal shop: the weapon list, the exchange of a weapon that the player owns (103), yes: its
			// medals taken, the owned one raised (its mature up one), no second copy.
			OpenGacha();
			long medal = Balance("medal");
			int weapons = Weapons;
			GachaScene.UIFront.Menu.OpenMedalShop();
			var medalShop = MedalShopEngine.MedalShopScene.Instance;
			Assert.True(game.RunUntil(() => medalShop.WeaponShopItems != null, 300));
			Call(All("MedalShopEngine.ShowWeaponListAction").Single(Shown), "OnClick");
			Assert.True(game.RunUntil(() => All("MedalShopEngine.WeaponExchangeConfirmAction").Any(Shown), 300));
			Call(All("MedalShopEngine.WeaponExchangeConfirmAction").First(Shown), "OnClick");
			Assert.Equal(103, medalShop.SelectedItem.weapon.id);
			Call(All("MedalShopEngine.ExchangeAction").Single(Shown), "OnClick");
			Assert.True(game.RunUntil(() => medalShop.CurrentView is MedalShopEngine.ExchangeDoneView, 300));
			Assert.Equal(medal - 100, Balance("medal"));
			Assert.Equal(medal - 100, Menu.UserManager.medal);
			Assert.Equal(weapons, Weapons);
			Assert.Equal(1, Number(Record("user_weapons", 3), "mature"));

			// Closed; the gacha menu's item shop: the recovery set traded twice in a row, then the ticket box priced in
			// diamonds (confirmed with the server first).
			Call(All("MedalShopEngine.CloseButtonAction").Single(Shown), "OnClick");
			GachaScene.UIFront.Menu.OpenItemShop();
			Assert.True(Switched("Shop"));
			Assert.True(Shop("Item"));
			long emerald = Balance("emerald"), recovery = Items(303), diamond = Balance("diamond"), tickets = Items(302);
			Trade(1);
			Trade(1);
			Assert.Equal(emerald - 20, Balance("emerald"));
			Assert.Equal(emerald - 20, Menu.UserManager.emerald);
			Assert.Equal(recovery + 10, Items(303));
			Trade(5);
			Assert.Equal(diamond - 10, Balance("diamond"));
			Assert.Equal(diamond - 10, Menu.UserManager.diamond);
			Assert.Equal(tickets + 3, Items(302));

			// The emeralds spent elsewhere meanwhile (5 left): the recovery set's trade is refused with the shop's error,
			// nothing taken or added.
			lock (server.World) Me["emerald_amount"] = 5L;
			Trade(1);
			Assert.Equal("エメラルドが不足しています", Get<UnityEngine.UI.Text>(ShopEngine.ShopManager.UI.PopupSuccess, "messageText").text);
			Assert.Equal(5, Balance("emerald"));
			Assert.Equal(recovery + 10, Items(303));

			// Home, then its under shop (the secret shop): the photo row opens the pictures (the owned weapons, 103 raised),
			// the first weapon's is bought.
			ShopEngine.ShopManager.UI.OnBack();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsHomeTop && Shop("Wait", 1), 900));
			Home.OnUnderShop();
			Assert.True(Switched("Shop"));
			Assert.True(Shop("Secret"));
			long ruby = Balance("ruby");
			Row(0).OnTrade();
			Assert.True(Shop("Photo"));
			Assert.Equal(1, Photo(103).UserWeapon.mature);
			var cell = Photo(101);
			Call(cell, "OnClick");
			Assert.True(game.RunUntil(() => Shown(ShopEngine.ShopManager.UI.PopupConfirm), 300));
			ShopEngine.ShopManager.UI.PopupConfirm.OnButton(true);
			Assert.True(game.RunUntil(() => Shown(ShopEngine.ShopManager.UI.PopupSuccess), 600));
			ShopEngine.ShopManager.UI.PopupSuccess.OnButton();
			Assert.True(game.RunUntil(() => cell.UserWeapon.statuses[1], 600));
			Assert.True(Shop("Photo"));
			Assert.Equal(ruby - 100, Balance("ruby"));
			Assert.Equal(ruby - 100, Menu.UserManager.ruby);
		}

		// ---------------- the poll and the invite serial ----------------

		bool Poll(string state, int frames = 900)
		{
			return game.RunUntil(() => global::Poll.PollManager.HasInstance && Get<string>(global::Poll.PollManager.State, "owner.currentStateName") == state, frames);
		}

		[Fact]
		public void PollVotesForAListedCandidateAndOpensTheRanking()
		{
			// No key, button or link of the code names the poll: the test sends Root the event that its state waits for.
			Nordatro.SceneManager.Instance.SendEvent("Poll");
			Assert.True(Switched("Poll"));
			Assert.True(Poll("Ballot"));

			// The list: a candidate's icon (made by the list), her vote button, two tickets and submit; the ballot again.
			global::Poll.PollManager.UI.Ballot.OnGirlList();
			Assert.True(Poll("GirlList"));
			Call(All("Poll.UI.GirlIcon").Single(i => Shown(i) && i.name == "102"), "OpenGirl");
			Assert.True(Poll("Candidate"));
			global::Poll.PollManager.UI.Candidate.OpenVote();
			var confirm = global::Poll.PollManager.Front.VoteConfirm;
			confirm.IncrementTicket1();
			confirm.IncrementTicket1();
			confirm.OnSubmit();
			Assert.True(Poll("Ballot"));
			Assert.Equal(2, global::Poll.PollManager.Data.GetVoteCount(102));
			Assert.Equal(1, global::Poll.PollManager.Data.Voting.ticket1_quantity.quantity);
			Assert.Equal(1L, GameServer.Plain.AsLong(GameServer.Plain.Get(Player.State["voting"], "ticket1")));
			Assert.Equal("102", Get<Texture>(global::Poll.PollManager.Front.VoteResult, "girlIcon.texture").name);

			// The ranking button: the ranking loaded and shown; the menu's back returns to the ballot.
			global::Poll.PollManager.UI.Ballot.OnPopular();
			Assert.True(Poll("Ranking"));
			Assert.Single(All("Poll.UI.PopularGirl").Where(Shown));
			global::Poll.PollManager.Front.Menu.OnBack();
			Assert.True(Poll("Ballot"));
		}

		[Fact]
		public void InviteSerialConfirmsThePlayersOwnCode()
		{
			// No key, button or link of the code names the invite serial: the test sends Root the event that its state waits for.
			Nordatro.SceneManager.Instance.SendEvent("InviteSerial");
			Assert.True(Switched("InviteSerial"));
			Assert.True(game.RunUntil(() => Nordatro.SingletonMonoBehaviour<InviteSerial.InviteSerialManager>.HasInstance && InviteSerial.InviteSerialManager.State.IsShow, 900));

			// The serial's row (made by the list): its confirm shows the player's code; back to the list, back home.
			Call(All("InviteSerial.UI.SerialParts").First(Shown), "OnSerial");
			Assert.True(game.RunUntil(() => InviteSerial.InviteSerialManager.State.IsConfirm && Shown(InviteSerial.InviteSerialManager.UI.Confirm), 300));
			Assert.Equal(Nordatro.PersonalData.UserCode, Get<UnityEngine.UI.Text>(InviteSerial.InviteSerialManager.UI.Confirm, "serialCode").text);
			InviteSerial.InviteSerialManager.UI.Menu.OnBack();
			Assert.True(game.RunUntil(() => InviteSerial.InviteSerialManager.State.IsShow, 300));
			InviteSerial.InviteSerialManager.UI.Menu.OnBack();
			Assert.True(Switched("Home"));
			Assert.True(game.RunUntil(() => InviteSerial.InviteSerialManager.State.IsStandby, 300));
		}

		// ---------------- rules ----------------

		[Fact]
		public void NoOnAPaidDrawsConfirmTakesNothingAndTheMenusBackLeavesThePlanForTheSale()
		{
			OpenGacha();
			long diamond = Balance("diamond");
			int weapons = Weapons;
			Lot(1).OnSingleAction();
			Assert.True(game.RunUntil(() => GachaScene.State.IsPlan, 300));
			GachaScene.UISelect.Plan.SelectDestroy();
			Assert.True(game.RunUntil(() => Shown(GachaScene.UIFront.Confirm), 600));
			GachaScene.UIFront.Confirm.OnNo();

			// The plan menu again with no plan; the menu's back drops the group and returns to the sale.
			Assert.True(game.RunUntil(() => GachaScene.State.IsPlan && DrawGacha.Instance.PlanType == GachaPlanType.None && !Shown(GachaScene.UIFront.Confirm), 300));
			GachaScene.UIFront.Menu.OnBack();
			Assert.True(Gacha("Sale"));
			Assert.False(DrawGacha.Instance.IsSelected);
			Assert.Equal(diamond, Balance("diamond"));
			Assert.Equal(diamond, Menu.UserManager.diamond);
			Assert.Equal(weapons, Weapons);
		}

		[Fact]
		public void AMinorWithoutPermissionClosesTheDiamondShopWithNoPacksLoaded()
		{
			OpenGacha();
			GachaScene.UIFront.Menu.OpenDiamondShop();
			Assert.True(Switched("DiamondShop"));
			var task = PurchaseEngine.DiamondShopScene.Task;
			Assert.True(game.RunUntil(() => task.Statename == "AgeConfirm", 300));
			PurchaseEngine.DiamondShopScene.UI.Confirm.Age.OnUnder16();
			Assert.True(game.RunUntil(() => task.Statename == "MinorConfirm", 300));
			PurchaseEngine.DiamondShopScene.UI.Confirm.Minor.WithoutPermissionEvent();
			Assert.True(game.RunUntil(() => task.Statename == "WithoutPermission", 300));
			PurchaseEngine.DiamondShopScene.UI.Confirm.Without.StoreClose();
			Assert.True(Switched("Gacha"));
			Assert.True(game.RunUntil(() => task.IsWait, 300));
			Assert.Null(task.Diamonds);
		}

		/// <summary>The code typed into the spell input and sent; the spell's result shown.</summary>
		void Spell(string code)
		{
			var input = GachaScene.UISpell.SpellInput;
			Get<UIInput>(input, "inputField").value = code;
			input.OnChangeInputField();
			input.OnSpellSubmit();
			Assert.True(Gacha("SpellResult"));
		}

		[Fact]
		public void AnUnknownSerialCodeAndAUsedOneAreRefusedAndAddNothing()
		{
			OpenGacha();
			long ruby = Balance("ruby");
			Slide<SpellSlide>().ToInput();
			Assert.True(Gacha("SpellTop"));
			var result = GachaScene.UIFront.SpellResult;
			Spell("NOSUCHCODE");
			Assert.True(result.FailureRoot.activeSelf);
			Assert.Contains("こんな呪文は知らない", Get<UnityEngine.UI.Text>(result, "resultText").text);
			result.OnConfirmEnter();
			Assert.True(Gacha("SpellTop"));
			Spell("STANDIN");
			Assert.True(game.RunUntil(() => result.SuccessRoot.activeSelf, 300));
			result.OnConfirmEnter();
			Assert.True(Gacha("SpellTop"));
			Spell("STANDIN");
			Assert.True(result.FailureRoot.activeSelf);
			Assert.Contains("この呪文は既に使った", Get<UnityEngine.UI.Text>(result, "resultText").text);
			Assert.Equal(ruby + 1000, Balance("ruby"));
		}

		[Fact]
		public void AnItemSetOverItsLimitIsNotForSaleAndACancelledTradeTakesNothing()
		{
			OpenGacha();
			GachaScene.UIFront.Menu.OpenItemShop();
			Assert.True(Switched("Shop"));
			Assert.True(Shop("Item"));
			Assert.True(Get<GameObject>(Row(4), "blackFilter").activeSelf);
			Assert.False(Get<GameObject>(Row(1), "blackFilter").activeSelf);
			long emerald = Balance("emerald"), recovery = Items(303);
			Trade(1, false);
			Assert.Equal(emerald, Balance("emerald"));
			Assert.Equal(recovery, Items(303));
			Trade(1);
			Assert.Equal(emerald - 10, Balance("emerald"));
		}

		[Fact]
		public void TheMedalShopsItemListTradesItsMedalItemSetsInTheShop()
		{
			OpenGacha();
			GachaScene.UIFront.Menu.OpenMedalShop();
			Assert.True(game.RunUntil(() => MedalShopEngine.MedalShopScene.Instance.ItemShopItems != null, 300));
			Call(All("MedalShopEngine.ShowItemListAction").Single(Shown), "OnClick");
			Assert.True(Switched("Shop"));
			Assert.True(Shop("Medal"));
			Assert.False(All("MedalShopEngine.TopView").Any(Shown));
			long medal = Balance("medal"), stones = Items(301);
			Trade(2);
			Assert.Equal(medal - 10, Balance("medal"));
			Assert.Equal(medal - 10, Menu.UserManager.medal);
			Assert.Equal(stones + 3, Items(301));
		}

		[Fact]
		public void ALuckyBagBannerLinkOpensTheLuckyBagAndItsBackGoesHome()
		{
			// The server's banners (as the home's billboard loads them); the one whose link names the lucky bag, clicked.
			Model.BannerList banners = null;
			ApiCall.GetBanners(r => banners = r);
			Assert.True(game.RunUntil(() => banners != null, 300));
			HomeEngine.UI.StilBanner.LinkEvent(banners.banners.Single(b => b.link_to.EndsWith(",LuckyBag")).link_to);
			Assert.True(Switched("LuckyBag"));
			Assert.True(game.RunUntil(() => Get<string>(LuckyBag.LuckyBagManager.FSM, "owner.currentStateName") == "Show" && LuckyBag.LuckyBagManager.Scene.IsEnable, 300));
			LuckyBag.LuckyBagManager.UI.OnBack();
			Assert.True(Switched("Home"));
			Assert.True(game.RunUntil(() => LuckyBag.LuckyBagManager.FSM.IsStandby, 300));
		}
	}
}
