/*
 * Checks each update whether startFlag has been cleared. If so, it sends the Standby key unless
 * the current state is already named "Standby"; while the flag stays set, nothing happens.
 */
using UnityEngine;

namespace ItemShopEngine
{
	[NodeCanvas.Category("ItemShop")]
	public class ItemShopStandbyCheckAction : NodeCanvas.ActionTask
	{
		protected override void OnExecute ()
		{
		}
		protected override void OnUpdate ()
		{
			if (!Nordatro.SingletonMonoBehaviour<ItemShopManager>.Instance.startFlag)
			{
				if (Nordatro.SingletonMonoBehaviour<ItemShopManager>.Instance.CurrentStateName != "Standby")
				{
					Nordatro.SingletonMonoBehaviour<ItemShopManager>.Instance.SendEvent(ItemShopManager.SceneSendKey.Standby);
				}
			}
		}
		protected override void OnStop () {}
	}
}
