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
			// When the start flag drops, any state other than Standby is sent back to Standby.
			if (!SingletonMonoBehaviour<ItemShopManager>.Instance.startFlag)
			{
				if (SingletonMonoBehaviour<ItemShopManager>.Instance.CurrentStateName != "Standby")
				{
					SingletonMonoBehaviour<ItemShopManager>.Instance.SendEvent(ItemShopManager.SceneSendKey.Standby);
				}
			}
		}
		protected override void OnStop () {}
	}
}
