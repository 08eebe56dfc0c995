namespace Nordatro.Sort
{
	/// <summary>
	/// Gem condition filter; the int value picks the button sprite.
	/// </summary>
	public enum MateriaCondition
	{
		All,
		Yes,
		No,
	}
}
