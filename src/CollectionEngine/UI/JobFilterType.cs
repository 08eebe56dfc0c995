namespace CollectionEngine.UI
{
	/// <summary>
	/// The soul book's filter picked in the job menu's selector: everything, the jobs good with one
	/// element (ids 1 to 5), or those good with one weapon type (ids 1 to 12). The selector's labels
	/// are in this order.
	/// </summary>
	public enum JobFilterType
	{
		ALL,
		ElementFire,
		ElementWater,
		ElementWind,
		ElementBright,
		ElementDark,
		TypeSword,
		TypeLongSword,
		TypeKatana,
		TypeStaff,
		TypeBowgun,
		TypeBallista,
		TypeAxe,
		TypeSpear,
		TypeThrow,
		TypeFist,
		TypeGrimoire,
		TypeScythe,
	}
}
