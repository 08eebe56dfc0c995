/*
 * A quest counts as special only when type equals "special" exactly.
 */
using Model;
using Nordatro;

public static class QuestExtensions
{
	/// <summary>高難度クエストか</summary>
	public static bool IsSpecial(this Quest quest)
	{
		return quest.type == "special";
	}
}
