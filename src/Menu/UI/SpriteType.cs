namespace Menu.UI
{
	/// <summary>
	/// Index of the item button's sprite: Use for an item that is consumed, Generate for one that is
	/// crafted from materials.
	/// </summary>
	public enum SpriteType
	{
		Use,
		Generate,
	}
}
