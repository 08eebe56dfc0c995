/*
 * Base class for shop actions, with helpers shared by several of them: switching between the item
 * and photo grids, converting server rows to ShopItem, and copying balances from buy results.
 */
using LegacyNodeCanvas;
using ShopEngine.UI;
using Nordatro;
using Model;
using Menu;

namespace ShopEngine.Task
{
	[Category("ShopEngine")]
	public abstract class ShopActionTask : ActionTask
	{
		protected void ActiveItemList()
		{
			string name = ShopManager.Instance.PathName;
			ShopManager.UI.SetPathName(name);
			ShopManager.Drag.EnableDrag(true);
			ShopManager.Scroll.EnbaleCamera(true);
			ShopManager.Scroll.ItemGrid.SetActive(true);
			ShopManager.Scroll.GirlGrid.SetActive(false);
		}

		protected void ActivePhotoList()
		{
			ShopManager.Scroll.ItemGrid.SetActive(false);
			ShopManager.Scroll.GirlGrid.SetActive(true);
		}

		protected ShopItem ToShopItem(UserShopItemSet userShopImteSet)
		{
			var shopItemSet = userShopImteSet.shop_item_set;

			// -1 marks unlimited stock; only sets with a buy limit take the server's remaining
			// count.
			int restCount = -1;
			if(shopItemSet.has_buy_limit)
			{
				restCount = userShopImteSet.rest_count;
			}

			// -1 marks no time limit, and ShopItem.CurrentTimeLeft passes it through unchanged.
			float timeLeft = -1f;
			if(shopItemSet.time_limited)
			{
				timeLeft = shopItemSet.time_left;
			}

			// The currency item's id and name become the trade item, the price becomes the trade
			// quantity, and Available is the inverse of limit_over.
			return new ShopItem(
				shopItemSet.id,
				shopItemSet.name,
				"item_" + shopItemSet.texture_id,
				shopItemSet.description,
				restCount,
				shopItemSet.currency_item.id,
				shopItemSet.currency_item.name,
				shopItemSet.price,
				timeLeft,
				!userShopImteSet.limit_over,
				shopItemSet.sort_order
			);
		}

		/// <summary>
		/// Balances change only on success. On error, UserManager is untouched and the caller shows
		/// error_message.
		/// </summary>
		protected bool ResultUpdate(BuyResult result)
		{
			if(string.IsNullOrEmpty(result.error_reason))
			{
				UserManager.ruby = result.ruby_amount;
				UserManager.emerald = result.emerald_amount;
				UserManager.medal = result.medal_amount;
				UserManager.diamond = result.diamond_amount;
				return true;
			}
			return false;
		}

		protected bool ResultUpdate(BuyPictureResult result)
		{
			if(string.IsNullOrEmpty(result.error_reason))
			{
				UserManager.ruby = result.ruby_amount;
				return true;
			}
			return false;
		}
	}
}
