// The "Social" group's jobs (gacha, purchase, shops, guild, chat, poll), each run through its
// scene's real tasks, ApiCall and the game server's stand-in, with the Host building the scenes.
using System;
using System.IO;
using System.Linq;
using Host;
using Model;
using UnityEngine;
using Xunit;
using static Host.Kit;

namespace Maken.Tests
{
	public class JobsSocialTests : IDisposable
	{
		readonly GameServer.Server server = new GameServer.Server { Log = null };
		readonly Game game;

		/// <summary>A fresh engine and server, then a new player brought in as the title does: register, login, master data, my data.</summary>
		public JobsSocialTests()
		{
			EngineHost.Reset();
			string url = server.Start(0);
			game = new Game(url, Path.Combine(Path.GetTempPath(), "maken-jobsd-" + Guid.NewGuid().ToString("N")), Environment.GetEnvironmentVariable("JOBS_LOG") != null ? (Action<string>)(l => File.AppendAllText(Environment.GetEnvironmentVariable("JOBS_LOG"), l + "\n")) : null);
			game.Builders["Initialize"] = (g, a) => { };
			game.Boot();
			Scenes.Lasting(game);
			string key = Guid.NewGuid().ToString();
			object done = null;
			ApiCall.Register(key, r => done = r);
			Assert.True(game.RunUntil(() => done != null, 3000));
			done = null;
			ApiCall.Login(key, "device", "os", AppVersion.VersionName, r => done = r);
			Assert.True(game.RunUntil(() => done != null, 3000));
			MasterDataSet master = null;
			ApiCall.GetMasterData(r => master = r);
			Assert.True(game.RunUntil(() => master != null, 3000));
			Nordatro.MasterData.Set(master);
			MyData my = null;
			ApiCall.GetMyData(r => my = r);
			Assert.True(game.RunUntil(() => my != null, 3000));
			Menu.UserManager.SetMyData(my);
		}

		public void Dispose()
		{
			// Downloads that the scene started (icons) finish before the server goes: the asset loaders outlive a test.
			game.RunUntil(() => false, 100);
			server.Stop();
			ApiCall.Logout();
		}

		/// <summary>Runs the home's scene task that loads the named scene additively and switches to it.</summary>
		void Open(string scene, Action<Game, bool> builder, string loader)
		{
			game.Builders[scene] = builder;
			ScenesSocial.Home(game, scene, Action(loader));
		}

		[Fact]
		public void PollVotesTheChosenTicketsAndTakesTheServersTally()
		{
			Open("Poll", ScenesSocial.Poll, "Poll.PollAction");
			Assert.True(game.RunUntil(() => Poll.PollManager.HasInstance && Poll.PollManager.Data.Voting != null && Poll.PollManager.Scene.IsEnable, 600));
			Assert.Equal(0, Poll.PollManager.Data.GetVoteCount(102));

			// A girl's icon in the list, the candidate's vote button, then two tickets and submit on the confirm dialog.
			var icon = (Poll.UI.GirlIcon)Add(new GameObject("Girl"), typeof(Poll.UI.GirlIcon));
			Set(icon, "weaponId", 102);
			icon.OpenGirl();
			Poll.PollManager.UI.Candidate.OpenVote();
			var confirm = Poll.PollManager.Front.VoteConfirm;
			Assert.True(Shown(confirm));
			confirm.IncrementTicket1();
			confirm.IncrementTicket1();
			confirm.OnSubmit();
			Assert.True(game.RunUntil(() => Poll.PollManager.Data.GetVoteCount(102) > 0, 600));

			// The server's tally and ticket counts replace the local ones (the voted icon that comes next is not in the stand-in's blank bundle).
			Assert.Equal(1, Poll.PollManager.Data.GetVoteCount(102));
			Assert.Equal(3, Poll.PollManager.Data.Voting.ticket1_quantity.quantity);
		}

		[Fact]
		public void GachaDrawsTheChosenFreePlanAndPaysItsRubyPrice()
		{
			ScenesSocial.Gacha(game, false);
			ScenesSocial.Home(game, "Gacha", Action("GachaEngine.GachaAction"));
			Assert.True(game.RunUntil(() => GachaEngine.GachaScene.Instance.IsEnable && GachaEngine.GachaScene.State.GachaGroups != null, 600));
			int ruby = Menu.UserManager.ruby;

			// The free group's single button, then the sword plan, then yes on the confirm dialog.
			var free = GachaEngine.GachaScene.State.GachaGroups.Single(x => x.Type == "Free");
			var lot = (GachaEngine.UI.LotButton)Add(new GameObject("Lot"), typeof(GachaEngine.UI.LotButton));
			lot.Setup(free);
			lot.OnSingleAction();
			GachaEngine.GachaScene.UISelect.Plan.SelectSword();
			Assert.True(game.RunUntil(() => Shown(GachaEngine.GachaScene.UIFront.Confirm), 100));
			GachaEngine.GachaScene.UIFront.Confirm.OnYes();
			Assert.True(game.RunUntil(() => GachaEngine.DrawGacha.Instance.IsDraw, 600));

			Assert.Equal(12, GachaEngine.DrawGacha.Instance.GachaId);
			Assert.Equal(102, GachaEngine.DrawGacha.Instance.Result.user_weapons.Single().weapon_id);
			Assert.True(game.RunUntil(() => Menu.UserManager.ruby != ruby, 50));
			Assert.Equal(ruby - 100, Menu.UserManager.ruby);
		}

