/*
 * Compares the room owner's id with UserManager.UserId. A room without an owner_user is never
 * owned.
 */
using Model;
using Nordatro;
using Menu;

public static class RoomExtensions
{
	public static bool IsOwner(this Room room)
	{
		return null != room.owner_user && room.owner_user.id == UserManager.UserId;
	}
}
