// Tests of jobs 22, 23, 24, 26 and 30 (collection and depot, profile, weapon and job status, story, memories and
// comics, the mini game): each opened from the start's own Root by the button a player presses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using static Host.Kit;
using Collection = CollectionEngine.CollectionScene;

namespace Maken.Tests
{
	/// <summary>The mini game, played during the start's last download (job 30).</summary>
	public class JobsMiniGameTests : IDisposable
	{
		readonly GameServer.Server server = new GameServer.Server { Log = null };
		readonly Game game;

		public JobsMiniGameTests(Xunit.Abstractions.ITestOutputHelper output)
		{
			EngineHost.Reset();
			ApiCall.Logout();
			game = new Game(server.Start(0), Path.Combine(Path.GetTempPath(), "maken-mini-" + Guid.NewGuid().ToString("N")), output.WriteLine) { SkipTutorial = true };
		}

		public void Dispose() { server.Stop(); }

		// 30. The hearts that rise while the last download runs meet the player (the physics' collision, played by the
		// test); the finish button and OK on the result send the hearts caught as the score. The clouds that spawn in a
		// round rise and go past the top, and the round logs no exception.
		[Fact]
		public void TheMiniGameSendsTheHeartsCaughtDuringTheLastDownload()
		{
			int caught = 0;
			Mochicoptor.Cloud cloud = null;
			float spawnedAt = 0f;
			bool rose = false;
			var thrown = new List<string>();
			Application.LogCallback logged = (text, trace, type) => { if (type == LogType.Exception) thrown.Add(text); };
			game.AfterFrame = g =>
			{
				var mini = Nordatro.SingletonMonoBehaviour<Mochicoptor.MochicoptorManager>.DoesInstanceExist();
				if (mini == null || !mini.IsPlaying) return;
				foreach (var heart in UnityEngine.Object.FindObjectsOfType<Mochicoptor.Heart>())
				{
					var hit = new Collision2D();
					Set(hit, "m_Collider", heart.GetComponent<Collider2D>());
					Call(mini.UI.Player, "OnCollisionEnter2D", hit);
					caught++;
				}
				// The first cloud seen, once it has risen, is put just below the top, which it then passes.
				if (cloud == null && !rose && (cloud = UnityEngine.Object.FindObjectOfType<Mochicoptor.Cloud>()) != null) spawnedAt = cloud.transform.localPosition.y;
				else if (cloud != null && !rose && cloud.transform.localPosition.y > spawnedAt)
				{
					rose = true;
					cloud.transform.localPosition = new Vector3(0f, 699.999f);
				}
			};
			// Clouds spawn 5 to 15 seconds into a round.
			Scenes.MiniGameRound = 16f;
			Application.logMessageReceived += logged;
			try { Assert.True(game.Run()); }
			finally { Application.logMessageReceived -= logged; Scenes.MiniGameRound = 4f; }
			Assert.Empty(thrown);
			Assert.True(rose, "no cloud rose while the mini game was played");
			Assert.True(cloud == null, "the cloud past the top was not removed");
			Assert.True(caught > 0, "no heart rose while the mini game was played");
			var me = server.World.ByKey(Nordatro.PersonalData.UUID).Me;
			Assert.Equal((long)caught, Convert.ToInt64(me["mini_game_score"]));
		}
	}

	/// <summary>The jobs that open from Root's menus: the books and the depot, the status overlays, the profile, the memories.</summary>
	public class JobsCollectionStatusTests : RootFixture
	{
		readonly Xunit.Abstractions.ITestOutputHelper output;

		public JobsCollectionStatusTests(Xunit.Abstractions.ITestOutputHelper output) : base(output) { this.output = output; }

		Dictionary<string, object> ServerWeapon(int id) { return ((List<object>)Player.State["user_weapons"]).Cast<Dictionary<string, object>>().First(w => Convert.ToInt32(w["id"]) == id); }

