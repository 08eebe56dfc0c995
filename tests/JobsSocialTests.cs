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
