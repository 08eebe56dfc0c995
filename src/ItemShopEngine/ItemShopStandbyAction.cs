/*
 * Standby state for the item shop. On entry it hides the top view and input, then checks
 * ItemShopManager.startFlag each update and sends Load once it is set.
 */
using UnityEngine;

namespace ItemShopEngine
{
	[NodeCanvas.Category("ItemShop")]
	public class ItemShopStandbyAction : NodeCanvas.ActionTask
	{
		protected override void OnExecute ()
		{
			Nordatro.SingletonMonoBehaviour<ItemShopManager>.Instance.UI.TopEnable(false);
			Nordatro.SingletonMonoBehaviour<ItemShopManager>.Instance.UI.ReceiveEnable(false);
		}
		protected override void OnUpdate ()
		{
			if (Nordatro.SingletonMonoBehaviour<ItemShopManager>.Instance.startFlag)
			{
				Nordatro.SingletonMonoBehaviour<ItemShopManager>.Instance.SendEvent(ItemShopManager.SceneSendKey.Load);
			}
		}
		protected override void OnStop () {}
	}
}
