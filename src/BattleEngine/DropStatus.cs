namespace BattleEngine
{
	/// <summary>
	/// ドロップ武器の状態 (ResultDropWeapon.Status)
	/// </summary>
	public enum DropStatus
	{
		None,
		New,
		Reinforce,
		Maximum,
	}
}
