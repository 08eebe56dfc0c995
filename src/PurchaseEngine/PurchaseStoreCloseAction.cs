/*
 * State action that marks the shop scene disabled, which lets PurchaseEndCondition and
 * DiamondShopAction finish.
 */
using UnityEngine;
using Nordatro;

namespace PurchaseEngine
{
	public class PurchaseStoreCloseAction : PurchaseActionTask {

		protected override string info {
			get {
				return "StoreClose";
			}
		}

		protected override void OnExecute()
		{
			SingletonMonoBehaviour<DiamondShopScene>.Instance.SetEnable (false);
		}
	}
}
