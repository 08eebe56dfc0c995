using System;

namespace Model
{
	/// <summary>
	/// Response that returns the id of a newly created purchase transaction.
	/// </summary>
	[Serializable]
	public class CreatePurchaseTransactionResult : ApiResponse
	{
		public int transaction_id;
	}
}
