/*
 * One story quest entry in a scroll list. Setup creates the parts view on first use, remembers the
 * quest id and points the click handler at SelectQuest, which stores that id as the selected
 * quest.
 */
using Nordatro;
using UnityEngine;

namespace QuestEngine.UI
{
	public class StoryQuest : MonoBehaviour
	{
		[SerializeField] Prefab prefab;
		[SerializeField] QuestParts parts;

		int questId;

		public void Setup(Model.UserQuest userQuest, UIScrollView scrollView)
		{
			CreatePrefab();

			questId = userQuest.quest_id;
			parts.onClick = SelectQuest;
			parts.Setup(userQuest);
			parts.SetScrollView(scrollView);
		}

		void CreatePrefab()
		{
			// The clone is made only once; later Setup calls reuse the same parts.
			if (parts == null)
			{
				var obj = prefab.CloneAsChildren(transform, CloneMode.FollowParent);
				var rect = obj.GetComponent<RectTransform>();
				rect.localScale = Vector3.one;
				rect.anchoredPosition3D = Vector3.zero;
				parts = obj.GetComponent<QuestParts>();
			}
		}

		void SelectQuest()
		{
			QuestScene.State.QuestId = questId;
		}
	}
}
