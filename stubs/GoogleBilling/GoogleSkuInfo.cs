// Stands in for the Google billing plug-in's GoogleSkuInfo: a product's store listing.
public class GoogleSkuInfo
{
	public string productId { get; set; }
	public long priceAmountMicros { get; set; }
}
