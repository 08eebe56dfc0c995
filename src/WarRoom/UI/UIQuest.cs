/*
 * Fills the quest list for one area: it looks up the user's area by id for the area selector, then
 * resets the reuse scroll and sizes it to the number of user quests.
 */
using UnityEngine;
using Model;
using DG.Tweening;
using Nordatro;


namespace WarRoom.UI
{
	/// <summary>
	/// クエスト一覧
	/// </summary>
	public class UIQuest : MonoBehaviour
	{
		[SerializeField] private AreaSelect areaSelect = null;
		[SerializeField] private ReuseScroll reuseScroll = null;

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void Setup(int areaId)
		{

			var userAreas = WarRoomManager.Data.UserAreas;

			var userArea = userAreas.FindData((ua) => ua.area_id == areaId);
			areaSelect.Setup(userArea);

			var count = WarRoomManager.Data.UserQuests.Length;
			reuseScroll.InitPanel();
			reuseScroll.Setup(count);
		}

	}
}
