namespace PartyEngine
{
	/// <summary>
	/// What each row of the soul list shows (SoulListUI.ListState): level, class, element, first and
	/// second weapon type, then skill count; the header button steps through them in this order.
	/// </summary>
	public static class SoulList
	{
		public const int ShowDetail = 1;
		public const int ShowParam = 2;
		public const int ShowGradeUp = 3;
		public const int ShowAttachAura = 4;
		public const int ShowSkill = 5;
		public const int ShowSell = 6;
	}
}
