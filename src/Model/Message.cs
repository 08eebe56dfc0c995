using System;

namespace Model
{
	/// <summary>
	/// Chat message. created_time is Unix seconds and feeds TimeInWords.
	/// </summary>
	[Serializable]
	public class Message
	{
		public int id;
		public string class_name;
		public int user_id;
		public int weapon_id;
		public string name;
		public string title_name;
		public string body;
		public int created_time;
		public string message_gid;
		public string message_type;
		public int pvp_class_id;
	}

	/// <summary>
	/// reload_interval comes from the server.
	/// </summary>
	[Serializable]
	public class MessageList : ApiResponse
	{
		public int reload_interval;
		public Area area;
		public Message[] messages;
	}
}
