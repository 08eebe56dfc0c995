/*
 * State action that shows the chapter list for the selected part. It rebuilds the sorted chapters
 * from the part id on the blackboard, puts the part's name in the menu, hides the other lists and
 * fills the chapter list. SelectPart must run before Setup, which reads the sorted chapters.
 */
namespace Memory.Task {
	public class ActionChapter : MemoryActionTask {
		protected override string info {
			get {
				return "Chapter";
			}
		}

		protected override void OnExecute() {
			MemoryManager.UI.SetActive(true);
			var partId = MemoryManager.State.PartId;
			MemoryManager.Data.SelectPart(partId);
			var userPart = MemoryManager.Data.FindUserPart(partId);
			MemoryManager.UI.Menu.SetActive(true);
			MemoryManager.UI.Menu.SetPathName(userPart.part.name);
			MemoryManager.UI.Part.SetActive(false);
			MemoryManager.UI.Scenario.SetActive(false);
			MemoryManager.UI.Chapter.SetActive(true);
			MemoryManager.UI.Chapter.Setup();
		}
	}
}
