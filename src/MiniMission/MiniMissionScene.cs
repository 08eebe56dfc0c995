/*
 * Same lifecycle flags as the memory scene. LoadStart begins a load and clears ready, LoadFinish
 * marks ready, and disabling clears both so the next entry loads afresh; the enter action waits on
 * IsReady.
 */
namespace MiniMission {
	using Nordatro;
	using UnityEngine;

	public class MiniMissionScene : MonoBehaviour, ISceneRootEnable {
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
