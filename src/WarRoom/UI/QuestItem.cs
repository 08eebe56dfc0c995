/*
 * Fills a reusable list row with the quest at the given index of WarRoomManager.Data.UserQuests. A
 * click records that quest as the selected one in shared state.
 */
namespace WarRoom.UI
{
	using Extensions;
	using UnityEngine;

	public class QuestItem : MonoBehaviour, Nordatro.IReuseItem
	{
		#region 編集用フィールド

		[SerializeField]
		private QuestEngine.UI.QuestParts parts;

		[SerializeField]
		private UIScrollView scrollView;

		#endregion

		#region プライベートフィールド

		private int questId;
		#endregion

		public void UpdateItem(int count)
		{
			var quest = WarRoomManager.Data.UserQuests[count];
			this.questId = quest.quest_id;

			this.parts.onClick = this.QuestSelect;
			this.parts.Setup(quest);
			this.parts.SetScrollView(this.scrollView);
		}

		public void QuestSelect()
		{
			// Once a positive quest ID is set, further clicks are ignored until the state's
			// QuestId goes back to 0 or below.
			if (0 < WarRoomManager.State.QuestId)
			{
				return;
			}

			// ここで選択クエストを作る
			WarRoomManager.State.QuestId = this.questId;
		}
	}
}
