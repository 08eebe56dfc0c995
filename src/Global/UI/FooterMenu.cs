namespace Global.UI
{
	/// <summary>
	/// フッターメニュー; None lights no button.
	/// </summary>
	public enum FooterMenu
	{
		None,
		MyPage,
		Party,
		Supply,
		Guild,
		Repair,
		Lot,
		Log,
	}
}
