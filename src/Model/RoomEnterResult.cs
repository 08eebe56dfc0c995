/*
 * Serializable ApiResponse subclass with the entered room and its stamps.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class RoomEnterResult : ApiResponse
	{
		public Room room;

		public Stamp[] stamps;
	}
}
