namespace Nordatro.Sort
{
	/// <summary>
	/// Gem type filter, matched against Material.parameter_type; None is no filter.
	/// </summary>
	public enum MateriaType
	{
		None,
		Attack,
		Defense,
		HP,
		Speed,
		Bonus,
		Special,
	}
}
