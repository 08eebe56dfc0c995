// The job tests' start: the program run by the host from Initialize (Game.Run) against the game server's
// stand-in, a new player who skips the tutorial, until Root shows its home; a job test then presses the real
// button that opens its screen (Global.UI.Manager's footer, header and game menu, the home's own buttons).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Maken.Tests
{
	public abstract class RootFixture : IDisposable
	{
		protected readonly GameServer.Server server = new GameServer.Server { Log = null };
		protected readonly Game game;

		/// <summary>The exceptions that the program logged (Debug.LogException) since the start, their messages.</summary>
		protected readonly List<string> Exceptions = new List<string>();
		readonly Application.LogCallback logged;

		protected RootFixture(Xunit.Abstractions.ITestOutputHelper output)
		{
			logged = (text, trace, type) => { if (type == LogType.Exception) lock (Exceptions) Exceptions.Add(text); };
			Application.logMessageReceived += logged;
			EngineHost.Reset();
			ApiCall.Logout();
			string url = server.Start(0);
			game = new Game(url, Path.Combine(Path.GetTempPath(), "maken-root-" + Guid.NewGuid().ToString("N")), output.WriteLine) { SkipTutorial = true };
			Assert.True(game.Run());
		}

		public virtual void Dispose() { Application.logMessageReceived -= logged; server.Stop(); }

		/// <summary>The global menus of Root: the footer, the header and the game menu (their buttons' methods).</summary>
		protected static Global.UI.Manager Menus { get { return Global.UI.Manager.Instance; } }

		/// <summary>The home screen's buttons.</summary>
		protected static HomeEngine.UI.Home Home { get { return HomeEngine.HomeScene.Canvas.Top; } }

		/// <summary>The player's records on the server's stand-in: Me (the player's own fields) and State (the lists).</summary>
		protected GameServer.Player Player { get { return server.World.ByKey(Nordatro.PersonalData.UUID); } }

		protected Dictionary<string, object> Me { get { return Player.Me; } }

		protected List<Dictionary<string, object>> Records(string name)
		{
			lock (server.World) return ((List<object>)Player.State[name]).Cast<Dictionary<string, object>>().ToList();
		}

		/// <summary>The record of a list whose field (the id by default) has the value.</summary>
		protected Dictionary<string, object> Record(string name, int id, string field = "id") { return Records(name).First(r => Convert.ToInt32(r[field]) == id); }

		protected static long Number(Dictionary<string, object> record, string field) { return Convert.ToInt64(record[field]); }

		protected static string StateOf(object fsm) { return Kit.Get<string>(Kit.Get(fsm, "owner"), "currentStateName"); }

		/// <summary>Steps until the screen's flow (its FSM holder, null while its scene is not loaded) is in the state.</summary>
		protected bool Reached(Func<object> fsm, string state, int frames = 600)
		{
			return game.RunUntil(() => fsm() != null && StateOf(fsm()) == state, frames);
		}

		/// <summary>A shown row of a list (a component of the named class) that the check picks.</summary>
		protected static Component Row(string type, Func<Component, bool> pick)
		{
			return Kit.All(type).First(r => Kit.Shown(r) && pick(r));
		}

		/// <summary>The live components of a type that the screen shows.</summary>
		protected static T[] Shown<T>() where T : Component
		{
			return UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.gameObject.activeInHierarchy).ToArray();
		}

		/// <summary>Whether the object is shown (Kit.Shown, which Shown<T> would hide from the tests' static import).</summary>
		protected static bool Shown(object o) { return Kit.Shown(o); }

		/// <summary>The party menu, opened by the footer's party button.</summary>
		protected void PartyMenu()
		{
			Menus.FooterButton.OnPartyClick();
			Assert.True(game.RunUntil(() => FormationMenu.FormationMenuManager.HasInstance && FormationMenu.FormationMenuManager.Scene.IsEnable, 600));
		}

		/// <summary>The weapon book's tiles shown, by the master weapon's id (the player's own only when owned).</summary>
		protected static int[] BookTiles(bool owned)
		{
			return Kit.All("CollectionEngine.UI.ListParts").Cast<CollectionEngine.UI.ListParts>().Where(p => Shown(p) && (!owned || p.UserWeapon != null)).Select(p => p.Weapon.id).OrderBy(id => id).ToArray();
		}

		/// <summary>The game menu's book button, then the weapon book shown.</summary>
		protected void OpenBook()
		{
			Menus.GameMenu.OnDictionaryClick();
			Assert.True(game.RunUntil(() => CollectionEngine.CollectionScene.Instance.IsEnable && CollectionEngine.CollectionScene.State.IsWeapon && BookTiles(true).Length > 0, 600), "the weapon book did not open");
		}

		/// <summary>The home's quest button, then the quest menu's quest select: the page of story and event quests.</summary>
		protected void QuestSelect()
		{
			Home.OnQuest();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsQuestMenu, 300));
			HomeEngine.HomeScene.Canvas.QuestMenu.OnQuestSelect();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsQuestSelect, 300));
		}

		/// <summary>Steps until Root's scene switcher is in the key's state.</summary>
		protected bool Switched(string key, int frames = 600)
		{
			return game.RunUntil(() => Nordatro.SceneManager.Instance.CurrentStateName == key, frames);
		}
	}
}
