namespace Nordatro.Sort
{
	/// <summary>
	/// Weapon type filter; the int values equal Weapon.weapon_type_id, None is no filter.
	/// </summary>
	public enum WeaponType
	{
		None = 0,
		LongSword = 1,
		LargeSword = 2,
		Sword = 3,
		Staff = 4,
		Bow = 5,
		LongBow = 6,
		Axe = 7,
		Spear = 8,
		Throwing = 9,
		Wrestling = 10,
		Grimoire = 11,
	}
}
