/*
 * One reusable row in the chapter list. The scroll view calls UpdateItem with a row index, which
 * picks that entry from the sorted chapters and shows its optional prefix and its name. Selecting
 * the row writes its chapter id to the state machine.
 */
namespace Memory.UI {
	using Nordatro;
	using Model;
	using UnityEngine;
	using UnityEngine.UI;

	public class ChapterParts : MonoBehaviour, IReuseItem {
		[SerializeField]
		private Text prefix;
		[SerializeField]
		private Text title;

		private int chapterId;

		public void UpdateItem(int count) {
			Setup(MemoryManager.Data.SortChapters[count]);
		}

		public void Setup(UserChapter userChapter) {
			chapterId = userChapter.chapter_id;
			// A null or empty prefix hides the prefix text instead of showing a blank label.
			if (string.IsNullOrEmpty(userChapter.chapter.name_prefix)) {
				prefix.gameObject.SetActive(false);
			}
			else {
				prefix.gameObject.SetActive(true);
				prefix.text = userChapter.chapter.name_prefix;
			}
			title.text = userChapter.chapter.name;
		}

		public void ChapterSelect() {
			// A selection is taken only when none is pending, so a second tap before the state
			// changes is ignored.
			if (MemoryManager.State.ChapterId == 0) {
				MemoryManager.State.ChapterId = chapterId;
			}
		}
	}
}
