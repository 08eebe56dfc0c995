namespace Blacksmith
{
	/// <summary>
	/// 鍛冶屋の作業: 強化 (Reinforce) or 改造 (Remodel); None when no work was asked for on opening.
	/// </summary>
	public enum WorkType
	{
		None,
		Reinforce,
		Remodel,
	}
}
