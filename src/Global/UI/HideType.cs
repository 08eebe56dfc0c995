namespace Global.UI
{
	/// <summary>
	/// グローバルUI非表示の種類: Header keeps only the header shown, Wide hides the header too.
	/// </summary>
	public enum HideType
	{
		Header,
		Wide,
	}
}
