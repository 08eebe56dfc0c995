namespace Global.UI
{
	/// <summary>
	/// ヘッダーのシーン名; the lower-cased name picks the label texture "btn_text_header_&lt;name&gt;".
	/// </summary>
	public enum HeaderLabel
	{
		Home,
		Party,
		Supply,
		Guild,
		Repair,
		Enhance,
		Modify,
		Shop,
		Present,
		Story,
		Info,
		Conf,
		PvP,
	}
}
