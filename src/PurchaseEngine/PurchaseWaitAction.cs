/*
 * Idle state of the purchase flow. It hides every shop panel and the shop camera, then ends on the
 * first update where the shop scene is enabled. PurchaseEndCondition is never true while this
 * state is current.
 */
using UnityEngine;
using Nordatro;

namespace PurchaseEngine
{
	public class PurchaseWaitAction : PurchaseActionTask {

		protected override string info {
			get {
				return "Wait";
			}
		}

		protected override void OnExecute()
		{
			DiamondShopScene.UI.TopicPath.SetActive(false);
			DiamondShopScene.UI.BackButton.SetActive(false);
			DiamondShopScene.UI.Confirm.Age.SetActive(false);
			DiamondShopScene.UI.Confirm.Minor.SetActive(false);
			DiamondShopScene.UI.Confirm.Without.SetActive(false);
			DiamondShopScene.UI.Confirm.SetActive(false);
			DiamondShopScene.UI.Shop.SetActive(false);
			SingletonMonoBehaviour<DiamondShopScene>.Instance.CameraEnable(false);
		}

		protected override void OnUpdate()
		{
			if (SingletonMonoBehaviour<DiamondShopScene>.Instance.IsEnable) {
				EndAction();
			}
		}
	}
}
