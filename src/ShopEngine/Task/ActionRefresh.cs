/*
 * Re-fetches the current shop's data and updates the existing grid in place, behind the loading
 * overlay. Unlike ActionLoad, it has no cache check, no asset loading and no scene flags. Each
 * coroutine waits for its server callback, then hands the rows to RefreshUserShopItemSet, or to
 * SetUserWeapon for photos. The action ends in the frame the coroutine finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LegacyNodeCanvas;
using Menu;
using Nordatro;
using Model;
using ShopEngine.UI;

namespace ShopEngine.Task
{
	public class ActionRefresh : ShopActionTask
	{
		public ShopType type;
        private IEnumerator enumerator;

		protected override string info { get { return "Refresh [" + type.ToString() + "]"; } }

		protected override void OnExecute()
		{
            SceneFront.TryShowLoading(true, true);

			switch(type)
			{
			case ShopType.Secret:
				enumerator = RefreshSecret();
				break;
			case ShopType.Photo:
				enumerator = RefreshPhoto();
				break;
			case ShopType.Item:
				enumerator = RefreshItem();
				break;
			case ShopType.Medal:
				enumerator = RefreshMedal();
				break;
			}
		}

		protected override void OnUpdate()
		{
			if(enumerator != null)
			{
				if(!enumerator.MoveNext())
				{
					enumerator = null;
				}
			}

			// This runs in the same frame the coroutine completes, so the overlay is hidden
			// without an extra idle frame.
			if(enumerator == null)
			{
				EndAction();
			}
		}

		protected override void OnStop()
		{
			SceneFront.TryShowLoading(false, true);
		}

		private IEnumerator RefreshSecret()
		{
			UserShopItemSet[] itemSet = null;
			ApiCall.GetUserShopItemSets(ApiCall.ShopId.Secret,
				(UserShopItemSetList data) => itemSet = data.user_shop_item_sets);

			while(itemSet == null) yield return null;

			RefreshUserShopItemSet(itemSet);
        }

		private IEnumerator RefreshPhoto()
		{
			UserWeapon[] userWeapons = null;
			ApiCall.GetUserWeapons((UserWeaponList data) => userWeapons = data.user_weapons);

			while(userWeapons == null) yield return null;

			// The whole weapon dictionary is replaced, so the girl grid refreshes against new
			// UserWeapon entries.
			ShopManager.Data.SetUserWeapon(userWeapons);
			ShopManager.Scroll.GirlGrid.RefreshList();
        }

		private IEnumerator RefreshItem()
		{
			UserShopItemSet[] itemSet = null;
			ApiCall.GetUserShopItemSets(ApiCall.ShopId.Item,
				(UserShopItemSetList data) => itemSet = data.user_shop_item_sets);

			while(itemSet == null) yield return null;

			RefreshUserShopItemSet(itemSet);
        }

		private IEnumerator RefreshMedal()
		{
			UserShopItemSet[] itemSet = null;
			ApiCall.GetUserShopItemSets(ApiCall.ShopId.Medal,
				(UserShopItemSetList data) => itemSet = data.user_shop_item_sets);

			while(itemSet == null) yield return null;

			RefreshUserShopItemSet(itemSet);
        }

		/// <summary>
		/// Shared by the three item shops, this converts rows through ToShopItem and replaces the
		/// item dictionary. It then restamps the load time so sale timers restart from the fresh
		/// values. Finally it refreshes the grid instead of rebuilding it as ActionLoad does.
		/// </summary>
		private void RefreshUserShopItemSet(UserShopItemSet[] itemSet)
		{
			int max = itemSet.Length;
			ShopItem[] shopItems = new ShopItem[max];
			for(int i = 0; i < max; ++i)
			{
				shopItems[i] = ToShopItem(itemSet[i]);
			}

			ShopManager.Data.SetShopItem(shopItems);

			ShopItem.UpdateLoadTime();
			ShopManager.Scroll.ItemGrid.RefreshList();
		}
	}
}
