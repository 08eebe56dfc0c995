namespace GachaEngine
{
	/// <summary>
	/// The plan of a draw. The single plans take the server's Gacha.plan_type value (cast from the
	/// int, in the order of the plan menu buttons); ticket and sequential plans are chosen by the
	/// client.
	/// </summary>
	public enum GachaPlanType
	{
		None = 0,
		SingleDestroy = 1,
		SingleSword = 2,
		SingleMagic = 3,
		SingleBalance = 4,
		SingleTicket,
		Sequential,
		MultiTicket,
	}
}
