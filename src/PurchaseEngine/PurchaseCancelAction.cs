/*
 * Runs after a cancelled purchase: it looks up the selected pack, hides loading, shows a cancel
 * notice with the pack's points, and sends StoreLoad to reload the shop when the notice closes.
 */
using UnityEngine;
using Model;
using Nordatro;

namespace PurchaseEngine
{
	public class PurchaseCancelAction : PurchaseActionTask {

		protected override string info {
			get {
				return "Cancel";
			}
		}

		protected override void OnExecute()
		{
			DiamondPack diamondPack = task.SelectDiamond();
			SceneFront.TryShowLoading(false, true);
			SceneFront.TryShowDiamondCancel("ダイヤの購入を\nキャンセルしました。", diamondPack.point, ()=>{
				DiamondShopScene.Task.SendEvent(PurchaseSendKey.StoreLoad);
			});
		}
	}
}
