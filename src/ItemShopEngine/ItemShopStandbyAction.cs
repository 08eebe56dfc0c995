using UnityEngine;

namespace ItemShopEngine
{
	[NodeCanvas.Category("ItemShop")]
	public class ItemShopStandbyAction : NodeCanvas.ActionTask
	{
		protected override void OnExecute ()
		{
			SingletonMonoBehaviour<ItemShopManager>.Instance.UI.TopEnable(false);
			SingletonMonoBehaviour<ItemShopManager>.Instance.UI.ReceiveEnable(false);
		}
		protected override void OnUpdate ()
		{
			// Waits in Standby until the shop's start flag is raised, then loads.
			if (SingletonMonoBehaviour<ItemShopManager>.Instance.startFlag)
			{
				SingletonMonoBehaviour<ItemShopManager>.Instance.SendEvent(ItemShopManager.SceneSendKey.Load);
			}
		}
		protected override void OnStop () {}
	}
}
