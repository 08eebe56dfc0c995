/*
 * Value holder for a purchasable diamond product: its id, store product id, display name, price
 * and quantity. The constructor sets them all, and they are exposed only through read-only
 * properties.
 */
using UnityEngine;

namespace PurchaseEngine
{
	public class Diamond {

		private int id;
		private string productId;
		private string name;
		private int price;
		private int quantity;

		public Diamond(int id, string productId, string name, int price, int quantity)
		{
			this.id = id;
			this.productId = productId;
			this.name = name;
			this.price = price;
			this.quantity = quantity;
		}

		public int Id
		{
			get {
				return id;
			}
		}

		public string ProductId
		{
			get {
				return productId;
			}
		}

		public string Name
		{
			get {
				return name;
			}
		}

		public int Price
		{
			get {
				return price;
			}
		}

		public int Quantity
		{
			get {
				return quantity;
			}
		}
	}
}
