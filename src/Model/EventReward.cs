/*
 * Serializable record of a reward's content type, texture id, name and quantity.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class EventReward
	{
		public string content_type;

		public int texture_id;

		public string content_name;

		public int quantity;
	}
}
