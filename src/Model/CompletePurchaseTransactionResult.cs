using System;

namespace Model
{
	/// <summary>
	/// Purchase completion response that adds no fields, so only the inherited error fields and
	/// notices come back.
	/// </summary>
	[Serializable]
	public class CompletePurchaseTransactionResult : ApiResponse
	{
	}
}
