namespace CollectionEngine.Task
{
	/// <summary>
	/// 図鑑のイベントキー: the member name is sent as the event string (CollectionState.SendEvent)
	/// and matched by EventCondition.
	/// </summary>
	public enum SendKey
	{
		WeaponList,
		JobList,
		Storage,
		Submit,
	}
}
