using System.Collections.Generic;
using Api;
using BestHTTP;
using UnityEngine;
using Xunit;

namespace Maken.Tests
{
	/// <summary>RequestManager and WWWWrapper when the server does not answer: no retry, confirm then retry, auto retry.</summary>
	public class RulesRequestRetryTests : System.IDisposable
	{
		readonly int port;
		readonly string url;
		GameServer.Server late;
		readonly List<WWWWrapper> answers = new List<WWWWrapper>();

		public RulesRequestRetryTests()
		{
			Rules.CleanEngine();
			port = Rules.DeadPort();
			url = "http://127.0.0.1:" + port + "/service_status";
		}

		public void Dispose()
		{
			if (late != null) late.Stop();
		}

		void Send(bool enableRetry, bool autoRetry)
		{
			RequestManager.Instance.SendRequest(HTTPMethods.Get, url, null, new Dictionary<string, string>(),
				w => answers.Add(w), enableRetry, autoRetry, 1d);
		}

		/// <summary>Steps frames of no game time, so the first attempt fails but no retry wait runs out.</summary>
		void LetTheFirstAttemptFail()
		{
			Assert.False(Rules.StepUntil(() => answers.Count > 0, 0f, 400));
		}

		void StartServerOnThePort()
		{
			late = new GameServer.Server { Log = null };
			late.Start(port);
		}

		[Fact]
		public void WithoutRetryTheCallbackGetsTheFailureAtOnce()
		{
			Send(enableRetry: false, autoRetry: false);
			Assert.True(Rules.StepUntil(() => answers.Count > 0, 0f));
			WWWWrapper w = answers[0];
			Assert.False(w.isSuccess);
			Assert.Equal(0, w.GetStatus());
			Assert.Equal(1, w.count);
			Assert.False(string.IsNullOrEmpty(w.error));
			Assert.Null(w.responseData);
		}

		[Fact]
		public void WithRetryTheFrontAsksFirstAndTheConfirmSendsAgain()
		{
			Component front = Rules.Front();
			object confirm = Host.Kit.Get(front, "confirmBox");
			Send(enableRetry: true, autoRetry: false);
			LetTheFirstAttemptFail();
			Assert.False(Host.Kit.Shown(confirm));

			// After the wait (1.5 to 3 seconds of game time) the player is asked; nothing is sent until they answer.
			Assert.True(Rules.StepUntil(() => Host.Kit.Shown(confirm), 0.25f));
			Assert.StartsWith("通信に失敗しました", Host.Kit.Get<string>(confirm, "message.text"));
			StartServerOnThePort();
			for (int i = 0; i < 20; i++) { EngineHost.Step(0.5f); System.Threading.Thread.Sleep(2); }
			Assert.Empty(answers);

			Host.Kit.Call(confirm, "Close");
			Assert.True(Rules.StepUntil(() => answers.Count > 0));
			Assert.Single(answers);
			Assert.True(answers[0].isSuccess);
			Assert.Equal(200, answers[0].GetStatus());
			Assert.Equal(2, answers[0].count);
		}

		[Fact]
		public void AutoRetrySendsAgainAfterASecondWithoutAsking()
		{
			Component front = Rules.Front();
			object confirm = Host.Kit.Get(front, "confirmBox");
			Send(enableRetry: false, autoRetry: true);
			LetTheFirstAttemptFail();
			StartServerOnThePort();
			// Less than the one-second wait: not yet sent again.
			for (int i = 0; i < 4; i++) { EngineHost.Step(0.2f); System.Threading.Thread.Sleep(20); }
			Assert.Empty(answers);

			Assert.True(Rules.StepUntil(() => answers.Count > 0, 0.2f));
			Assert.True(answers[0].isSuccess);
			Assert.Equal(2, answers[0].count);
			Assert.False(Host.Kit.Shown(confirm));
		}
	}
}
