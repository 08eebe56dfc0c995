/*
 * Medal shop controller that owns four views and switches between them by name, keeping
 * CurrentView on the view shown and SelectedItem on the item being exchanged. Opening the shop
 * hides every view, shows Top and fetches the shop data; the response stores the weapon and item
 * lists and starts a coroutine that loads the banner texture into the top view. Closing hides the
 * container and cleans up the weapon list.
 */
namespace MedalShopEngine
{
	using Nordatro;
	using Model;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	public class MedalShopScene : SingletonMonoBehaviour<MedalShopScene>
	{
		[SerializeField]
		private GameObject container;
		[SerializeField]
		private TopView topView;
		[SerializeField]
		private WeaponListView weaponListView;
		[SerializeField]
		private ExchangeConfirmView exchangeConfirmView;
		[SerializeField]
		private ExchangeDoneView exchangeDoneView;
		[SerializeField]
		private UILabel titleLabel;
		[SerializeField]
		private GameObject backButton;
		[SerializeField]
		private GameObject closeButton;
		private MedalShopItem[] weaponShopItems;
		private MedalShopItem[] itemShopItems;
		public IView CurrentView
		{
			get;
			set;
		}

		public MedalShopItem SelectedItem
		{
			get;
			set;
		}

		public MedalShopItem[] WeaponShopItems
		{
			get
			{
				return this.weaponShopItems;
			}
		}

		public MedalShopItem[] ItemShopItems
		{
			get
			{
				return this.itemShopItems;
			}
		}

		private void Start()
		{
			// Starts closed; SetMedalShop opens it.
			this.SetEnable(false);
		}

		public void SetMedalShop()
		{
			this.SetEnable(true);
			this.topView.Hide();
			this.weaponListView.Hide();
			this.exchangeConfirmView.Hide();
			this.exchangeDoneView.Hide();
			// SwitchView hides CurrentView first, so it must hold a view before the call.
			this.CurrentView = this.topView;
			this.SwitchView("Top");
			ApiCall.GetMedalShop(new Action<MedalShop>(this.SetupShop));
		}

		public void UpdateMedalShop()
		{
			this.weaponListView.CleanUp();
			ApiCall.GetMedalShop(new Action<MedalShop>(this.SetupShop));
		}

		public void SetEnable(bool value)
		{
			this.container.SetActive(value);
			if (!value)
			{
				this.weaponListView.CleanUp();
			}
		}

		private void SetupShop(MedalShop shop)
		{
			base.StartCoroutine(this.SetupBanner(shop.banner.image_url));
			this.weaponShopItems = shop.weapon_medal_shop_items;
			this.itemShopItems = shop.item_medal_shop_items;
		}

		public void SetTitle(string title)
		{
			this.titleLabel.text = title;
		}

		public void ShowBackButton(bool value)
		{
			this.backButton.SetActive(value);
		}

		public void SwitchView(string name)
		{
			// Hides the old view before choosing the new one; a name not listed keeps the current
			// view and shows it again. Top, WeaponList and ItemList clear SelectedItem, while the
			// exchange views keep it.
			this.CurrentView.Hide();
			switch (name)
			{
			case "Top":
				this.CurrentView = this.topView;
				this.SelectedItem = null;
				break;
			case "WeaponList":
				this.CurrentView = this.weaponListView;
				this.SelectedItem = null;
				break;
			case "ItemList":
				this.SelectedItem = null;
				break;
			case "ExchangeConfirm":
				this.CurrentView = this.exchangeConfirmView;
				break;
			case "ExchangeDone":
				this.CurrentView = this.exchangeDoneView;
				break;
			}
			this.CurrentView.Show();
		}

		public void SwitchToListView()
		{
			// Only the Weapon content type switches views; other types leave the current view as
			// it is.
			if (this.SelectedItem.content_type == "Weapon")
			{
				this.SwitchView("WeaponList");
			}
		}

		private IEnumerator SetupBanner(string url)
		{
			bool isLoad = true;
			// The download callback sets isLoad to false, which ends the wait loop; the coroutine
			// only waits and yields no result.
			AssetLoad.Downloader.TextureLoad(url, delegate(Texture2D tex)
			{
				this.topView.SetBannerTexture(tex);
				isLoad = false;
			});
			while (isLoad)
			{
				yield return null;
			}
			yield break;
		}
	}
}
