/*
 * Reloads the pack list. It shows loading, forgets the chosen product, requests packs for the
 * task's generation, then stores them and sends Restore.
 */
using UnityEngine;
using Nordatro;
using Model;

namespace PurchaseEngine
{
	public class PurchaseStoreLoadAction : PurchaseActionTask {

		protected override string info {
			get {
				return "StoreLoad";
			}
		}

		protected override void OnExecute()
		{
			SceneFront.TryShowLoading(true, true);
			// Clearing the id makes PurchaseExecutionCondition false until a new product is
			// chosen.
			task.ClearProductId();
			ApiCall.GetDiamondPacks(DiamondShopScene.Task.Generation, OnApiCall);
		}

		private void OnApiCall(DiamondPackList diamonds)
		{
			task.SetDiamondPacks(diamonds);
			SendEvent(PurchaseSendKey.Restore);
		}
	}
}
