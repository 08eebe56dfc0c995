// Tests of the home hub's jobs from the start's own Root (3: the home, its bonuses, information and the account
// reset; 4: the login bonuses and the campaign; 27: the gift box), and of job 1's password and device takeover at
// the title: each screen opened by the buttons that a player presses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using static Host.Kit;

namespace Maken.Tests
{
	public class JobsHomeHubTests : RootFixture
	{
		public JobsHomeHubTests(Xunit.Abstractions.ITestOutputHelper output) : base(output) { }

		static ViralCampaignEngine.ViralCampaignSceneManager Viral { get { return ViralCampaignEngine.ViralCampaignSceneManager.Instance; } }

		static ViralCampaignEngine.ViralCampaignMaker Maker { get { return ViralCampaignEngine.ViralCampaignMaker.Instance; } }

		[Fact]
		public void HomeShowsTheDailyBonusAndInformationAndTheResetLogsOut()
		{
			// The start's home: the special bonus and the campaign's sheet received, the information shown, its top.
			Assert.False(Nordatro.GameData.IsTutee);
			Assert.Equal(1, Nordatro.GameData.ChatArea);
			Assert.Equal("Home", Nordatro.SceneManager.Instance.CurrentStateName);
			Assert.True(HomeEngine.HomeScene.State.IsHomeTop);
			Assert.Equal(Menu.UserManager.playerName, HomeEngine.HomeScene.State.Data.MyData.name);
			Assert.False((bool)Me["has_unreceived_daily_login_bonus"]);
			Assert.Empty((List<object>)Me["unreceived_login_bonus_campaign_ids"]);
			Assert.Equal(11000L, Me["ruby_amount"]);
			Assert.Equal("スタンドインからのお知らせ", HomeEngine.HomeScene.State.Data.Informations.Single().text);
			Assert.False((bool)Me["show_information"]);
			// The next visit (from the options) loads the player's data again: the header's balance is the server's after the bonus.
			var closeBillboard = game.Taps.Single(t => t.Name == "close on the billboard");
			game.Taps.Remove(closeBillboard);
			Menus.GameMenu.OnOptionClick();
			Assert.True(game.RunUntil(() => OptionEngine.OptionScene.Instance.IsEnable, 300));
			OptionEngine.OptionScene.Instance.OnBack();
			// Its billboard's lucky bag banner, the lucky bag's back, then the home's buttons open their screens again.
			Func<Component> luckyBag = () => All("HomeEngine.UI.SlideBanner").FirstOrDefault(b => Shown(b) && Get<string>(b, "linkTo") == "Scene,LuckyBag");
			Assert.True(game.RunUntil(() => luckyBag() != null, 900));
			Assert.Equal(11000, Menu.UserManager.ruby);
			Call(luckyBag(), "OnClick");
			Assert.True(game.RunUntil(() => Nordatro.SceneManager.Instance.CurrentStateName == "LuckyBag" && LuckyBag.LuckyBagManager.Scene.IsEnable, 600));
			game.Taps.Add(closeBillboard);
			LuckyBag.LuckyBagManager.UI.OnBack();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsHomeTop && HomeEngine.HomeScene.Instance.IsEnable, 900));
			Home.OnPresent();
			Assert.True(game.RunUntil(() => Nordatro.SceneManager.Instance.CurrentStateName == "Present" && Nordatro.SingletonMonoBehaviour<GiftEngine.GiftManager>.HasInstance && GiftEngine.GiftManager.Scene.IsEnable, 600));
			// The account reset, its two questions and the server's yes: a new player at the title.
			Me["account_resettable"] = true;
			string key = Nordatro.PersonalData.UUID, code = Nordatro.PersonalData.UserCode;
			Menus.GameMenu.ResetMarathonClick();
			Assert.True(game.RunUntil(() => game.Scene == "Title" && Nordatro.PersonalData.UserCode != null && Nordatro.PersonalData.UserCode != code, 3000));
			Assert.NotEqual(key, Nordatro.PersonalData.UUID);
			Assert.NotSame(server.World.ByKey(key), server.World.ByKey(Nordatro.PersonalData.UUID));
			// The game's own saved data went with the account (the home had kept its area).
			Assert.Equal(0, Nordatro.GameData.ChatArea);
		}

		[Fact]
		public void ResetIsRefusedWhereTheServerSaysNo()
		{
			string key = Nordatro.PersonalData.UUID;
			Nordatro.GameData.ShowResetMarathon = true;
			Menus.GameMenu.ResetMarathonClick();
			Assert.True(game.RunUntil(() => !Nordatro.GameData.ShowResetMarathon, 600));
			Assert.True(game.RunUntil(() => !Shown(Get(Nordatro.SceneFront.Instance, "confirmBox")), 300));
			Assert.Equal("Root", game.Scene);
			Assert.Equal(key, Nordatro.PersonalData.UUID);
		}

		[Fact]
		public void LoginBonusShowsAgainAndTheRandomAndCampaignBonusesAreReceived()
		{
			// The random login bonus, after Root's start: the presenter's item onto the player's items.
			Assert.Contains("Present", game.SceneLoads);
			Assert.True((bool)Me["random_login_bonus_received"]);
			Assert.Equal(11L, Record("user_items", 301, "item_id")["quantity"]);
			// The cafe: the campaign's login bonus received, its effect, success and reward.
			long ruby = (long)Me["ruby_amount"];
			Home.OnCafe();
			Assert.True(game.RunUntil(() => Viral.CurrentStateName == "LoginBonusTop" && ViralCampaignEngine.ViralCampaignScene.Instance.IsEnable, 600));
			Assert.Equal(1000, Maker.ReceivedLoginBonus.ruby);
			Assert.Equal(ruby + 1000, Menu.UserManager.ruby);
			Maker.LoginBonusUI.OnTapAttention();
			Assert.True(game.RunUntil(() => Viral.IsSuccess, 600));
			Maker.LoginBonusUI.OnTapAttention();
			Assert.True(game.RunUntil(() => Viral.CurrentStateName == "LoginBonusReward" && Shown(Maker.LoginBonusUI.RewardPopup), 300));
			Call(All("ViralCampaignEngine.LoginBonusPopupCloseButton").Single(), "OnClick");
			Assert.True(game.RunUntil(() => Viral.CurrentStateName == "LoginBonusWait", 600));
			Assert.Equal(ruby + 1000, Menu.UserManager.ruby);
			// Home, and the second visit shows the login bonus again, with the next one.
			Menus.FooterButton.OnMyPageClick();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsHomeTop && Viral.CurrentStateName == "Standby", 900));
			Home.OnCafe();
			Assert.True(game.RunUntil(() => Viral.CurrentStateName == "LoginBonusWait" && ViralCampaignEngine.ViralCampaignScene.Instance.IsEnable, 600));
			Assert.Null(Maker.ReceivedLoginBonus);
			Assert.True(Shown(Get(Maker.LoginBonusUI, "nextBonus")));
			Assert.Equal(ruby + 1000, Me["ruby_amount"]);
		}

		[Fact]
		public void GameMenuOpensTheCampaignsAndTheStorysChapters()
		{
			Menus.GameMenu.OnCampaignClick();
			Assert.True(game.RunUntil(() => Viral.CurrentStateName == "CampaignTop" && ViralCampaignEngine.ViralCampaignScene.Instance.IsEnable, 600));
			Assert.Single(All("ViralCampaignEngine.CampaignItem"), Shown);
			Menus.GameMenu.OnStoryClick();
			Assert.True(game.RunUntil(() => Viral.CurrentStateName == "StoryPart" && Nordatro.SceneManager.Instance.CurrentStateName == "ViralCampaign", 600));
			Call(All("ViralCampaignEngine.Part").Single(Shown), "OnClick");
			Assert.True(game.RunUntil(() => Viral.CurrentStateName == "StoryChapter", 60));
			Assert.Equal("旅立ち", Get<string>(All("ViralCampaignEngine.Chapter").Single(Shown), "titleLabel.text"));
		}

		[Fact]
		public void GiftBoxReceivesAGiftThenAllButTheImportantOneThenItByItsGid()
		{
			Home.OnPresent();
			Assert.True(game.RunUntil(() => Nordatro.SceneManager.Instance.CurrentStateName == "Present" && Nordatro.SingletonMonoBehaviour<GiftEngine.GiftManager>.HasInstance && GiftEngine.GiftManager.Scene.IsEnable && GiftEngine.GiftManager.Data.Gifts != null, 600));
			// The three gifts of a new player (ruby, stones, an important one) and the campaign's.
			Assert.Equal(4, GiftEngine.GiftManager.Data.Gifts.Length);
			long ruby = (long)Me["ruby_amount"];
			var row = All("GiftEngine.UI.GiftItem").First(c => Shown(c) && Get<string>(c, "gid") == "1");
			Call(row, "OnReceive");
			Assert.True(game.RunUntil(() => GiftEngine.GiftManager.Data.Gifts != null && GiftEngine.GiftManager.Data.Gifts.Length == 3, 900));
			Assert.DoesNotContain("1", GiftEngine.GiftManager.Data.Gifts.Select(x => x.gid));
			Assert.Equal(ruby + 1000, Menu.UserManager.ruby);
			Assert.Equal(ruby + 1000, Me["ruby_amount"]);

			// Receive all: the stones into the items, the campaign's ruby; the important gift is left to its own row.
			long stones = Number(Record("user_items", 301, "item_id"), "quantity"), diamond = (long)Me["diamond_amount"];
			GiftEngine.GiftManager.List.OnBulk();
			Assert.True(game.RunUntil(() => GiftEngine.GiftManager.Data.Gifts != null && GiftEngine.GiftManager.Data.Gifts.Length == 1, 900));
			Assert.Equal(stones + 5, Number(Record("user_items", 301, "item_id"), "quantity"));
			Assert.Equal(ruby + 1500, Me["ruby_amount"]);

			// The important gift's row: received by its gid (not its id), its diamonds added; the empty box goes home.
			Call(All("GiftEngine.UI.GiftItem").First(c => Shown(c) && Get<string>(c, "gid") == "gift-3"), "OnReceive");
			Assert.True(game.RunUntil(() => Nordatro.SceneManager.Instance.CurrentStateName == "Home" && Menu.UserManager.diamond == diamond + 10, 900));
			Assert.Equal(diamond + 10, Me["diamond_amount"]);
		}

		[Fact]
		public void AnEmptyGiftBoxSaysSoAndGoesHome()
		{
			((List<object>)Player.State["user_gifts"]).Clear();
			Home.OnPresent();
			Assert.True(game.RunUntil(() => Nordatro.SceneManager.Instance.CurrentStateName == "Present" && Nordatro.SingletonMonoBehaviour<GiftEngine.GiftManager>.HasInstance && GiftEngine.GiftManager.Scene.IsEnable, 600));
			Assert.True(game.RunUntil(() => Nordatro.SceneManager.Instance.CurrentStateName == "Home" && HomeEngine.HomeScene.State.IsHomeTop && GiftEngine.GiftManager.State.IsStandby, 900));
		}

		[Fact]
		public void HomeTopRedirectsToTheQuestMenuAndTheTitleButtonLaysOff()
		{
			// Once the top has shown (its receiver lets touches through), the header's title button.
			Assert.True(game.RunUntil(() => !Shown(Get(HomeEngine.HomeScene.Canvas, "receiver")), 300));
			Menus.HeaderButton.OnTitleClick();
			Assert.True(game.RunUntil(() => Get<string>(HomeEngine.HomeScene.State, "owner.currentStateName") == "Layoff", 60));
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsHomeTop, 600));
			Home.OnQuest();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsQuestMenu, 300));
			Assert.Equal(HomeEngine.HomeScene.Type.HomeTop, HomeEngine.HomeScene.PageType);
		}

		[Fact]
		public void HomeLoadsTheChampionsJobFromNewerMasterData()
		{
			// The server's master data gains a job, and the current champion takes it up: the next visit of the home
			// loads the new master data before it looks the champion's job up.
			lock (server.World)
			{
				var jobs = (List<object>)server.World.Tables["jobs"];
				jobs.Add(new Dictionary<string, object>((Dictionary<string, object>)jobs[1]) { ["id"] = 203L, ["name"] = "アーチャー" });
				Me["master_data_version"] = 2L;
				((Dictionary<string, object>)Me["current_champion"])["job_id"] = 203L;
			}
			Menus.GameMenu.OnOptionClick();
			Assert.True(game.RunUntil(() => OptionEngine.OptionScene.Instance.IsEnable, 300));
			OptionEngine.OptionScene.Instance.OnBack();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsHomeTop && HomeEngine.HomeScene.Instance.IsEnable, 900));
			Assert.Equal("アーチャー", Nordatro.MasterData.GetJob(203).name);
			Assert.Empty(Exceptions);
		}

		[Fact]
		public void NextLaunchReceivesNoRandomBonusAndGoesStraightHome()
		{
			game.HomeLoaded = false;
			Assert.True(game.Run());
			Assert.Equal(11L, Record("user_items", 301, "item_id")["quantity"]);
			Assert.Equal("RandomLoginBonus", Nordatro.SceneManager.Instance.LastStateName);
			Assert.DoesNotContain(game.Taps, t => t.Name == "touch on the present's stage" && t.Times > 0);
		}
	}

	/// <summary>
	/// Job 1 at the title: one device issues a password, a second device takes its account over with it and, after the
	/// restart, goes to Root's home as that player.
	/// </summary>
	public class JobsTakeoverTests : IDisposable
	{
		readonly GameServer.Server server = new GameServer.Server { Log = null };
		readonly Xunit.Abstractions.ITestOutputHelper output;
		readonly string url;

		public JobsTakeoverTests(Xunit.Abstractions.ITestOutputHelper output)
		{
			this.output = output;
			EngineHost.Reset();
			ApiCall.Logout();
			url = server.Start(0);
		}

		public void Dispose() { server.Stop(); }

		static string NewFolder() { return Path.Combine(Path.GetTempPath(), "maken-takeover-" + Guid.NewGuid().ToString("N")); }

		/// <summary>A device's launch (with its data folder) up to the title's start button, which its player leaves unpressed.</summary>
		Game AtTheTitle(string folder)
		{
			var game = new Game(url, folder, output.WriteLine);
			game.Boot();
			Assert.True(game.RunUntil(() => game.Scene == "Title", 600));
			game.Taps.RemoveAll(t => t.Name == "the start button");
			Assert.True(game.RunUntil(() => TitleState == "GameStart", 3000));
			return game;
		}

		static string TitleState { get { return Get<string>(TitleEngine.TitleScene.Instance, "owner.currentStateName"); } }

		static TitleEngine.UI.Takeover Takeover { get { return TitleEngine.TitleScene.Front.Takeover; } }

		[Fact]
		public void PasswordIssuedAtTheTitleTakesTheAccountOverToASecondDevice()
		{
			// The first device's player is past the tutorial (its short path) when it issues the password.
			string folder = NewFolder();
			Assert.True(new Game(url, folder, output.WriteLine) { SkipTutorial = true }.Run());
			var first = AtTheTitle(folder);
			string code = Nordatro.PersonalData.UserCode;
			var password = TitleEngine.TitleScene.Front.Password;
			password.OnEnter();
			Assert.True(first.RunUntil(() => Shown(password.Confirm), 600));
			password.Confirm.OnButton();
			Assert.True(first.RunUntil(() => Shown(password.Result) && !string.IsNullOrEmpty(Get<string>(password.Result, "passText.text")), 600));
			string pass = Get<string>(password.Result, "passText.text");
			Assert.Equal(pass, server.World.ByCode(code).Me["password"]);
			// The code as the result shows it (comma-grouped), and what the tutorial has paid the player.
			string shown = Get<string>(password.Result, "codeText.text");
			Assert.Equal("U00,001,000", shown);
			var player = server.World.ByCode(code);
			Func<string> paid = () => { lock (server.World) return string.Join("|", player.Me["ruby_amount"], player.Me["exp"], player.Me.GetValueOrDefault("first_weapon_number"), ((List<object>)player.State["read_scenarios"]).Count); };
			string before = paid();

			var second = AtTheTitle(NewFolder());
			Assert.NotEqual(code, Nordatro.PersonalData.UserCode);
			Takeover.StartTakeover();
			Assert.True(second.RunUntil(() => Shown(Takeover.Attention), 60));
			Takeover.Attention.OnButton(true);
			foreach (string typed in new[] { "wrong", pass })
			{
				Assert.True(second.RunUntil(() => TitleState == "Input" && Shown(Takeover.Input), 300));
				Set(Get(Takeover.Input, "keyInput"), "value", shown);
				Takeover.Input.KeyChange();
				Set(Get(Takeover.Input, "passInput"), "value", typed);
				Takeover.Input.PassChange();
				Takeover.Input.OnButton(true);
				Assert.True(second.RunUntil(() => TitleState == "Confirm" && Shown(Takeover.Confirm), 300));
				Takeover.Confirm.OnButton(true);
				// The wrong one is refused (the dialog's OK goes back to the input); the right one shows the result.
				Assert.True(second.RunUntil(() => TitleState == "Input" || TitleState == "Result", 900));
				Assert.Equal(typed == pass ? "Result" : "Input", TitleState);
			}
			Takeover.Result.OnButton();
			Assert.True(second.RunUntil(() => second.SceneLoads.Count(s => s == "Title") == 2 && Nordatro.PersonalData.UserCode == code, 3000));
			Assert.Same(player, server.World.ByKey(Nordatro.PersonalData.UUID));
			// The restart: the device is no tutee, so its start button leads to Root's home, the tutorial not played again.
			Assert.True(second.RunUntil(() => second.HomeLoaded, 6000));
			Assert.DoesNotContain("Tutorial", second.SceneLoads.Skip(second.SceneLoads.LastIndexOf("Title")));
			Assert.False(Nordatro.GameData.IsTutee);
			Assert.Equal(before, paid());
		}
	}
}
