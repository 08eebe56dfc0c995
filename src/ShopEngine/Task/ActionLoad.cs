using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LegacyNodeCanvas;
using Nordatro;
using Model;
using Menu;
using ShopEngine.UI;

namespace ShopEngine.Task
{
	/// <summary>
	/// This state-machine action loads one shop type's data and views while the loading overlay is
	/// shown. OnExecute picks a coroutine by type, and OnUpdate steps it by hand, one MoveNext per
	/// frame. When the coroutine finishes, the scene is marked ready. The action ends only after
	/// the scene is also enabled. Each loader returns early when earlier data is still cached.
	/// Otherwise it requests the list from the server, loads assets meanwhile, converts the rows to
	/// ShopItems, stamps the load time and builds the grid.
	/// </summary>
	public class ActionLoad : ShopActionTask
	{
		public ShopType type;

		private IEnumerator enumerator;

		protected override string info { get { return "Load [" + type + "]"; } }

		/// <summary>
		/// The frame rate is set to 30 for the load and to 20 again in OnStop.
		/// </summary>
		protected override void OnExecute()
		{
            Setting.SetFPS(30);
			SceneFront.TryShowLoading(true, true);

			switch(type)
			{
			case ShopType.Secret:
				enumerator = LoadSecret();
				break;
			case ShopType.Photo:
				enumerator = LoadPhoto();
				break;
			case ShopType.Item:
				enumerator = LoadItem();
				break;
			case ShopType.Medal:
				enumerator = LoadMedal();
				break;
			}
		}

		protected override void OnUpdate()
		{
			if(enumerator != null)
			{
				if(!enumerator.MoveNext())
				{
					ShopManager.Scene.LoadFinish();
					enumerator = null;
				}
			}

			// The loading overlay stays up until both the data and the scene root are enabled,
			// because OnStop is what hides it.
			if(enumerator == null && ShopManager.Scene.IsEnable)
			{
				EndAction();
			}
		}

		protected override void OnStop()
		{
			Setting.SetFPS(20);
			SceneFront.TryShowLoading(false, true);
		}

		private IEnumerator LoadSecret()
		{
			// ShopData.Clear, run by the wait task, nulls this dictionary, so a non-null value
			// means the shop was already loaded this visit and only the camera needs resetting.
			if(ShopManager.Data.ShopItems != null)
			{
				ShopManager.Scroll.ResetCamera();
				yield break;
			}

            UserShopItemSet[] itemSet = null;
			// The request starts first and its callback fills itemSet, so the asset load below
			// overlaps the server round trip.
			ApiCall.GetUserShopItemSets(ApiCall.ShopId.Secret,
				(UserShopItemSetList data) => { itemSet = data.user_shop_item_sets; }
			);

			// Only the secret shop passes true here; Item and Medal pass false.
			var assetLoad = ShopManager.Asset.LoadShopAsset(true);
			while(assetLoad.MoveNext()) yield return null;

			while(itemSet == null) yield return null;

			int max = itemSet.Length;
			ShopItem[] shopItems = new ShopItem[max];
			for(int i = 0; i < max; ++i)
			{
				shopItems[i] = ToShopItem(itemSet[i]);
			}

			ShopManager.Data.SetShopItem(shopItems);

			// The load time is stamped after SetShopItem, so sale countdowns start from the moment
			// the items are stored.
			ShopItem.UpdateLoadTime();
			ShopManager.Scroll.ItemGrid.MakeList();
			ShopManager.Scroll.ResetCamera();
        }

		private IEnumerator LoadPhoto()
		{
			ShopManager.Scroll.ResetCamera();

			// Photo mode caches user weapons instead of shop items and loads no shop assets here.
			// ActionShow loads its weapon assets.
			if(ShopManager.Data.UserWeapons != null)
			{
				ShopManager.Scroll.ResetCamera();
                yield break;
			}

			UserWeapon[] userWeapons = null;
			ApiCall.GetUserWeapons(
				(UserWeaponList data) => userWeapons = data.user_weapons
			);

			while(userWeapons == null) yield return null;

			ShopManager.Data.SetUserWeapon(userWeapons);
			ShopManager.Scroll.GirlGrid.MakeList();
			ShopManager.Scroll.ResetCamera();
        }

		private IEnumerator LoadItem()
		{
			if(ShopManager.Data.ShopItems != null)
			{
				ShopManager.Scroll.ResetCamera();
				yield break;
			}

			UserShopItemSet[] itemSet = null;
			ApiCall.GetUserShopItemSets(ApiCall.ShopId.Item,
				(UserShopItemSetList data) => itemSet = data.user_shop_item_sets);

			var assetLoad = ShopManager.Asset.LoadShopAsset(false);
			while(assetLoad.MoveNext()) yield return null;

			while(itemSet == null) yield return null;

			int max = itemSet.Length;
			ShopItem[] shopItems = new ShopItem[max];
			for(int i = 0; i < max; ++i)
			{
				shopItems[i] = ToShopItem(itemSet[i]);
			}

			ShopManager.Data.SetShopItem(shopItems);

			ShopItem.UpdateLoadTime();
			ShopManager.Scroll.ItemGrid.MakeList();
			ShopManager.Scroll.ResetCamera();
        }

		private IEnumerator LoadMedal()
		{
			if(ShopManager.Data.ShopItems != null)
			{
				ShopManager.Scroll.ResetCamera();
                yield break;
			}

			UserShopItemSet[] itemSet = null;
			ApiCall.GetUserShopItemSets(ApiCall.ShopId.Medal,
				(UserShopItemSetList data) => itemSet = data.user_shop_item_sets);

			var assetLoad = ShopManager.Asset.LoadShopAsset(false);
			while(assetLoad.MoveNext()) yield return null;

			while(itemSet == null) yield return null;

			int max = itemSet.Length;
			ShopItem[] shopItems = new ShopItem[max];
			for(int i = 0; i < max; ++i)
			{
				shopItems[i] = ToShopItem(itemSet[i]);
			}

			ShopManager.Data.SetShopItem(shopItems);

			ShopItem.UpdateLoadTime();
			ShopManager.Scroll.ItemGrid.MakeList();
			ShopManager.Scroll.ResetCamera();
        }
    }
}
