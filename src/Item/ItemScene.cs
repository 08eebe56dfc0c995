/*
 * Holds the load, ready and enable flags for the item scene. LoadStart marks loading as begun and
 * not ready, and LoadFinish marks the scene ready. Disabling clears both flags, so a later enable
 * starts from an unloaded scene.
 */
using UnityEngine;
using Nordatro;

namespace Item {
	public class ItemScene : MonoBehaviour, ISceneRootEnable {
		[SerializeField] bool isLoad;
		[SerializeField] bool isReady;
		[SerializeField] bool isEnable;
		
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
			if (value == false) {
				isLoad = false;
				isReady = false;
			}
		}
	}
}
