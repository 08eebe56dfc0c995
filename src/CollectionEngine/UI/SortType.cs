namespace CollectionEngine.UI
{
	/// <summary>
	/// The button pressed in a sort menu: None while the menu is open, Close to shut it, Number or
	/// Rank to order the list, or one element (Fire 1 .. Dark 5) to filter the weapons.
	/// </summary>
	public enum SortType
	{
		None,
		Close,
		Number,
		Rank,
		Fire,
		Water,
		Wind,
		Bright,
		Dark,
	}
}
