/*
 * Shows the product listing: it hides loading and both confirmation panels, then activates and
 * sets up the shop panel.
 */
using UnityEngine;
using Nordatro;

namespace PurchaseEngine
{
	public class PurchaseStoreSaleAction : PurchaseActionTask {

		protected override string info {
			get {
				return "StoreSale";
			}
		}

		protected override void OnExecute()
		{
			SceneFront.TryShowLoading(false, true);
			DiamondShopScene.UI.Confirm.Age.SetActive(false);
			DiamondShopScene.UI.Confirm.Minor.SetActive(false);
			DiamondShopScene.UI.Shop.SetActive(true);
			DiamondShopScene.UI.Shop.Setup();
		}
	}
}
