/*
 * Serializable User subclass adding a stamp texture id and a guild membership flag.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class RoomUser : User
	{
		public int stamp_texture_id;

		public bool is_guild_member;
	}
}
