/*
 * Holds one shop offer, set once in the constructor, plus sale timing measured against a single
 * static load time shared by all items. CurrentTimeLeft subtracts the real seconds elapsed since
 * UpdateLoadTime from the server's remaining time. IsSale combines that timer, the user's balance
 * in the trade currency and the Available flag.
 */
using UnityEngine;
using Menu;

namespace ShopEngine
{
	public class ShopItem
	{
		public ShopItem(
			int itemId, string itemName, string iconName, string description,
			int stockQuantity, int tradeItemId, string tradeItemName, int tradeQuantity,
			float saleTimeLeft, bool available, int sortOrder)
		{
			ItemId = itemId;
			ItemName = itemName;
			IconName = iconName;
			Description = description;

			StockQuantity = stockQuantity;

			TradeItemId = tradeItemId;
			TradeItemName = tradeItemName;
			TradeQuantity = tradeQuantity;

			SaleTimeLeft = saleTimeLeft;
			Available = available;
			SortOrder = sortOrder;
		}

		public static float ItemLoadTime { get; private set; }

		public int ItemId { get; private set; }
		public string ItemName { get; private set; }
		public string IconName { get; private set; }
		public string Description { get; private set; }

		public int StockQuantity { get; private set; }

		public int TradeItemId { get; private set; }
		public string TradeItemName { get; private set; }
		public int TradeQuantity { get; private set; }

		public float SaleTimeLeft { get; private set; }
		public bool Available { get; private set; }
		public int SortOrder { get; private set; }

		public bool IsSale
		{
			get
			{
				if (CurrentTimeLeft == 0f) return false;
				
				// Only these four trade item ids are checked against a balance; any other id goes
				// straight to Available.
				if (TradeItemId == 2000 && UserManager.ruby < TradeQuantity) return false;
				if (TradeItemId == 2001 && UserManager.emerald < TradeQuantity) return false;
				if (TradeItemId == 2002 && UserManager.medal < TradeQuantity) return false;
				if (TradeItemId == 2003 && UserManager.diamond < TradeQuantity) return false;

				return Available;
			}
		}
		public float CurrentTimeLeft
		{
			get
			{
				// A negative SaleTimeLeft marks an offer with no time limit; the -1 returned here
				// passes the zero test in IsSale.
				if(SaleTimeLeft < 0f)
				{
					return -1f;
				}
				// With no load time recorded (after ClearLoadTime), a limited offer counts as
				// expired. Example: SaleTimeLeft 60 with 15 seconds since load gives 45; after 70
				// seconds it clamps to 0.
				if(0 < ItemLoadTime)
				{
					return Mathf.Max(0, SaleTimeLeft - DeltaLoadTime);
				}
				else
				{
					return 0f;
				}
			}
		}
		public float DeltaLoadTime { get { return Time.realtimeSinceStartup - ItemLoadTime; } }

		public bool TradeDiamond { get { return TradeItemId == 2003; } }

		/// <summary>
		/// Call this right after new items are stored, so that every item's countdown starts from
		/// the server values received now.
		/// </summary>
		public static void UpdateLoadTime()
		{
			ItemLoadTime = Time.realtimeSinceStartup;
		}

		public static void ClearLoadTime()
		{
			ItemLoadTime = 0f;
		}
	}
}
