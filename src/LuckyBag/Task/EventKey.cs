namespace LuckyBag.Task
{
	/// <summary>
	/// Event values for ConditionEvent; one per state of the lucky bag graph.
	/// </summary>
	public enum EventKey
	{
		Standby,
		Load,
		Show,
	}
}
