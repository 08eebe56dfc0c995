/*
 * Shows the scenario list for the selected chapter, like the chapter action one level down. It
 * rebuilds the sorted scenarios from the chapter id, shows the chapter name in the menu and fills
 * the scenario list. SelectChapter must run before Setup.
 */
namespace Memory.Task {
	public class ActionScenario : MemoryActionTask {
		protected override string info {
			get {
				return "Scenario";
			}
		}

		protected override void OnExecute() {
			MemoryManager.UI.SetActive(true);
			var chapterId = MemoryManager.State.ChapterId;
			MemoryManager.Data.SelectChapter(chapterId);
			var userChapter = MemoryManager.Data.FindUserChapter(chapterId);
			MemoryManager.UI.Menu.SetActive(true);
			MemoryManager.UI.Menu.SetPathName(userChapter.chapter.name);
			MemoryManager.UI.Part.SetActive(false);
			MemoryManager.UI.Chapter.SetActive(false);
			MemoryManager.UI.Scenario.SetActive(true);
			MemoryManager.UI.Scenario.Setup();
		}
	}
}
