namespace GachaEngine
{
	/// <summary>
	/// Single draw or sequential (multi) draw of a gacha group.
	/// </summary>
	public enum GachaDrawType
	{
		None,
		Single,
		Multi,
	}
}
