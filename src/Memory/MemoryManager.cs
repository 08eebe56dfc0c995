/*
 * Scene singleton giving static access to the memory screen's state machine, scene flags, UI
 * canvas, asset holder and data holder. Every accessor goes through the singleton's Instance, so
 * they are only usable while the manager exists in a loaded scene. The asset and data holders are
 * created with the component rather than assigned in the inspector.
 */
namespace Memory {
	using Nordatro;
	using UnityEngine;

	public class MemoryManager : SingletonMonoBehaviour<MemoryManager> {
		[SerializeField]
		private MemoryFSM state;

		[SerializeField]
		private MemoryScene scene;

		[SerializeField]
		private UI.UICanvas uiCanvas;

		private MemoryAsset asset = new MemoryAsset();
		private MemoryData data = new MemoryData();

		public static MemoryAsset Asset {
			get {
				return SingletonMonoBehaviour<MemoryManager>.Instance.asset;
			}
		}

		public static MemoryData Data {
			get {
				return SingletonMonoBehaviour<MemoryManager>.Instance.data;
			}
		}

		public static MemoryFSM State {
			get {
				return SingletonMonoBehaviour<MemoryManager>.Instance.state;
			}
		}

		public static MemoryScene Scene {
			get {
				return SingletonMonoBehaviour<MemoryManager>.Instance.scene;
			}
		}

		public static UI.UICanvas UI {
			get {
				return SingletonMonoBehaviour<MemoryManager>.Instance.uiCanvas;
			}
		}
	}
}
