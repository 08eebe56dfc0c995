// The job tests' start: the program run by the host from Initialize (Game.Run) against the game server's
// stand-in, a new player who skips the tutorial, until Root shows its home; a job test then presses the real
// button that opens its screen (Global.UI.Manager's footer, header and game menu, the home's own buttons).
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

namespace Maken.Tests
{
	public abstract class RootFixture : IDisposable
	{
		protected readonly GameServer.Server server = new GameServer.Server { Log = null };
		protected readonly Game game;

		protected RootFixture(Xunit.Abstractions.ITestOutputHelper output)
		{
			EngineHost.Reset();
			ApiCall.Logout();
			string url = server.Start(0);
			game = new Game(url, Path.Combine(Path.GetTempPath(), "maken-root-" + Guid.NewGuid().ToString("N")), output.WriteLine) { SkipTutorial = true };
			Assert.True(game.Run());
		}

		public virtual void Dispose() { server.Stop(); }

		/// <summary>The global menus of Root: the footer, the header and the game menu (their buttons' methods).</summary>
		protected static Global.UI.Manager Menus { get { return Global.UI.Manager.Instance; } }

		/// <summary>The home screen's buttons.</summary>
		protected static HomeEngine.UI.Home Home { get { return HomeEngine.HomeScene.Canvas.Top; } }

		/// <summary>Steps until Root's scene switcher is in the key's state.</summary>
		protected bool Switched(string key, int frames = 600)
		{
			return game.RunUntil(() => Nordatro.SceneManager.Instance.CurrentStateName == key, frames);
		}
	}
}
