namespace Menu
{
	/// <summary>
	/// Where a weapon's details are shown; the weapon lists of the menus use List.
	/// </summary>
	public enum WeaponDetailType
	{
		List,
	}
}
