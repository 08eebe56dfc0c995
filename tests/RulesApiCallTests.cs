/*
 * Drives ApiCall against a local GameServer.Server from Rules.Server, stepping engine frames until
 * each asynchronous callback fires. The field initializer gives each test a fresh engine and
 * server, the constructor records every scene build in scenes, and Dispose stops the server and
 * logs out afterwards. SignIn registers and logs in, and the tests then change the server's side
 * (the player record, maintenance, a dropped session, a refused login) and check which callback,
 * dialog and scene follow.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;
using Xunit;

namespace Maken.Tests
{
	/// <summary>ApiCall against the game server's stand-in: the encrypted round trip and the handling of error_type.</summary>
	public class RulesApiCallTests : System.IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own server on a free
		/// port.
		/// </summary>
		readonly GameServer.Server server = Rules.Server();
		readonly List<string> scenes = new List<string>();

		public RulesApiCallTests()
		{
			// Scene loads are only recorded by name, so a test can check where an error sends the
			// game without building that scene.
			EngineHost.BuildScene = (name, additive) => scenes.Add(name);
		}

		public void Dispose()
		{
			server.Stop();
			ApiCall.Logout();
		}

		/// <summary>Register, then Login with the same key; returns the session the login handed out.</summary>
		LoginResult SignIn(string key)
		{
			User user = null;
			ApiCall.Register(key, u => user = u);
			// StepUntil returns false after its real-time limit, so a reply that never comes fails
			// the test instead of hanging it.
			Assert.True(Rules.StepUntil(() => user != null));
			LoginResult login = null;
			ApiCall.Login(key, "device", "os", login2 => login = login2);
			Assert.True(Rules.StepUntil(() => login != null));
			Assert.Equal(user.id, login.user_id);
			return login;
		}

		[Fact]
		public void LoginHandsOutASessionKeyAndLaterRepliesAreDecryptedWithIt()
		{
			string key = "rules-" + System.Guid.NewGuid().ToString("N");
			LoginResult login = SignIn(key);
			Assert.False(string.IsNullOrEmpty(login.session_id));
			Assert.Equal(login.session_id, ApiCall.SessionId);
			Assert.Equal(32, System.Convert.FromBase64String(login.encryption_key).Length);

			// The server's own record of this player, changed here, comes back through the session's cipher.
			server.World.ByKey(key).Me["name"] = "ルール太郎";
			server.World.ByKey(key).Me["ruby_amount"] = 4321L;
			MyData my = null;
			ApiCall.GetMyData(d => my = d);
			Assert.True(Rules.StepUntil(() => my != null));
			Assert.Equal("ルール太郎", my.name);
			Assert.Equal(4321, my.ruby_amount);
			Assert.Equal(login.user_id, my.id);
			// A successful call leaves scenes empty, so no error path changed the scene.
			Assert.Empty(scenes);
		}

		[Fact]
		public void MaintenanceSendsToTheMaintenanceSceneWithTheServersMessage()
		{
			SignIn("rules-m-" + System.Guid.NewGuid().ToString("N"));
			server.Maintenance = true;
			server.MaintenanceMessage = "点検中 12:00まで";
			// Cleared first, so the message checked below can only come from this call's reply.
			MaintenanceEngine.MaintenanceScene.ErrorMessage = null;
			bool called = false;
			ApiCall.GetMyData(d => called = true);
			Assert.True(Rules.StepUntil(() => scenes.Count > 0));
			// Exactly one build, and it is Maintenance, so the error does not also send the game
			// to Title.
			Assert.Equal(new[] { "Maintenance" }, scenes);
			Assert.Equal("点検中 12:00まで", MaintenanceEngine.MaintenanceScene.ErrorMessage);
			Assert.False(called);
		}

		[Fact]
		public void SessionExpiredAsksToConfirmAndOnlyThenGoesToTitle()
		{
			LoginResult login = SignIn("rules-s-" + System.Guid.NewGuid().ToString("N"));
			Component front = Rules.Front();
			// Only the server forgets the session; the client still holds its SessionId and sends
			// it with the next call.
			server.World.Logout(login.session_id);
			bool called = false;
			ApiCall.GetMyData(d => called = true);

			object confirm = Host.Kit.Get(front, "confirmBox");
			Assert.True(Rules.StepUntil(() => Host.Kit.Shown(confirm)));
			Assert.False(string.IsNullOrEmpty(Host.Kit.Get<string>(confirm, "message.text")));
			Assert.False(Host.Kit.Shown(Host.Kit.Get(front, "messageBox")));
			// Extra frames with the box still open: no scene is built before the player answers.
			for (int i = 0; i < 5; i++) EngineHost.Step();
			Assert.Empty(scenes);

			Host.Kit.Call(confirm, "Close");
			Assert.True(Rules.StepUntil(() => scenes.Count > 0));
			Assert.Equal(new[] { "Title" }, scenes);
			Assert.False(called);
		}

		[Fact]
		public void AnyOtherErrorShowsTheMessageAndGoesToTitle()
		{
			Component front = Rules.Front();
			bool called = false;
			// Login without unique_key: the server refuses it with InvalidParameter.
			ApiCall.Login(null, "device", "os", r => called = true);

			// The server's error text goes to the plain message box, not to the confirm box that
			// an expired session uses.
			object message = Host.Kit.Get(front, "messageBox");
			Assert.True(Rules.StepUntil(() => Host.Kit.Shown(message)));
			Assert.Equal("unique_key がありません", Host.Kit.Get<string>(message, "message.text"));
			Assert.False(Host.Kit.Shown(Host.Kit.Get(front, "confirmBox")));

			Host.Kit.Call(message, "Close");
			Assert.True(Rules.StepUntil(() => scenes.Count > 0));
			Assert.Equal(new[] { "Title" }, scenes);
			Assert.False(called);
			// The refused login leaves no session behind.
			Assert.Null(ApiCall.SessionId);
		}
	}
}
