/*
 * Top state for the item shop. On entry it enables input and the list, builds the item parts
 * through MakeParts, and shows the top view; on stop it calls the UI's Destroy.
 */
using UnityEngine;

namespace ItemShopEngine
{
	[NodeCanvas.Category("ItemShop")]
	public class ItemShopTopAction : NodeCanvas.ActionTask
	{
		protected override void OnExecute ()
		{
			Nordatro.SingletonMonoBehaviour<ItemShopManager>.Instance.UI.ReceiveEnable(true);
			Nordatro.SingletonMonoBehaviour<ItemShopManager>.Instance.UI.ListEnable(true);
			Nordatro.SingletonMonoBehaviour<ItemShopManager>.Instance.UI.MakeParts();
			Nordatro.SingletonMonoBehaviour<ItemShopManager>.Instance.UI.TopEnable(true);
		}
		protected override void OnUpdate () {}
		protected override void OnStop ()
		{
			Nordatro.SingletonMonoBehaviour<ItemShopManager>.Instance.UI.Destroy();
		}
	}
}