		[Fact]
		public void DiamondPurchaseGoesToTheStoreAndAnUnpaidOneAddsNoDiamonds()
		{
			ScenesSocial.DiamondShop(game, false);
			ScenesSocial.Home(game, "DiamondShop", Action("PurchaseEngine.DiamondShopAction"));
			var task = PurchaseEngine.DiamondShopScene.Task;
			Assert.True(game.RunUntil(() => task.Statename == "StoreSale", 1000));
			Assert.Equal("diamond_10", task.Diamonds[0].product_id);
			int diamonds = Menu.UserManager.diamond;

			// The pack's buy button; the billing stand-in answers unpaid.
			var buy = (PurchaseEngine.BuyButton)Add(new GameObject("Buy"), typeof(PurchaseEngine.BuyButton));
			buy.Setup("diamond_10");
			buy.EnableSale(true);
			Call(buy, "OnClick");
			Assert.True(game.RunUntil(() => task.Statename == "Cancel", 1000));

			Assert.Equal(Store.Purchase.State.Cancel, Store.Purchase.state);
			Assert.False(Store.PaymentData.IsPayment);
			Assert.Equal(diamonds, Menu.UserManager.diamond);
		}

		[Fact]
		public void ItemShopTradesThePickedItemSetAndTakesTheServersBalances()
		{
			ScenesSocial.Shop(game, false);
			ShopEngine.ShopManager.SetType(ShopEngine.Task.ShopType.Item);
			ScenesSocial.Home(game, "Shop", Action("ShopEngine.ShopAction"));
			Assert.True(game.RunUntil(() => Get<string>(ShopEngine.ShopManager.State, "owner.currentStateName") == "Item", 1000));
			int emerald = Menu.UserManager.emerald;

			// The row's trade button, then yes on the confirm dialog and close on the done dialog.
			var row = All("ShopEngine.UI.ItemParts").Cast<ShopEngine.UI.ItemParts>().Single(p => p.gameObject.activeInHierarchy);
			row.OnTrade();
			Assert.True(game.RunUntil(() => Shown(ShopEngine.ShopManager.UI.PopupConfirm), 200));
			ShopEngine.ShopManager.UI.PopupConfirm.OnButton(true);
			Assert.True(game.RunUntil(() => Shown(ShopEngine.ShopManager.UI.PopupSuccess), 1000));

			Assert.Equal("回復薬セット", ShopEngine.ShopManager.Data.TradeItem.ItemName);
			Assert.Equal(emerald - 10, Menu.UserManager.emerald);
		}

		[Fact]
		public void GuildCreateSendsTheTypedNameAndJoinsTheNewGuild()
		{
			Open("GuildPortal", ScenesSocial.GuildPortal, "Guild.GuildAction");
			Assert.True(game.RunUntil(() => Guild.GuildManager.HasInstance && Shown(Guild.GuildManager.UI.GuildCreate), 1000));
			Assert.Equal(0, Guild.GuildManager.State.MyGuildId);

			// The name typed into the create form, then the create button; OK on the "formed" dialog.
			var create = Guild.GuildManager.UI.GuildCreate;
			Get<UIInput>(create, "guildNameInput").value = "ソーシャル団";
			create.GuildNameInput();
			create.OnCreate();
			Assert.True(game.RunUntil(() => Guild.GuildManager.State.MyGuildId != 0, 1000));

			Assert.Equal(Guild.GuildManager.State.JoinGuildId, Guild.GuildManager.State.MyGuildId);
			MyGuild mine = null;
			ApiCall.GetMyGuild(r => mine = r);
			Assert.True(game.RunUntil(() => mine != null, 3000));
			Assert.Equal("ソーシャル団", mine.guild_detail.guild.name);
			Assert.Equal(Guild.GuildManager.State.MyGuildId, mine.guild_detail.guild.id);
		}

		[Fact]
		public void AreaChatPostsTheTypedMessageAndReloadsItIntoTheLog()
		{
			ScenesSocial.LogChat(game, false);
			var chat = LogChatEngine.ChatManager.Instance;
			Assert.True(game.RunUntil(() => chat.CurrentType == LogChatEngine.ChatType.Area && chat.AutoReloadInterval > 0, 1000));
			int before = LogChatEngine.ChatManager.Data.GetMessages(LogChatEngine.ChatType.Area).Count;

			// The message typed into the chat bar, then send.
			var input = LogChatEngine.ChatManager.UI.Input;
			Get<UIInput>(input, "uiInput").value = "こんにちは";
			input.OnSubmit();
			Assert.True(game.RunUntil(() => LogChatEngine.ChatManager.Data.GetMessages(LogChatEngine.ChatType.Area).Count > before, 1000));

			var posted = LogChatEngine.ChatManager.Data.GetMessages(LogChatEngine.ChatType.Area).Last();
			Assert.Equal("こんにちは", posted.body);
			Assert.Equal(Menu.UserManager.playerName, posted.name);
		}
	}
}
