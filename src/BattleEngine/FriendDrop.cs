/*
 * Holds either a dropped item or a dropped weapon, depending on which constructor is used. The
 * other property stays null, and the parameterless constructor leaves both null.
 */
namespace BattleEngine
{
	public class FriendDrop
	{
		public FriendDrop ( ResultDropItem item )
		{
			this.Item = item;
		}

		public FriendDrop ( ResultDropWeapon weapon )
		{
			this.Weapon = weapon;
		}

		public FriendDrop () { }

		public ResultDropItem           Item               { get; private set; }
		public ResultDropWeapon         Weapon             { get; private set; }
	}
}