		// 22. The book button of the game menu: the weapon book lists the player's weapons, its sort menu's fire button
		// leaves the fire weapons; the change button shows the soul book and back; the depot button, a weapon's tap and the
		// depot button again move it into the depot, and again out of it (TakeInAndOutFromDepot).
		[Fact]
		public void TheBookListsAndSortsTheWeaponsShowsTheJobsAndTheDepotTakesAWeaponInAndOut()
		{
			// The third weapon is in no deck (a weapon in a deck cannot go to the depot).
			foreach (var d in ((List<object>)Player.State["user_decks"]).Cast<Dictionary<string, object>>()) ((List<object>)d["user_weapons"]).Remove("$user_weapons#3");
			ServerWeapon(3)["user_deck_sequence"] = 0L;
			OpenBook();
			Assert.Equal(new[] { 101, 102, 103 }, BookTiles(true));
			Collection.UI.Menu.SortButton();
			Collection.Front.WeaponMenu.FireButton();
			Assert.True(game.RunUntil(() => !Shown(Collection.Front.WeaponMenu), 300));
			Assert.Equal(new[] { 101 }, BookTiles(false));

			Collection.UI.Menu.ChangeButton();
			Func<int[]> jobs = () => All("CollectionEngine.UI.JobParts").Cast<CollectionEngine.UI.JobParts>().Where(Shown).Select(p => p.Job.id).OrderBy(id => id).ToArray();
			Assert.True(game.RunUntil(() => Collection.State.IsJob && jobs().Length == 2, 600), "the soul book did not open");
			Assert.Equal(new[] { 201, 202 }, jobs());
			Collection.UI.Menu.ChangeButton();
			Assert.True(game.RunUntil(() => Collection.State.IsWeapon, 300));

			Func<Component> part = () => All("CollectionEngine.UI.WeaponParts").FirstOrDefault(p => Shown(p) && Get<int>(p, "baseSet.BaseId") == 103);
			foreach (bool inDepot in new[] { true, false })
			{
				Collection.UI.Menu.StorageButton();
				Assert.True(game.RunUntil(() => Collection.State.IsStorage && part() != null, 300), "the depot list did not show the weapon");
				Call(part(), "OnClick");
				Assert.Equal(inDepot, Collection.Data.InStorage(103));
				Collection.UI.Menu.StorageButton();
				Assert.True(game.RunUntil(() => Equals(ServerWeapon(3).GetValueOrDefault("in_depot"), inDepot) && Collection.State.IsStorage && Collection.Data.UserWeapons != null, 600), "the server did not record the move");
				Assert.Equal(inDepot, Collection.Data.UserWeapons[103].in_depot);
				Assert.Null(ServerWeapon(1).GetValueOrDefault("in_depot"));
				// Back to the book through the soul book.
				Collection.UI.Menu.ChangeButton();
				Assert.True(game.RunUntil(() => Collection.State.IsJob, 300));
				Collection.UI.Menu.ChangeButton();
				Assert.True(game.RunUntil(() => Collection.State.IsWeapon, 300));
			}
		}

		// 24. A weapon's tile in the book opens its status: the favourite button, the leader (assistant) button and yes; the
		// menu's voice button opens the voice list (GetUserWeaponVoice), a voice's row plays it, the list's close sends the
		// plays (PlayWeaponVoice); a job's tile in the soul book opens the job's status.
		[Fact]
		public void AWeaponsStatusPlaysItsVoicesAndMakesItFavouriteAndLeaderAndAJobsStatusShows()
		{
			OpenBook();
			var tile = All("CollectionEngine.UI.ListParts").Cast<CollectionEngine.UI.ListParts>().First(p => Shown(p) && p.UserWeapon != null && p.UserWeapon.id == 2);
			Call(tile, "OnClick");
			Assert.True(game.RunUntil(() => WeaponStatus.StatusManager.FSM.currentStateName == "Show", 600), "the weapon's status did not show");
			var menu = WeaponStatus.StatusManager.UI.Menu;
			menu.OnFavorite();
			Assert.True(game.RunUntil(() => WeaponStatus.StatusManager.Data.UserWeapon.favorite, 300));
			Assert.Equal(true, ServerWeapon(2)["favorite"]);
			Assert.Equal(false, ServerWeapon(1)["favorite"]);
			menu.OnAssistant();
			Assert.True(game.RunUntil(() => Nordatro.GameData.AssistantUserWeaponId == 2, 300));
			Assert.Equal(2L, Convert.ToInt64(Player.Me["leader_user_weapon_id"]));

			menu.PlayVoice();
			Assert.True(game.RunUntil(() => WeaponStatus.StatusManager.FSM.currentStateName == "VoiceShow", 600), "the voice list did not open");
			var row = All("WeaponStatus.UI.VoiceSelect").Cast<WeaponStatus.UI.VoiceSelect>().First(Shown);
			row.OnPlay();
			Assert.True(game.RunUntil(() => WeaponStatus.StatusManager.Data.IsVoicePlay, 300), "the voice did not play");
			WeaponStatus.StatusManager.UI.Voice.OnClose();
			Assert.True(game.RunUntil(() => ServerWeapon(2).ContainsKey("voice_play_count") && WeaponStatus.StatusManager.FSM.currentStateName == "Show", 600), "the plays were not sent");
			Assert.Equal(1L, Convert.ToInt64(ServerWeapon(2)["voice_play_count"]));
			WeaponStatus.StatusManager.UI.Header.OnBack();
			Assert.True(game.RunUntil(() => WeaponStatus.StatusManager.FSM.currentStateName == "Standby", 600));

			Collection.UI.Menu.ChangeButton();
			Assert.True(game.RunUntil(() => Collection.State.IsJob && All("CollectionEngine.UI.JobParts").Any(Shown), 600));
			Call(All("CollectionEngine.UI.JobParts").Cast<CollectionEngine.UI.JobParts>().First(p => Shown(p) && p.Job.id == 202), "OnClick");
			Assert.True(game.RunUntil(() => JobStatus.StatusManager.FSM.currentStateName == "Show", 600), "the job's status did not show");
			Assert.Equal("ナイト", Get<UnityEngine.UI.Text>(JobStatus.StatusManager.UI.Header, "jobName").text);
		}

