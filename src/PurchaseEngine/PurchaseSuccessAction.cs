/*
 * Runs after a successful purchase: it adds the pack's points to the local diamond balance, shows
 * the old and new totals, and reloads the store when the dialog closes.
 */
using UnityEngine;
using Nordatro;
using Model;

namespace PurchaseEngine
{
	public class PurchaseSuccessAction : PurchaseActionTask {

		protected override string info {
			get {
				return "Success";
			}
		}

		protected override void OnExecute()
		{
			DiamondPack diamondPack = task.SelectDiamond();
			int diamonds = Menu.UserManager.diamond;
			// For example, 100 held plus a 50-point pack gives 150; the dialog receives both 100
			// and 150.
			int amount = diamonds + diamondPack.point;
			Menu.UserManager.diamond = amount;
			SceneFront.TryShowLoading(false, true);
			SceneFront.TryShowDiamondSuccess("ダイヤを購入した！", diamonds, amount, ()=>{
				DiamondShopScene.Task.SendEvent(PurchaseSendKey.StoreLoad);
			});
		}
	}
}
