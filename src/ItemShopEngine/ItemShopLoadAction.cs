/*
 * Fetches the shop items on entry and stores them on ItemShopManager keyed by id. Once the
 * callback sets isApi, OnUpdate sends Top on every update, and OnStop clears the flag for the next
 * run.
 */
using UnityEngine;
using System.Linq;

namespace ItemShopEngine
{
	[NodeCanvas.Category("ItemShop")]
	public class ItemShopLoadAction : NodeCanvas.ActionTask
	{
		bool isApi = false;
		
		protected override void OnExecute ()
		{
			LoadStart();
		}
		protected override void OnUpdate ()
		{
			if (isApi) 
			{
				Nordatro.SingletonMonoBehaviour<ItemShopManager>.Instance.SendEvent(ItemShopManager.SceneSendKey.Top);
			}
		}

		protected override void OnStop()
		{
			isApi = false;
		}
		
		void LoadStart()
		{
			// アイテムショップ情報を取得（API）
			ApiCall.GetShopItems((Model.ShopItemList shopItemList) => {
				Nordatro.SingletonMonoBehaviour<ItemShopManager>.Instance.ShopItems = shopItemList.shop_items.ToDictionary(v => v.id, v => v);
				isApi = true;
			});
		}
	}
}
