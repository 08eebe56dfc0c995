namespace Nordatro.Sort
{
	/// <summary>
	/// Weapon rank filter; the int values equal Weapon.rarity.
	/// </summary>
	public enum Rank
	{
		A = 1,
		AA = 2,
		S = 3,
		SS = 4,
	}
}
