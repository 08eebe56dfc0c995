/*
 * Serializable invite serial data: a serial with rewards for the issuer, as an array, and one
 * reward for the user.
 */
using System;

namespace Model
{
	/// <summary>
	/// A reward with item id and name, type, texture, content name and quantity.
	/// </summary>
	[Serializable]
	public class InviteSerialReward
	{
		public int item_id;
		public string item_name;
		public string type;
		public int texture_id;
		public string content_name;
		public int quantity;
	}

	[Serializable]
	public class InviteSerial
	{
		public int id;
		public string name;
		public InviteSerialReward[] issuer_invite_serial_rewards;
		public InviteSerialReward user_invite_serial_reward;
	}
}
