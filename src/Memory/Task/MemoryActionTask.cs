/*
 * Base class that groups the memory actions in the editor, plus a condition that is true only when
 * the state machine is not in standby and the scene is neither enabled nor loading.
 */
namespace Memory.Task {
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;

	[Category("Maken/Memory")]
	public class MemoryActionTask : ActionTask {
	}

	[Category("Maken/Memory")]
	public class ConditionStandby : ConditionTask {
		protected override string info {
			get {
				return "Active？";
			}
		}

		protected override bool OnCheck() {
			if (MemoryManager.State.IsStandby) {
				return false;
			}
			return !MemoryManager.Scene.IsEnable && !MemoryManager.Scene.IsLoad;
		}
	}
}
