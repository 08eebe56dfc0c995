namespace Hospital.Task
{
	/// <summary>
	/// 修理画面のイベントキー: sent through HospitalFSM.SendEvent and matched by ConditionEvent.
	/// </summary>
	public enum EventKey
	{
		Weapons,
		Confirm,
		BedIn,
		Leave,
		Addition,
	}
}
