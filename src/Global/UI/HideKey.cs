namespace Global.UI
{
	/// <summary>
	/// グローバルUI非表示キー: the screen that asked Manager.SetHideGlobal to hide the global
	/// menus; each releases its own key with ResetHideKey.
	/// </summary>
	public enum HideKey
	{
		Option,
		Status,
		Poll,
		MateriaFusion,
		WarRoomMatch,
	}
}
