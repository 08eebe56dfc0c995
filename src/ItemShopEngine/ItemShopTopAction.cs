using UnityEngine;

namespace ItemShopEngine
{
	[NodeCanvas.Category("ItemShop")]
	public class ItemShopTopAction : NodeCanvas.ActionTask
	{
		protected override void OnExecute ()
		{
			SingletonMonoBehaviour<ItemShopManager>.Instance.UI.ReceiveEnable(true);
			SingletonMonoBehaviour<ItemShopManager>.Instance.UI.ListEnable(true);
			SingletonMonoBehaviour<ItemShopManager>.Instance.UI.MakeParts();
			SingletonMonoBehaviour<ItemShopManager>.Instance.UI.TopEnable(true);
		}
		protected override void OnUpdate () {}
		/// <summary>
		/// Destroys the built parts on leaving Top; MakeParts rebuilds them on each entry.
		/// </summary>
		protected override void OnStop ()
		{
			SingletonMonoBehaviour<ItemShopManager>.Instance.UI.Destroy();
		}
	}
}
