/*
 * Shop send keys, the four shop kinds, and the two kinds of data a trade can carry.
 */
namespace ShopEngine.Task
{
	public enum SendKey
	{
		SecretShop,
		PhotoShop,
		ItemShop,
		MedalShop,
		Trade,
		Cancel,
		Shop,
	}

	public enum ShopType
	{
		Medal,
		Item,
		Secret,
		Photo,
	}

	public enum TradeType
	{
		ItemData,
		PhotoData,
	}
}
