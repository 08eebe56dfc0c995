/*
 * Idle state that hides all memory UI and clears the state ids, assets and data on entry, then
 * waits for a load to start.
 */
namespace Memory.Task {
	public class ActionStandby : MemoryActionTask {
		protected override string info {
			get {
				return "Standby";
			}
		}

		protected override void OnExecute() {
			MemoryManager.UI.SetActive(false);
			MemoryManager.UI.Menu.SetActive(false);
			MemoryManager.UI.Part.SetActive(false);
			MemoryManager.UI.Chapter.SetActive(false);
			MemoryManager.UI.Scenario.SetActive(false);
			MemoryManager.State.Clear();
			MemoryManager.Asset.Clear();
			MemoryManager.Data.Clear();
		}

		protected override void OnUpdate() {
			// Once loading starts, any part and chapter ids saved before leaving the scene are
			// copied back onto the blackboard and reset to 0, so the screen reopens where it was.
			// A chapter is restored only together with a part.
			if (MemoryManager.Scene.IsLoad) {
				if (0 < MemoryData.PartId) {
					MemoryManager.State.PartId = MemoryData.PartId;
					MemoryData.PartId = 0;
					if (0 < MemoryData.ChapterId) {
						MemoryManager.State.ChapterId = MemoryData.ChapterId;
						MemoryData.ChapterId = 0;
					}
				}
				EndAction();
			}
		}
	}
}
