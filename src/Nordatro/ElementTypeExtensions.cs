namespace Nordatro
{
	/// <summary>
	/// 属性の相性. Fire beats Wind, Wind beats Water, Water beats Fire; Light and Dark beat each
	/// other; None and Physics have no strong or weak element (None is returned).
	/// </summary>
	public static class ElementTypeExtensions
	{
		/// <summary>The element this one loses to.</summary>
		public static ElementType WeakType(this ElementType type)
		{
			switch (type)
			{
				case ElementType.Fire: return ElementType.Water;
				case ElementType.Water: return ElementType.Wind;
				case ElementType.Wind: return ElementType.Fire;
				case ElementType.Light: return ElementType.Dark;
				case ElementType.Dark: return ElementType.Light;
				default: return ElementType.None;
			}
		}

		/// <summary>The element this one wins against.</summary>
		public static ElementType StrongType(this ElementType type)
		{
			switch (type)
			{
				case ElementType.Fire: return ElementType.Wind;
				case ElementType.Water: return ElementType.Fire;
				case ElementType.Wind: return ElementType.Water;
				case ElementType.Light: return ElementType.Dark;
				case ElementType.Dark: return ElementType.Light;
				default: return ElementType.None;
			}
		}
	}
}
