/*
 * State action that makes the shop visible: it enables the shop camera, the topic path, the back
 * button and the confirm panel, shows the header's pub area, and ends in the same call. Stopping
 * the action hides the loading overlay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Model;
using Nordatro;
using Global.UI;

namespace PurchaseEngine
{
	public class PurchaseStoreOpen : PurchaseActionTask {

		private IEnumerator appMarketLogin = null;

		protected override string info {
			get {
				return "StoreOpen";
			}
		}

		protected override void OnExecute()
		{
			SingletonMonoBehaviour<DiamondShopScene>.Instance.CameraEnable(true);
			DiamondShopScene.UI.TopicPath.SetActive(true);
			DiamondShopScene.UI.BackButton.SetActive(true);
			DiamondShopScene.UI.Confirm.SetActive(true);
			SingletonMonoBehaviour<Manager>.TryAction ((Manager manager) => {
				manager.HeaderText.ShowPubArea ();
			});
			EndAction();
		}

		protected override void OnStop()
		{
			SceneFront.TryShowLoading(false, true);
		}
	}
}
