/*
 * Serializable daily login bonuses grouped into campaigns, returned as a list by
 * DailyLoginBonusGroupList. Both levels hold bonus type, texture and quantity.
 */
using System;

namespace Model
{
	[Serializable]
	public class DailyLoginBonus
	{
		public string bonus_type;
		public int texture_id;
		public int quantity;
		public string date;
		public string status;
	}

	/// <summary>
	/// A group carries a span and its daily_login_bonuses, while each daily entry carries a date
	/// instead.
	/// </summary>
	[Serializable]
	public class DailyLoginBonusGroup
	{
		public string bonus_type;
		public int texture_id;
		public int quantity;
		public string span;
		public string status;
		public DailyLoginBonus[] daily_login_bonuses;
	}

	[Serializable]
	public class DailyLoginBonusGroupList : ApiResponse
	{
		public DailyLoginBonusGroup[] daily_login_bonus_groups;
	}
}
