/*
 * Serializable ApiResponse subclass carrying background and character ids, two character messages,
 * a second character id and received item quantities.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class ReceiveRandomLoginBonusResult : ApiResponse
	{
		public int background_id;

		public int character_id;

		public string character_message1;

		public string character_message2;

		public int ridy_character_id;

		public ItemQuantity[] received_contents;
	}
}
