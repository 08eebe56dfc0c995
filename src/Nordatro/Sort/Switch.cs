namespace Nordatro.Sort
{
	/// <summary>
	/// Three-state filter: None ignores the field, On and Off select by it.
	/// </summary>
	public enum Switch
	{
		None,
		On,
		Off,
	}
}
