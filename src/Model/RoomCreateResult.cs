/*
 * Serializable ApiResponse subclass with the created room and its stamps.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class RoomCreateResult : ApiResponse
	{
		public Room room;

		public Stamp[] stamps;
	}
}
