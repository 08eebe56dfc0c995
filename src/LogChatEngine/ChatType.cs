namespace LogChatEngine
{
	/// <summary>
	/// The chat channel shown. Standby (0) means the chat is closed; the other values are saved in
	/// GameData.SelectChatType, so a saved value above zero is a channel tab. World2 and World3 are
	/// the second and third world channels that ActionMessage posts to.
	/// </summary>
	public enum ChatType
	{
		Standby,
		World,
		Area,
		Guild,
		Spell,
		Notice,
		Question,
		World2,
		World3,
	}
}
