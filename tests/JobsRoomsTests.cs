// Job tests of the multiplayer rooms (7), the area battle (8), the guild (20) and the chats (21): the start's own
// Root, each screen opened by the buttons that a player presses, its tasks run against the server's stand-in.
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using MultiQuestEngine;

namespace Maken.Tests
{
	public class JobsRoomsTests : RootFixture
	{
		public JobsRoomsTests(Xunit.Abstractions.ITestOutputHelper output) : base(output) { }

		/// <summary>The player's records on the server.</summary>
		Dictionary<string, object> State { get { return Player.State; } }

		Dictionary<string, object> ServerRoom(int id)
		{
			return ((List<object>)State["rooms"]).Cast<Dictionary<string, object>>().Single(r => (long)r["id"] == id);
		}

		/// <summary>The rows that a list (ReuseScroll) shows.</summary>
		static T[] Rows<T>() where T : Component
		{
			return Shown<T>().Where(c => c.GetComponentInParent<Nordatro.ReuseScroll>() != null).ToArray();
		}

		/// <summary>The home's quest menu, then its multi entry page (the friend and random buttons).</summary>
		void MultiEntryPage()
		{
			Home.OnQuest();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsQuestMenu, 300));
			HomeEngine.HomeScene.Canvas.QuestMenu.OnMultiEntry();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsMultiEntry, 300));
		}

		/// <summary>Job 7: a friend's room searched by its number and joined with a deck; once its host starts it, the multi battle is readied, fought and its result shown.</summary>
		[Fact]
		public void FriendsRoomIsFoundByNumberJoinedAndFought()
		{
			MultiEntryPage();
			HomeEngine.HomeScene.Canvas.MultiQuest.OnMultiFriend();
			var manager = MultiQuestSceneManager.Instance;
			Assert.True(game.RunUntil(() => Switched("MultiQuest") && MultiQuestScene.Instance.IsEnable && MultiQuestSceneManager.State.IsReady, 900));
			Assert.Equal(MultiQuestSceneManager.SelectSceneType.Join, manager.sceneType);
			// The deck view swiped to deck 1, then entry: the number pad.
			var deck = Shown<Nordatro.UI.PartySelect>().Single(p => p.UserDeck.sequence == 1);
			deck.GetComponentInParent<UICenterOnChild>().CenterOn(deck.transform);
			manager.ReadyUI.OnEntry();
			Assert.True(game.RunUntil(() => MultiQuestSceneManager.State.IsNumbers, 300));
			foreach (char digit in "00081") manager.NumbersUI.OnNumber(digit - '0');
			manager.NumbersUI.OnEntry();
			Assert.True(game.RunUntil(() => MultiQuestSceneManager.State.IsMatching && ((List<object>)ServerRoom(81)["members"]).Count == 2, 600));
			Assert.Equal(81, Nordatro.GameData.QuestRoom);
			Assert.Equal(1, manager.ReadyUI.SelectDeckSeq);
			// The room's host starts it: the battle of room 81 with deck 1, readied, fought and won.
			ServerRoom(81)["status"] = "LoadStart";
			Assert.True(game.RunUntil("Battle", 900));
			Assert.True(game.RunUntil(() => BattleEngine.BattleManager.SceneState.IsFight, 900));
			var data = BattleEngine.BattleManager.Data;
			Assert.Equal(81, (int)data.Basic.RoomId);
			Assert.Equal("BattleStart", ServerRoom(81)["status"]);
			Assert.True(ScenesBattle.Fight(game));
			Assert.True(data.Result.IsWin);
			Assert.Equal(100, data.Result.Ruby.Addition);
			Assert.Equal("ResultFix", ServerRoom(81)["status"]);
		}

		/// <summary>
		/// Job 7, the make path: the quest select's multi recruit, its random button: an area, its quest, the ready
		/// screen with its centred deck picked before any swipe, the senior tier, entry: the room made; once a second
		/// member joins, the start button loads the battle, fought to its result.
		/// </summary>
		[Fact]
		public void ARoomIsMadeJoinedByASecondMemberAndFought()
		{
			QuestSelect();
			HomeEngine.HomeScene.Canvas.QuestSelect.OnMultiRecruit();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsMultiRecruit, 300));
			HomeEngine.HomeScene.Canvas.MultiQuest.OnMultiRandom();
			var manager = MultiQuestSceneManager.Instance;
			Assert.True(game.RunUntil(() => Switched("MultiQuest") && manager.CurrentStateName == "AreaList" && Shown<MultiQuestParts>().Any(), 900));
			Assert.Equal(MultiQuestSceneManager.SelectSceneType.Create, manager.sceneType);
			// The area, then its quest.
			Shown<MultiQuestParts>().Single(p => p.AreaId == 1).OnClick();
			Assert.True(game.RunUntil(() => manager.CurrentStateName == "QuestList" && Shown<MultiQuestEngine.QuestParts>().Any(), 900));
			Shown<MultiQuestEngine.QuestParts>().Single(q => Kit.Get<int>(q, "questId") == 21).OnClick();
			Assert.True(game.RunUntil(() => MultiQuestSceneManager.State.IsReady && MultiQuestScene.Instance.IsEnable && manager.ReadyUI.SelectDeckSeq != 0, 900));
			// Before any swipe the centred deck is the one picked.
			var centred = Shown<Nordatro.UI.PartySelect>().First().GetComponentInParent<UICenterOnChild>().centeredObject.GetComponent<Nordatro.UI.PartySelect>();
			Assert.Equal(centred.UserDeck.sequence, manager.ReadyUI.SelectDeckSeq);
			Assert.Equal(1, manager.ReadyUI.SelectDeckSeq);
			// The senior tier, entry: the room is made, the player its only member.
			manager.ReadyUI.OnSenior();
			manager.ReadyUI.OnEntry();
			Assert.True(game.RunUntil(() => MultiQuestSceneManager.State.IsMatching && Nordatro.GameData.QuestRoom != 0, 600));
			int id = Nordatro.GameData.QuestRoom;
			var room = ServerRoom(id);
			Assert.Equal(21L, room["quest_id"]);
			Assert.Equal(2L, room["category"]);
			// A second member joins: the start button loads the battle of the room.
			lock (server.World) ((List<object>)room["members"]).Add("$rival");
			var start = Kit.Get<Global.UI.ButtonEvent>(manager.MatchingUI, "button");
			Assert.True(game.RunUntil(() => !start.IsTaboo, 600));
			manager.MatchingUI.OnEnter();
			Assert.True(game.RunUntil("Battle", 900));
			Assert.True(game.RunUntil(() => BattleEngine.BattleManager.SceneState.IsFight, 900));
			var data = BattleEngine.BattleManager.Data;
			Assert.Equal(id, (int)data.Basic.RoomId);
			Assert.True(ScenesBattle.Fight(game));
			Assert.True(data.Result.IsWin);
			Assert.Equal("ResultFix", ServerRoom(id)["status"]);
		}

		static string AreaBattleState { get { return Kit.Get<string>(AreaBattle.AreaBattleManager.Instance, "fsm.owner.currentStateName"); } }

		/// <summary>A number that no room has: the pad says so and is cleared, and stays on the pad.</summary>
		[Fact]
		public void ARoomNumberThatNoRoomHasIsNotFound()
		{
			MultiEntryPage();
			HomeEngine.HomeScene.Canvas.MultiQuest.OnMultiFriend();
			var manager = MultiQuestSceneManager.Instance;
			Assert.True(game.RunUntil(() => MultiQuestScene.Instance.IsEnable && MultiQuestSceneManager.State.IsReady, 900));
			manager.ReadyUI.OnEntry();
			Assert.True(game.RunUntil(() => MultiQuestSceneManager.State.IsNumbers, 300));
			foreach (char digit in "12345") manager.NumbersUI.OnNumber(digit - '0');
			manager.NumbersUI.OnEntry();
			Assert.True(game.RunUntil(() => manager.NumbersUI.CurrentNumber == string.Empty, 600));
			Assert.True(MultiQuestSceneManager.State.IsNumbers);
			Assert.Single((List<object>)ServerRoom(81)["members"]);
		}

		/// <summary>A random entry: a room picked from the list is entered; cancelling the wait quits it and goes back to the ready screen.</summary>
		[Fact]
		public void ARoomFromTheListIsEnteredAndQuit()
		{
			EnterTheBeginnersRoom();
			// The back button while waiting: the room is quit.
			MultiQuestSceneManager.Instance.GeneralUI.OnBack();
			Assert.True(game.RunUntil(() => MultiQuestSceneManager.State.IsReady, 600));
			Assert.Single((List<object>)ServerRoom(81)["members"]);
		}

		/// <summary>A random entry: deck 1 swiped to, entry, the room list's beginners' room entered; its server-side members, the player waiting with the room's master.</summary>
		List<object> EnterTheBeginnersRoom()
		{
			MultiEntryPage();
			HomeEngine.HomeScene.Canvas.MultiQuest.OnMultiRandom();
			var manager = MultiQuestSceneManager.Instance;
			Assert.True(game.RunUntil(() => MultiQuestScene.Instance.IsEnable && MultiQuestSceneManager.State.IsReady, 900));
			var deck = Shown<Nordatro.UI.PartySelect>().Single(p => p.UserDeck.sequence == 1);
			deck.GetComponentInParent<UICenterOnChild>().CenterOn(deck.transform);
			manager.ReadyUI.OnEntry();
			Assert.True(game.RunUntil(() => manager.CurrentStateName == "RoomList", 600));
			manager.RoomListUI.OnBeginner();
			Assert.True(game.RunUntil(() => Shown<MultiQuestEngine.Room>().Any(), 600));
			Shown<MultiQuestEngine.Room>().Single().OnClick();
			var members = (List<object>)ServerRoom(81)["members"];
			Assert.True(game.RunUntil(() => MultiQuestSceneManager.State.IsMatching && members.Count == 2, 600));
			return members;
		}

		/// <summary>
		/// A room from the list entered; while the player waits, members join and leave between two polls: each slot
		/// shows the tile of its member only, a member who moved up or left leaves no tile behind, nor does one whose
		/// slot another took.
		/// </summary>
		[Fact]
		public void MembersComingAndGoingInTheWaitingRoomLeaveNoTilesBehind()
		{
			var members = EnterTheBeginnersRoom();
			System.Func<long, string, object> member = (id, name) => new Dictionary<string, object> { { "$merge", "$rival" }, { "id", id }, { "name", name } };
			System.Func<string[]> tiles = () => Shown<MatchingUser>().Select(u => Kit.Get<UnityEngine.UI.Text>(u, "userName").text).OrderBy(n => n).ToArray();
			System.Func<string[], bool> shows = names => tiles().SequenceEqual(names.OrderBy(n => n));
			lock (server.World) { members.Add(member(3, "ナイト")); members.Add(member(4, "メイジ")); }
			Assert.True(game.RunUntil(() => tiles().Length == 4 && tiles().Contains("メイジ"), 600));
			// The third leaves, the fourth moves up into its slot; then the fourth leaves too.
			lock (server.World) members.RemoveAt(2);
			Assert.True(game.RunUntil(() => shows(new[] { "マスター", "ライバル", "メイジ" }), 600));
			lock (server.World) members.RemoveAt(2);
			Assert.True(game.RunUntil(() => shows(new[] { "マスター", "ライバル" }), 600));
			// One joins, then leaves as another takes that slot before the next poll.
			lock (server.World) members.Add(member(5, "ナイト"));
			Assert.True(game.RunUntil(() => tiles().Contains("ナイト"), 600));
			lock (server.World) members[2] = member(6, "メイジ");
			Assert.True(game.RunUntil(() => shows(new[] { "マスター", "ライバル", "メイジ" }), 600));
		}

		/// <summary>Job 8: from the area battle's top, a defence plan changed; the area and total rankings and the champions shown; a ranker fought and the fame won.</summary>
		[Fact]
		public void AreaBattleDefencePlanRankingsAndARivalFought()
		{
			Home.OnQuest();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsQuestMenu, 300));
			HomeEngine.HomeScene.Canvas.QuestMenu.OnPVPEntry();
			var ui = AreaBattle.AreaBattleManager.UI;
			var fsm = AreaBattle.AreaBattleManager.FSM;
			var data = AreaBattle.AreaBattleManager.Data;
			Assert.True(game.RunUntil(() => Switched("AreaBattle") && fsm.IsTop && AreaBattle.AreaBattleManager.Scene.IsEnable, 900));
			Assert.Equal(2, data.BattleArea.id);
			// The defence plans: the second one picked is sent, and listed as the current one.
			ui.AreaTop.OnDefense();
			Assert.True(game.RunUntil(() => Rows<AreaBattle.UI.DefenseParts>().Length == 2, 600));
			Rows<AreaBattle.UI.DefenseParts>().Single(p => p.DefenseId == 2).Change();
			Assert.True(game.RunUntil(() => AreaBattleState == "DefenseView" && Kit.Get<string>(AreaBattle.AreaBattleManager.Instance, "fsm.owner.previousStateName") == "DefenseSetup" && Rows<AreaBattle.UI.DefenseParts>().Length == 2, 600));
			Assert.Equal(2L, Me["defense_plan_id"]);
			Assert.Equal(2, data.CurrentDefensePlan.id);
			// Back to the top, then the area's ranking, the total ranking and the champions.
			ui.OnBack();
			Assert.True(game.RunUntil(() => fsm.IsTop, 600));
			ui.AreaTop.OnRanking();
			Assert.True(game.RunUntil(() => fsm.IsAreaRank && Shown<AreaBattle.UI.AreaRankingParts>().Any(), 600));
			ui.AreaRanking.OnTotalRanking();
			Assert.True(game.RunUntil(() => fsm.IsTotalRank && Shown<AreaBattle.UI.TotalRankingParts>().Any(), 600));
			ui.TotalRanking.OnFirstRankers();
			Assert.True(game.RunUntil(() => fsm.IsFirstRank && Shown<AreaBattle.UI.FirstRankerParts>().Any(), 600));
			Assert.Equal("ライバル", data.FirstRanks.Single().name);
			// The total ranking again: the rival's battle button, the match, entry, the items' entry: the battle.
			ui.FirstRankers.OnTotalRanking();
			Assert.True(game.RunUntil(() => fsm.IsTotalRank, 600));
			Shown<AreaBattle.UI.TotalRankingParts>().Single().OnBattle();
			Assert.True(game.RunUntil(() => data.TargetUser != null && Shown(ui.BattleMatch), 600));
			int rival = data.TargetUser.pvp_user.user_id;
			ui.BattleMatch.OnEntry();
			Assert.True(game.RunUntil(() => AreaBattle.AreaBattleManager.Front.ItemSelect.IsOpend, 600));
			AreaBattle.AreaBattleManager.Front.ItemSelect.OnEntry();
			Assert.True(game.RunUntil("Battle", 900));
			Assert.True(game.RunUntil(() => BattleEngine.BattleManager.SceneState.IsFight, 900));
			var battle = BattleEngine.BattleManager.Data;
			Assert.Equal(rival, (int)battle.Basic.TargetId);
			Assert.True(ScenesBattle.Fight(game));
			Assert.Equal(10, battle.Result.Fame.Addition);
		}

		static string GuildState { get { return Kit.Get<string>(Guild.GuildManager.State, "owner.currentStateName"); } }

		/// <summary>The footer's guild button: the guild scene's portal (no guild) or room.</summary>
		void OpenGuild(string shown)
		{
			Menus.FooterButton.OnGuildClick();
			Assert.True(game.RunUntil(() => Switched("Guild") && Nordatro.SingletonMonoBehaviour<Guild.GuildManager>.HasInstance && GuildState == shown, 900));
		}

		/// <summary>Job 20: guilds searched; a request-only guild asked to join, an open one joined (the room of that guild), then left.</summary>
		[Fact]
		public void GuildSearchedAskedJoinedAndLeft()
		{
			OpenGuild("Portal");
			Guild.GuildManager.UI.Portal.OnGuildSearch();
			Assert.True(game.RunUntil(() => GuildState == "SearchMenu", 300));
			Guild.GuildManager.UI.GuildSearch.OnCondition();
			Assert.True(game.RunUntil(() => GuildState == "SearchList" && Shown<Guild.UI.GuildJoinItem>().Length == 2, 600));
			// The request-only guild: asked to join (yes on the question, OK on the answer), back on the list.
			Shown<Guild.UI.GuildJoinItem>().Single(r => Kit.Get<int>(r, "guildId") == 52).OnJoin();
			Assert.True(game.RunUntil(() => ((List<object>)State["guild_join_requests"]).Count == 1 && GuildState == "SearchList", 600));
			Assert.Null(Me["guild"]);
			// The open guild: joined, then its room, shown after the guild is loaded again.
			Shown<Guild.UI.GuildJoinItem>().Single(r => Kit.Get<int>(r, "guildId") == 51).OnJoin();
			Assert.True(game.RunUntil(() => GuildState == "Room", 900));
			Assert.Equal(51, Guild.GuildManager.State.MyGuildId);
			Assert.Equal("スタンドイン騎士団", Guild.GuildManager.Data.MyGuild.guild_detail.guild.name);
			Assert.Equal(2, Guild.GuildManager.Data.MyGuild.guild_detail.guild_users.Length);
			Assert.Equal("$guilds#51", Me["guild"]);
			// The settings' leave: yes on the question; the load again shows the portal.
			Guild.GuildManager.UI.Room.OpenMenu();
			Guild.GuildManager.Front.RoomMenu.OnSetting();
			Assert.True(game.RunUntil(() => GuildState == "Setting", 300));
			Guild.GuildManager.UI.GuildSetting.ToggleLeave();
			Guild.GuildManager.UI.GuildSetting.OnLeave();
			Assert.True(game.RunUntil(() => GuildState == "Portal", 900));
			Assert.Null(Me["guild"]);
			Assert.Equal(0, Guild.GuildManager.State.MyGuildId);
		}

		/// <summary>From the portal: a guild made with the name typed (OK on its dialog); the load again shows its room, the player its master.</summary>
		int CreateGuild(string name)
		{
			OpenGuild("Portal");
			Guild.GuildManager.UI.Portal.OnGuildCreate();
			Assert.True(game.RunUntil(() => GuildState == "CreateMenu", 300));
			var create = Guild.GuildManager.UI.GuildCreate;
			Kit.Get<UIInput>(create, "guildNameInput").value = name;
			create.GuildNameInput();
			create.OnCreate();
			Assert.True(game.RunUntil(() => GuildState == "Room", 900));
			Assert.True(Guild.GuildManager.Data.MyGuild.guild_user.IsMaster());
			return Guild.GuildManager.State.MyGuildId;
		}

		/// <summary>The room's menu, one of its buttons.</summary>
		void RoomMenu(System.Action<Guild.UI.RoomMenu> button, string shown)
		{
			Guild.GuildManager.UI.Room.OpenMenu();
			button(Guild.GuildManager.Front.RoomMenu);
			Assert.True(game.RunUntil(() => GuildState == shown, 600));
		}

		/// <summary>A master's guild: another player's join request accepted, then that member appointed sub-master.</summary>
		[Fact]
		public void GuildMasterAcceptsAJoinRequestAndAppointsTheNewMember()
		{
			int id = CreateGuild("ルーム団");
			Assert.Equal("ルーム団", ((Dictionary<string, object>)((List<object>)State["guilds"]).Last())["name"]);
			// The rival asks to join the new guild.
			((List<object>)State["guild_join_requests"]).Add(new Dictionary<string, object> { { "guild_id", (long)id }, { "member_id", 2L }, { "user", "$rival" }, { "guild", "$guilds#" + id } });
			RoomMenu(m => m.OnRequest(), "JoinRequestLoad");
			Assert.True(game.RunUntil(() => Shown<Guild.UI.RecruitItem>().Any(), 300));
			Shown<Guild.UI.RecruitItem>().Single(r => Kit.Get<int>(r, "userId") == 2).OnSubmit();
			Assert.True(game.RunUntil(() => GuildState == "Room", 600));
			Assert.Empty((List<object>)State["guild_join_requests"]);
			// The members: the rival's edit button, the sub-master role, yes; the members again.
			RoomMenu(m => m.OnMember(), "MemberLoad");
			Assert.True(game.RunUntil(() => Shown<Guild.UI.MemberItem>().Length == 2, 300));
			Shown<Guild.UI.MemberItem>().Single(r => Kit.Get<int>(r, "userId") == 2).OnEdit();
			Assert.True(game.RunUntil(() => GuildState == "RoleList" && Shown<Guild.UI.RoleItem>().Any(), 300));
			Shown<Guild.UI.RoleItem>().Single(r => Kit.Get<int>(r, "roleId") == 2).OnRoleSet();
			Assert.True(game.RunUntil(() => GuildState == "Member", 600));
			var rival = ((List<object>)State["guild_users"]).Cast<Dictionary<string, object>>().Single(u => (long)u["guild_id"] == id && (long)u["member_id"] == 2);
			Assert.Equal("$guild_roles#2", rival["guild_role"]);
			// The master leaves, the client's members not loaded again since the accept (it asks to disband, yes): the
			// server refuses while the member remains; its message is shown, and the guild keeps both.
			Guild.GuildManager.Front.Menu.OnBack();
			Assert.True(game.RunUntil(() => GuildState == "Room", 300));
			RoomMenu(m => m.OnSetting(), "Setting");
			Guild.GuildManager.UI.GuildSetting.ToggleLeave();
			Guild.GuildManager.UI.GuildSetting.OnLeave();
			Assert.True(game.RunUntil(() => Kit.Get<string>(Nordatro.SceneFront.Instance, "messageBox.message.text") == "ギルドマスターは脱退できません。\n脱退する場合、役職を別のメンバーに移してください。", 600));
			Assert.Equal("$guilds#" + id, Me["guild"]);
			Assert.Equal(2, Records("guild_users").Count(u => (long)u["guild_id"] == id));
		}

		/// <summary>A master alone leaves a guild that is gone from the server meanwhile (yes on disbanding it): the server's message is shown.</summary>
		[Fact]
		public void ALeaveThatTheServerRefusesShowsItsMessage()
		{
			int id = CreateGuild("ルーム団");
			((List<object>)State["guilds"]).RemoveAll(g => (long)((Dictionary<string, object>)g)["id"] == id);
			RoomMenu(m => m.OnSetting(), "Setting");
			Guild.GuildManager.UI.GuildSetting.ToggleLeave();
			Guild.GuildManager.UI.GuildSetting.OnLeave();
			Assert.True(game.RunUntil(() => Kit.Get<string>(Nordatro.SceneFront.Instance, "confirmBox.message.text") == "ギルドが見つかりません", 600));
		}

		/// <summary>A master's guild: renamed in its settings, a waiting player invited, platinum invested in an emblem.</summary>
		[Fact]
		public void GuildMasterRenamesInvitesAndInvests()
		{
			int id = CreateGuild("ルーム団");
			var guild = ((List<object>)State["guilds"]).Cast<Dictionary<string, object>>().Single(g => (long)g["id"] == id);
			// The settings: the name's edit, the new name typed and submitted; OK on its dialog; back to the room.
			RoomMenu(m => m.OnSetting(), "Setting");
			var setting = Guild.GuildManager.UI.GuildSetting;
			setting.EditGuildName();
			Kit.Get<UIInput>(setting, "textInput").value = "新ルーム団";
			setting.InputEvent();
			setting.SubmitInput();
			Assert.True(game.RunUntil(() => (string)guild["name"] == "新ルーム団" && GuildState == "Setting", 600));
			Guild.GuildManager.Front.Menu.OnBack();
			Assert.True(game.RunUntil(() => GuildState == "Room", 300));
			// The invites: the waiting player's invite button.
			RoomMenu(m => m.OnRecruit(), "InviteLoad");
			Assert.True(game.RunUntil(() => Shown<Guild.UI.RecruitItem>().Any(), 300));
			Shown<Guild.UI.RecruitItem>().Single(r => Kit.Get<int>(r, "userId") == 2).OnSubmit();
			Assert.True(game.RunUntil(() => GuildState == "InviteList", 600));
			Assert.Equal(2L, ((Dictionary<string, object>)((List<object>)State["guild_invites_sent"]).Single())["member_id"]);
			Guild.GuildManager.Front.Menu.OnBack();
			Assert.True(game.RunUntil(() => GuildState == "Room", 300));
			// The emblems: the first one's enhance, all the platinum, yes: invested.
			long platinum = (long)Me["platinum_amount"];
			Guild.GuildManager.UI.Room.OnEmblem();
			Assert.True(game.RunUntil(() => GuildState == "EmblemLoad" && Shown<Guild.UI.EmblemItem>().Any(), 600));
			Shown<Guild.UI.EmblemItem>().First().OnEnhance();
			var enhance = Guild.GuildManager.Front.EmblemEnhance;
			enhance.OnPlatinum(Kit.Get<Guild.UI.PlatinumButton[]>(enhance, "buttons")[0]);
			enhance.OnSubmit();
			Assert.True(game.RunUntil(() => GuildState == "Emblem", 900));
			Assert.Equal(0L, (long)Me["platinum_amount"]);
			Assert.Equal(platinum, Guild.GuildManager.Data.MyGuild.guild_detail.guild_emblems.Sum(e => e.exp));
		}

		/// <summary>The chat log's tab: picked, its messages loaded; a message typed and sent, shown once it is loaded again.</summary>
		LogChatEngine.ChatData Post(LogChatEngine.ChatType tab, string text)
		{
			var chat = LogChatEngine.ChatManager.Instance;
			LogChatEngine.ChatManager.UI.Tabs.Single(b => b.Type == tab).SwitchType();
			Assert.True(game.RunUntil(() => chat.CurrentType == tab && LogChatEngine.ChatManager.State.currentStateName == tab + "Interval", 600));
			var input = LogChatEngine.ChatManager.UI.Input;
			Kit.Get<UIInput>(input, "uiInput").value = text;
			input.OnSubmit();
			var data = LogChatEngine.ChatManager.Data;
			Assert.True(game.RunUntil(() => data.GetMessages(tab).Any(m => m.body == text), 600));
			return data;
		}

		List<string> Channel(string channel)
		{
			// The server's thread adds to the list while the game posts: it is read under the server's lock.
			lock (server.World) return ((List<object>)State["messages"]).OfType<Dictionary<string, object>>().Where(m => (string)m["channel"] == channel).Select(m => (string)m["body"]).ToList();
		}

		/// <summary>Job 21: the world, area and guild chats each get a post (each kept in its own channel); another player's message is copied and reported; the chat screen sends a mention.</summary>
		[Fact]
		public void ChatsPostToWorldAreaAndGuildAndReportAMessage()
		{
			int guild = CreateGuild("チャット団");
			Menus.FooterButton.OnLogClick();
			var chat = LogChatEngine.ChatManager.Instance;
			Assert.True(game.RunUntil(() => chat.CurrentType == LogChatEngine.ChatType.Notice, 600));
			Post(LogChatEngine.ChatType.World, "みなさんこんにちは");
			var data = Post(LogChatEngine.ChatType.Area, "この辺りの方");
			Assert.Equal(new[] { "この辺りの方", "よろしく！" }, data.GetMessages(LogChatEngine.ChatType.Area).Select(m => m.body));
			Post(LogChatEngine.ChatType.Guild, "団員のみなさん");
			Assert.Equal(new[] { "みなさんこんにちは" }, Channel("world:1"));
			Assert.Equal(new[] { "この辺りの方" }, Channel("area:1"));
			Assert.Equal(new[] { "団員のみなさん" }, Channel("guild:" + guild));
			// The area log: the rival's message held (copied, its dialog), then reported.
			LogChatEngine.ChatManager.UI.Tabs.Single(b => b.Type == LogChatEngine.ChatType.Area).SwitchType();
			Assert.True(game.RunUntil(() => chat.CurrentType == LogChatEngine.ChatType.Area, 600));
			var theirs = Shown<LogChatEngine.UI.ChatMessage>().First(m => Kit.Get<int>(m, "message.user_id") == 2);
			theirs.ClipMessage();
			Assert.Equal("よろしく！", GUIUtility.systemCopyBuffer);
			LogChatEngine.ChatManager.Front.ClipConfirm.OnReport();
			Assert.True(game.RunUntil(() => ((List<object>)State["reported_messages"]).Count == 1 && Shown(LogChatEngine.ChatManager.Front.AlertConfirm), 600));
			Assert.Equal("m91", ((List<object>)State["reported_messages"]).Single());
			// The one-line log's balloon: the chat screen; its prayer tab, the rival's message's thanks (a mention)
			// typed, sent and confirmed.
			Kit.Call(Object.FindObjectOfType<Global.UI.Balloon>(), "OnClick");
			Assert.True(game.RunUntil(() => ChatEngine.ChatScene.Instance.CurrentView != null, 300));
			Kit.Call(Kit.Get(ChatEngine.ChatScene.Instance, "prayView.tab"), "OnClick");
			Assert.True(game.RunUntil(() => Shown<ChatEngine.Message>().Any(m => m.MessageData.user_id == 2), 600));
			Shown<ChatEngine.Message>().First(m => m.MessageData.user_id == 2).GetComponentInChildren<ChatEngine.MentionInputAction>().OnClick();
			Kit.Get<UIInput>(Kit.Get(ChatEngine.ChatScene.Instance, "prayView.mentionInputPopup"), "messageInput").value = "ありがとう！";
			Shown<ChatEngine.PostAction>().Single().OnClick();
			Shown<ChatEngine.PostAction>().Single().OnClick();
			Assert.True(game.RunUntil(() => Channel("private").Count == 1, 600));
			Assert.Equal("ありがとう！", Channel("private").Single());
			// The sally tab: the rival's sortie, its cheer button (the cost that the list carries asked), yes: the ruby
			// that fell is added to the balance, which the client takes from the answer; the MP is taken.
			var sortie = new Dictionary<string, object> { { "id", 92L }, { "channel", "sally:" + Nordatro.GameData.SelectArea }, { "user_id", 2L }, { "weapon_id", 102L },
				{ "name", "ライバル" }, { "body", "出撃！" }, { "colored_body", "出撃！" }, { "message_gid", "m92" }, { "message_type", "WithWeapon" }, { "battle_session_id", 77L } };
			lock (server.World) ((List<object>)State["messages"]).Add(sortie);
			long ruby = Number(Me, "ruby_amount"), mp = Number(Me, "mp");
			Kit.Call(Kit.Get(ChatEngine.ChatScene.Instance, "actionView.tab"), "OnClick");
			ChatEngine.Message theirSortie = null;
			Assert.True(game.RunUntil(() => (theirSortie = Shown<ChatEngine.Message>().FirstOrDefault(m => m.MessageData != null && m.MessageData.battle_session_id == 77)) != null, 600));
			theirSortie.GetComponentInChildren<ChatEngine.CheerConfirmAction>().OnClick();
			var confirm = Kit.Get(ChatEngine.ChatScene.Instance, "actionView.cheerConfirmPopup");
			Assert.Contains("魔力3[-]", Kit.Get<UILabel>(confirm, "textLabel").text);
			Kit.Get<GameObject>(confirm, "popupObject").GetComponentInChildren<ChatEngine.PostAction>().OnClick();
			Assert.True(game.RunUntil(() => Number(Me, "ruby_amount") == ruby + 10 && Menu.UserManager.ruby == ruby + 10, 600));
			Assert.Equal(mp - 3, Number(Me, "mp"));
		}
	}
}