		// 23. The game menu's status button shows the player's profile; its name and comment edit buttons, the text typed
		// and OK rename the player and change the comment; the title's edit button lists the titles and a row's button
		// takes one; the champion in the home's quest menu opens that player's profile, without the edit buttons.
		[Fact]
		public void TheProfileChangesNameCommentAndTitleAndShowsAnotherPlayersProfile()
		{
			Menus.GameMenu.OnStatusClick();
			var status = StatusEngine.StatusSceneManager.Instance;
			Assert.True(game.RunUntil(() => status.CurrentStateName == "Top", 600), "the profile did not show");
			var profile = StatusEngine.StatusMaker.Instance.Status;
			Func<string, string> label = name => Get<UILabel>(profile, name).text;
			Assert.Equal(Menu.UserManager.playerName, label("playerName"));
			var input = Get<StatusEngine.StatusInput>(profile, "nameEdit.input");
			var ok = All("StatusEngine.StatusOkButton").Single();
			foreach (var (edit, text, shown, saved) in new[] { ("Name", "Renamed1", "playerName", "name"), ("Comment", "よろしくね", "comment", "comment") })
			{
				Call(All("StatusEngine.StatusEdit").Single(e => Get(e, "type").ToString() == edit), "OnClick");
				input.InputValue = text;
				Call(ok, "OnClick");
				Assert.True(game.RunUntil(() => label(shown) == text, 300), "the profile did not show the new " + saved);
				Assert.Equal(text, Player.Me[saved]);
			}
			Call(All("StatusEngine.TitleEditButton").Single(), "OnClick");
			Assert.True(game.RunUntil(() => status.CurrentStateName == "TitleTop", 300), "the titles did not show");
			var row = All("StatusEngine.TitlePrefab").First(p => Shown(p) && Get<string>(p, "titleName.text") == "熟練マスター");
			Call(Get(row, "button"), "OnClick");
			Assert.True(game.RunUntil(() => label("titleName") == "熟練マスター", 300));
			Assert.Equal(2L, Convert.ToInt64(Player.Me["title_id"]));
			Call(All("StatusEngine.TitleBackButton").Single(), "OnClick");
			Assert.True(game.RunUntil(() => status.CurrentStateName == "Top", 300));

			// The area's champion in the home's quest menu.
			Home.OnQuest();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsQuestMenu, 300));
			HomeEngine.HomeScene.Canvas.QuestMenu.OnChampionStatus();
			Assert.True(game.RunUntil(() => status.CurrentStateName == "Top" && label("playerName") == "ライバル", 600), "the other player's profile did not show");
			Assert.False(Shown(Get(profile, "nameEdit")) || Shown(Get(profile, "commentEdit")) || Shown(Get(profile, "titleEdit")));
			Call(All("StatusEngine.StatusBackButton").Single(), "OnClick");
			Assert.True(game.RunUntil(() => status.CurrentStateName == "Standby", 300));
		}

		// 26. The next launch of a player past the tutorial: the title shows its page story and its comic, read to their
		// ends and closed (the story's read sent); then the memories: a part, a chapter, a page scenario read (its read
		// sent) and a scenario replayed in the novel engine (its read sent).
		[Fact]
		public void APageStoryAComicAndAMemoryAreRead()
		{
			var next = new Game(game.Api, game.DataFolder, output.WriteLine);
			Assert.True(next.Run());
			Assert.Equal(new[] { "Story", "ComicReader" }, next.SceneLoads.Where(n => n == "Story" || n == "ComicReader"));
			Assert.Equal(Nordatro.StoryData.State.Finished, Nordatro.StoryData.GetStoryState(Scenes.TitleStoryId));
			Assert.Equal(Nordatro.StoryData.State.Finished, Nordatro.StoryData.GetComicState(Scenes.TitleComicId));
			Func<string, List<object>> read = list => Player.State.GetValueOrDefault(list) as List<object> ?? new List<object>();
			Assert.Equal(new object[] { (long)Scenes.TitleStoryId }, read("read_scenario_ids"));

			OpenMemoryScenarios(next);
			Func<int, Component> scenario = id => All("Memory.UI.ScenarioParts").First(p => Shown(p) && Get<int>(p, "scenarioId") == id);
			Call(scenario(2), "ScenarioSelect");
			Assert.True(next.RunUntil(() => read("read_scenario_ids").Contains(2L) && Memory.MemoryManager.State.IsScenario, 900), "the page scenario was not read");
			Call(scenario(1), "ScenarioSelect");
			Assert.True(next.RunUntil(() => read("read_scenarios").Contains("tutorial_001_a") && next.Scene == "Root", 1500), "the scenario was not replayed");
			Assert.Contains("Utage", next.SceneLoads);
		}

		/// <summary>The memories opened and their first part's first chapter selected, up to its scenario list.</summary>
		static void OpenMemoryScenarios(Game g)
		{
			// No SceneSendKey names the memories: Root's state of that name is entered on its own event, which nothing sends.
			Nordatro.SceneManager.Instance.SendEvent("Memory");
			Assert.True(g.RunUntil(() => Nordatro.SingletonMonoBehaviour<Memory.MemoryManager>.HasInstance && Memory.MemoryManager.State.IsPart && Memory.MemoryManager.Scene.IsEnable, 600), "the memories did not show");
			Func<string, Component> row = type => All("Memory.UI." + type).FirstOrDefault(Shown);
			Call(row("PartParts"), "PartSelect");
			Assert.True(g.RunUntil(() => Memory.MemoryManager.State.IsChapter && row("ChapterParts") != null, 300));
			Call(row("ChapterParts"), "ChapterSelect");
			Assert.True(g.RunUntil(() => Memory.MemoryManager.State.IsScenario && row("ScenarioParts") != null, 300));
		}

		// A page scenario of the memories whose middle page keeps the background (id 0) between backgrounds 1 and 2: the
		// footer's Next twice, then Prev, shows that page with background 1 again, and background 2 is freed.
		[Fact]
		public void APageThatKeepsTheBackgroundShowsItAgainOnPrev()
		{
			Func<long, Dictionary<string, object>> page = bg => new Dictionary<string, object> { ["background_id"] = bg,
				["scenario_page_components"] = new List<object> { new Dictionary<string, object> { ["tag"] = "Text", ["text"] = "ページ。", ["options"] = "" } } };
			server.World.Routes.First(r => r.Method == "GET" && string.Join("/", r.Segments) == "scenarios/{id}/pages").Reply["scenario_pages"] = new List<object> { page(1), page(0), page(2) };
			OpenMemoryScenarios(game);
			Call(All("Memory.UI.ScenarioParts").First(p => Shown(p) && Get<int>(p, "scenarioId") == 2), "ScenarioSelect");
			Func<int, bool> shows = current => Story.StoryManager.FSM.currentStateName == "Show" && Story.StoryManager.Data.Current == current;
			Assert.True(game.RunUntil(() => Nordatro.SingletonMonoBehaviour<Story.StoryManager>.HasInstance && shows(0), 900), "the story's first page did not show");
			foreach (int current in new[] { 1, 2 })
			{
				Story.StoryManager.UI.Footer.OnNext();
				Assert.True(game.RunUntil(() => shows(current), 300));
			}
			Story.StoryManager.UI.Footer.OnPrev();
			Assert.True(game.RunUntil(() => shows(1), 300));
			var background = Story.StoryManager.UI.Background;
			var shown = new[] { "image1", "image2" }.Select(n => Get<UnityEngine.UI.RawImage>(background, n)).Single(i => i.gameObject.activeSelf);
			Assert.NotNull(shown.material);
			Assert.Same(Story.StoryManager.Asset.Background(1), shown.material);
			Assert.Null(Story.StoryManager.Asset.Background(2));
		}

		// The depot refuses the secretary and the weapons in a deck: their tap in the depot list marks nothing, and the
		// depot button then sends no move.
		[Fact]
		public void TheDepotRefusesTheSecretaryAndTheWeaponsInADeck()
		{
			OpenBook();
			Collection.UI.Menu.StorageButton();
			Func<int, Component> part = id => All("CollectionEngine.UI.WeaponParts").FirstOrDefault(p => Shown(p) && Get<int>(p, "baseSet.BaseId") == id);
			Assert.True(game.RunUntil(() => Collection.State.IsStorage && part(101) != null && part(102) != null, 300));
			Call(part(101), "OnClick");
			Call(part(102), "OnClick");
			Assert.False(Collection.Data.InStorage(101) || Collection.Data.InStorage(102));
			Collection.UI.Menu.StorageButton();
			Assert.True(game.RunUntil(() => Collection.State.IsStorage && Collection.Data.UserWeapons != null, 300));
			Assert.False(Player.State["user_weapons"] is List<object> list && list.Cast<Dictionary<string, object>>().Any(w => w.ContainsKey("in_depot")));
		}

		// The profile of the scene "Status" (PlayerStatus.Manager.Show(id), a guild member's or a chat row's button): the
		// player's own, with its titles listed and one taken; another player's shown over it (Reload, no edit buttons);
		// back returns to the player's own (Previous), and back again closes it.
		[Fact]
		public void TheStatusScenesProfileTakesATitleShowsAnotherPlayerAndGoesBack()
		{
			int me = Menu.UserManager.UserId;
			PlayerStatus.Manager.Show();
			Func<int, bool> shows = id => Nordatro.SingletonMonoBehaviour<PlayerStatus.Manager>.HasInstance && PlayerStatus.Manager.State.IsStatus && PlayerStatus.Manager.Data.UserDetail != null && PlayerStatus.Manager.Data.UserDetail.user.id == id;
			Assert.True(game.RunUntil(() => shows(me), 900), "the profile did not show");
			PlayerStatus.Manager.Status.Detail.OnTitleEdit();
			Func<PlayerStatus.UI.TitleParts[]> rows = () => All("PlayerStatus.UI.TitleParts").Cast<PlayerStatus.UI.TitleParts>().Where(Shown).ToArray();
			Assert.True(game.RunUntil(() => PlayerStatus.Manager.State.IsTitleSelect && rows().Length >= 2, 300), "the titles were not listed");
			rows().First(r => Get<Model.Title>(r, "title")?.id == 2).OnSelect();
			Assert.True(game.RunUntil(() => PlayerStatus.Manager.Data.CurrentTitle.id == 2 && PlayerStatus.Manager.State.IsTitleSelect, 300));
			Assert.Equal(2L, Convert.ToInt64(Player.Me["title_id"]));
			PlayerStatus.Manager.Front.OnBack();
			Assert.True(game.RunUntil(() => shows(me), 300));
			Assert.Equal("熟練マスター", Get<UnityEngine.UI.Text>(PlayerStatus.Manager.Status.Detail, "userTitle").text);

			PlayerStatus.Manager.Show(2);
			Assert.True(game.RunUntil(() => shows(2), 600), "the other player's profile did not show");
			Assert.Equal("ライバル", Get<UnityEngine.UI.Text>(PlayerStatus.Manager.Status.Detail, "userName").text);
			Assert.False(Shown(Get(PlayerStatus.Manager.Status.Detail, "nameEdit")));
			PlayerStatus.Manager.Front.OnBack();
			Assert.True(game.RunUntil(() => shows(me), 600), "back did not return to the player's own profile");
			PlayerStatus.Manager.Front.OnBack();
			Assert.True(game.RunUntil(() => PlayerStatus.Manager.State.IsStandby, 600));
		}
	}
}
