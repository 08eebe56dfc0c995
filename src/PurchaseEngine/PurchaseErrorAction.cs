/*
 * Runs after a failed purchase: it looks up the selected pack, hides loading, shows a failure
 * notice with the pack's points, and sends StoreLoad to reload the shop when the notice closes.
 */
using UnityEngine;
using Nordatro;
using Model;

namespace PurchaseEngine
{
	public class PurchaseErrorAction : PurchaseActionTask {

		protected override string info {
			get {
				return "Error";
			}
		}

		protected override void OnExecute()
		{
			DiamondPack diamondPack = task.SelectDiamond();
			SceneFront.TryShowLoading(false, true);
			SceneFront.TryShowDiamondCancel("ダイヤの購入に\n失敗しました。", diamondPack.point, ()=>{
				DiamondShopScene.Task.SendEvent(PurchaseSendKey.StoreLoad);
			});
		}
	}
}
