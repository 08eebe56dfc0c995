// Stands in for the Google billing plug-in's GoogleIAB: a store where nothing is ever paid; only a test may put an owned purchase in.
using System.Collections.Generic;
using System.Linq;

public static class GoogleIAB
{
	/// <summary>The store's answer to a purchase here: the user cancelled.</summary>
	public const int UserCancelled = -1005;

	static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

	/// <summary>For tests only: makes the store report this purchase as owned and not yet consumed.</summary>
	public static void AddTestPurchase(GooglePurchase purchase)
	{
		owned.Add(purchase);
	}

	public static void init(string publicKey)
	{
		GoogleIABManager.BillingSupported();
	}

	/// <summary>The owned purchases among the asked products (none unless a test added some), and no listings.</summary>
	public static void queryInventory(string[] skus)
	{
		var found = owned.Where(p => skus.Contains(p.productId)).ToList();
		GoogleIABManager.QueryInventorySucceeded(found, new List<GoogleSkuInfo>());
	}

	/// <summary>Nothing is bought: the purchase ends as cancelled by the user.</summary>
	public static void purchaseProduct(string sku, string developerPayload)
	{
		GoogleIABManager.PurchaseFailed("User canceled.", UserCancelled);
	}

	public static void consumeProduct(string sku)
	{
		var purchase = owned.FirstOrDefault(p => p.productId == sku);
		if (purchase == null)
		{
			GoogleIABManager.ConsumeFailed("Item not owned: " + sku);
			return;
		}
		owned.Remove(purchase);
		GoogleIABManager.ConsumeSucceeded(purchase);
	}

	public static void unbindService() { }
}
