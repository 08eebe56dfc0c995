/*
 * Quest page ids and a BGM flag; Reset returns every field to zero or false.
 */
namespace QuestEngine
{
	public class PageData
	{
		public int areaId;
		public int dungeonId;
		public int questId;
		public bool keepBgm;

		public void Reset()
		{
			areaId = 0;
			dungeonId = 0;
			questId = 0;
			keepBgm = false;
		}
	}
}
