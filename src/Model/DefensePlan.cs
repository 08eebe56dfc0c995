using System;

namespace Model
{
	/// <summary>
	/// Serializable defense plans with id, name and description, plus a list response that also
	/// reports current_defense_plan_id.
	/// </summary>
	[Serializable]
	public class DefensePlan
	{
		public int id;
		public string name;
		public string description;
	}

	[Serializable]
	public class DefensePlanList : ApiResponse
	{
		public int current_defense_plan_id;
		public DefensePlan[] defense_plans;
	}
}
