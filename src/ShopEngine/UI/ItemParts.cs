/*
 * Renders one shop item card and starts its trade. Setup fills the texts and icons, uses sentinel
 * values to hide sections, and starts a countdown coroutine that Update steps once per frame. When
 * the countdown runs out, the card is greyed through EnableSale(false). OnTrade stores the item on
 * ShopManager.Data and raises a state event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace ShopEngine.UI
{
	public class ItemParts : MonoBehaviour
	{
		[SerializeField]
		private UIDragCamera dragCamera;
		[SerializeField]
		private GameObject blackFilter;
		[SerializeField]
		private GameObject stockBase;
		[SerializeField]
		private GameObject timerBase;
		[SerializeField]
		private GameObject tradeItem;
		[SerializeField]
		private Global.UI.ButtonEvent buttonEvent;
		[SerializeField]
		private Image buttonImage;
		[SerializeField]
		private Image shopItemIcon;
		[SerializeField]
		private Image tradeItemIcon;
		[SerializeField]
		private Text shopItemName;
		[SerializeField]
		private Text description;
		[SerializeField]
		private Text tradeQuantity;
		[SerializeField]
		private Text stockQuantity;
		[SerializeField]
		private Text timeLeftCount;
		[SerializeField]
		private Sprite itemButtonSprite;
		[SerializeField]
		private Sprite girlButtonSprite;

		private ShopItem itemData;
		private System.Collections.IEnumerator timerUpdate;

		public ShopItem Item { get { return itemData; } }

		private void Update()
		{
			if (timerUpdate != null && !timerUpdate.MoveNext()) timerUpdate = null;
		}

		public void Setup(ShopItem shopItem, UIDraggableCamera draggable = null)
		{
			itemData = shopItem;
			// A null draggable, as passed by ItemGrid.RefreshList, keeps the drag camera that was
			// set when the card was created.
			if (draggable != null) dragCamera.draggableCamera = draggable;
			shopItemName.text = shopItem.ItemName;
			description.text = shopItem.Description;
			shopItemIcon.enabled = true;
			shopItemIcon.sprite = ShopManager.Asset.ItemIcon(shopItem.IconName);
			if (shopItemIcon.sprite == null) shopItemIcon.enabled = false;
			else shopItemIcon.SetNativeSize();
			// A zero or negative TradeItemId, a negative StockQuantity and a negative SaleTimeLeft
			// each hide their section. Every Setup call replaces or clears the timer coroutine.
			if (0 < shopItem.TradeItemId)
			{
				tradeItem.SetActive(true);
				tradeQuantity.text = shopItem.TradeQuantity.ToString();
				tradeItemIcon.sprite = AssetLoad.ItemIcon.GetIcon(shopItem.TradeItemId);
				tradeItemIcon.SetNativeSize();
			}
			else tradeItem.SetActive(false);
			if (0 <= shopItem.StockQuantity)
			{
				stockBase.SetActive(true);
				stockQuantity.text = shopItem.StockQuantity.ToString();
			}
			else stockBase.SetActive(false);
			if (0f <= shopItem.SaleTimeLeft)
			{
				timerBase.SetActive(true);
				timerUpdate = TimerUpdate();
			}
			else
			{
				timerBase.SetActive(false);
				timerUpdate = null;
			}

			// ItemId 0 marks the photo entry: it gets the girl button sprite, and OnTrade opens
			// the photo shop for it.
			if (shopItem.ItemId == 0) buttonImage.sprite = girlButtonSprite;
			else buttonImage.sprite = itemButtonSprite;
			buttonImage.SetNativeSize();
			EnableSale(shopItem.IsSale);
		}

		private void EnableSale(bool isSale)
		{
			blackFilter.SetActive(!isSale);
			buttonEvent.SetTaboo(!isSale);
		}

		/// <summary>
		/// Redraws only when the whole-second value changes; for example, 65.7 left shows 65
		/// seconds until the time drops below 65. A start below 1 second truncates to 0, so the
		/// loop is skipped and the sale is disabled at once.
		/// </summary>
		private System.Collections.IEnumerator TimerUpdate()
		{
			int timer = -1;
			int current = (int)itemData.CurrentTimeLeft;
			while (0f < current)
			{
				if (timer != current)
				{
					timer = current;
					timeLeftCount.text = System.TimeSpan.FromSeconds(timer).ToStringView();
				}
				yield return null;
				current = (int)itemData.CurrentTimeLeft;
			}
			timeLeftCount.text = System.TimeSpan.FromSeconds(0).ToStringView();
			EnableSale(false);
		}

		public void OnTrade()
		{
			if (itemData.ItemId == 0)
			{
				ShopManager.State.SendEvent(Task.SendKey.PhotoShop);
			}
			else
			{
				// The item is stored first so it is already set when the Trade event is sent.
				ShopManager.Data.TradeItem = this.itemData;
				ShopManager.State.SendEvent(Task.SendKey.Trade);
			}
		}
	}
}
