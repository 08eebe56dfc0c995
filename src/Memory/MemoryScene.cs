/*
 * Tracks the memory scene's lifecycle flags for load started, data ready and enabled. The order is
 * LoadStart, then LoadFinish, then SetEnable(true); disabling also clears the load and ready flags
 * so the next visit loads again.
 */
namespace Memory {
	using Nordatro;
	using UnityEngine;

	public class MemoryScene : MonoBehaviour, ISceneRootEnable {
		[SerializeField]
		private bool isLoad;
		[SerializeField]
		private bool isReady;
		[SerializeField]
		private bool isEnable;

		public bool IsLoad {
			get {
				return isLoad;
			}
		}

		public bool IsReady {
			get {
				return isReady;
			}
		}

		public bool IsEnable {
			get {
				return isEnable;
			}
		}

		/// <summary>
		/// Clears ready so a new load is not taken as already finished.
		/// </summary>
		public void LoadStart() {
			isLoad = true;
			isReady = false;
		}

		public void LoadFinish() {
			isReady = true;
		}

		public void SetEnable(bool value) {
			isEnable = value;
			if (!value) {
				isLoad = false;
				isReady = false;
			}
		}
	}
}
