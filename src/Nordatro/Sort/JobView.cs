namespace Nordatro.Sort
{
	/// <summary>
	/// What the character list shows under each character. The values up to Last are in display
	/// order, the order Next cycles through; NoConditions stands outside the cycle.
	/// </summary>
	public enum JobView
	{
		None,
		Level,
		Class,
		Element,
		Type1,
		Type2,
		Skill,
		Name,
		Last,
		NoConditions,
	}
}
