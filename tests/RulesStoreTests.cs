using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Model;
using Store;
using UnityEngine;
using Xunit;

namespace Maken.Tests
{
	/// <summary>Store.Purchase (StoreMgr.cs) with the Google billing stand-in and the game server's stand-in.</summary>
	public class RulesStoreTests : System.IDisposable
	{
		readonly GameServer.Server server = Rules.Server();
		readonly ConcurrentQueue<string> requests = new ConcurrentQueue<string>();

		public RulesStoreTests()
		{
			server.Log = line => requests.Enqueue(line);
			string key = "rules-store-" + System.Guid.NewGuid().ToString("N");
			LoginResult login = null;
			ApiCall.Login(key, "device", "os", r => login = r);
			Assert.True(Rules.StepUntil(() => login != null));
			// The billing events bound exactly once, as the app's one store manager binds them for its whole life
			// (a store manager made by an earlier test of this process would have bound them again).
			foreach (var f in typeof(GoogleIABManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			{
				if (typeof(System.Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
			}
			Purchase.Init();
			Assert.True(Rules.StepUntil(() => Purchase.state != Purchase.State.Init));
		}

		public void Dispose()
		{
			server.Stop();
			ApiCall.Logout();
		}

		bool Sent(string pathEnd)
		{
			return requests.Any(r => r.Contains(pathEnd));
		}

		[Fact]
		public void AnUnpaidPurchaseIsReportedCancelledAndLeavesNoPaymentBehind()
		{
			Purchase.Pay(5, "diamond_5");
			Assert.True(PaymentData.IsPayment);
			Assert.True(Rules.StepUntil(() => Purchase.state != Purchase.State.Buy));

			Assert.Equal(Purchase.State.Cancel, Purchase.state);
			Assert.True(Sent("POST /dpoint/points/5/android/purchase_transactions"));
			Assert.True(requests.Any(r => r.Contains("/dpoint/points/5/android/purchase_transactions/") && r.EndsWith("/purchase_cancel")));
			Assert.False(Sent("/completion"));
			Assert.False(PaymentData.IsPayment);
			Assert.Equal(-1, PaymentData.DPointTransactionId);
		}

		[Fact]
		public void AnOwnedPurchaseBlocksBuyingAgainAndTheRetryCompletesAndConsumesIt()
		{
			var payload = Prime31.Json.encode(new DPointPayload { pointId = 9, transactionId = 77 });
			GoogleIAB.AddTestPurchase(new GooglePurchase
			{
				productId = "diamond_9", orderId = "GPA.rules-1", developerPayload = payload, originalJson = "{}", signature = "sig",
			});

			Purchase.Pay(9, "diamond_9");
			Assert.True(Rules.StepUntil(() => Purchase.state != Purchase.State.Buy));
			Assert.Equal(Purchase.State.Error, Purchase.state);
			Assert.Equal("アイテムが消費されていません", Purchase.error);
			Assert.False(Sent("purchase_transactions"));

			Purchase.Resume(new List<string> { "diamond_9" });
			Assert.True(Rules.StepUntil(() => Purchase.state != Purchase.State.Resume));
			Assert.Equal(Purchase.State.Success, Purchase.state);
			// Completed with the ids in the purchase's own payload.
			Assert.True(Sent("POST /dpoint/points/9/android/purchase_transactions/77/completion"));
			Assert.Contains("GPA.rules-1", PlayerPrefs.GetString("PurchaseData.Purchases", ""));

			// Consumed: the store no longer holds it, so buying again goes on to the server.
			Purchase.Pay(9, "diamond_9");
			Assert.True(Rules.StepUntil(() => Purchase.state != Purchase.State.Buy));
			Assert.Equal(Purchase.State.Cancel, Purchase.state);
		}
	}
}
