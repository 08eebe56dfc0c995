namespace Hospital
{
	/// <summary>
	/// 修理画面の並び順: lowest HP rate first, or lowest LP rate first. HpRate is the default.
	/// </summary>
	public enum WeaponSort
	{
		HpRate,
		LpRate,
	}
}
