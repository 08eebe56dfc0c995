// Stands in for the Google billing plug-in's GooglePurchase: one owned product as the store reports it.
public class GooglePurchase
{
	public string productId { get; set; }
	public string orderId { get; set; }
	public string developerPayload { get; set; }
	public string originalJson { get; set; }
	public string signature { get; set; }

	public override string ToString()
	{
		return string.Format("<GooglePurchase> productId: {0}, orderId: {1}, developerPayload: {2}", productId, orderId, developerPayload);
	}
}
