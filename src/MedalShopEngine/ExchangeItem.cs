/*
 * Shows one medal shop entry with its name, description, price and an item_<id> sprite. Its
 * exchange button is enabled only while the user's medal count is at least the price.
 */
using UnityEngine;
using Model;
using Menu;

namespace MedalShopEngine
{
	public class ExchangeItem : MonoBehaviour
	{
		[SerializeField]
		private UILabel nameLabel;

		[SerializeField]
		private UILabel descriptionLabel;

		[SerializeField]
		private UILabel priceLabel;

		[SerializeField]
		private UISprite itemSprite;

		[SerializeField]
		private UIButton exchangeButton;

		public MedalShopItem ShopItem { get; set; }

		public void Setup(MedalShopItem shopItem)
		{
			Model.Item item = shopItem.item;
			// With no item, the labels stay as they were and ShopItem keeps its previous value.
			if (item == null)
			{
				return;
			}

			this.nameLabel.text = item.name;
			this.descriptionLabel.text = item.description;
			this.priceLabel.text = shopItem.price.ToString();
			this.itemSprite.spriteName = string.Format("item_{0}", item.id);

			this.ShopItem = shopItem;
		}

		public void CheckItemPrice()
		{
			this.exchangeButton.isEnabled = this.ShopItem.price <= UserManager.medal;
		}
	}
}
