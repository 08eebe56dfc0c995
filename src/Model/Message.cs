using System;

namespace Model
{
	/// <summary>
	/// Serializable chat message with sender, weapon and job ids, title, body, creation time, type,
	/// PvP and battle links, plus MessageList, the response that also reports reload interval,
	/// area, cheer cost and linked users.
	/// </summary>
	[Serializable]
	public class Message
	{
		public int id;
		public string class_name;
		public int user_id;
		public int weapon_id;
		public int weapon_texture_id;
		public string name;
		public string title_name;
		public string body;
		/// <summary>
		/// created_time is an int timestamp; MessageExtension.TimeInWords reads it as seconds.
		/// </summary>
		public int created_time;
		public string message_gid;
		public string message_type;
		public int pvp_class_id;
		/// <summary>
		/// colored_body is a second text field next to body.
		/// </summary>
		public string colored_body;
		public string recipient_name;
		public int battle_session_id;
		/// <summary>
		/// link_expire_time and linked go with linked_users in MessageList.
		/// </summary>
		public int link_expire_time;
		public int job_texture_id;
		public bool linked;
	}

	[Serializable]
	public class MessageList : ApiResponse
	{
		public int reload_interval;
		public Area area;
		public Message[] messages;
		public int cheer_mp_cost;
		public LinkedUser[] linked_users;
	}
}
