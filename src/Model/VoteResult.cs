/*
 * Serializable ApiResponse subclass with two result messages, two ticket quantities and the
 * updated vote count.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class VoteResult : ApiResponse
	{
		public string result_message1;

		public string result_message2;

		public ItemQuantity ticket1_quantity;

		public ItemQuantity ticket2_quantity;

		public VoteCount vote_count;
	}
}
