/*
 * A scene task that loads the Hospital scene additively if its manager doesn't exist yet. It then
 * starts the scene's loading and switches to it once it reports ready. OnExecute runs the first
 * step at once, and OnUpdate advances the iterator each frame before checking readiness.
 */
namespace Hospital {
	using Nordatro;
	using System.Collections;
	using UnityEngine;
	using UnityEngine.SceneManagement;

	public class HospitalAction : SceneActionTask {
		private IEnumerator loadStart = null;

		protected override void OnExecute() {
			loadStart = LoadStart();
			loadStart.MoveNext();
		}

		protected override void OnUpdate() {
			if (loadStart != null) {
				if (loadStart.MoveNext()) {
					return;
				}
				loadStart = null;
			}
			if (HospitalManager.Scene.IsReady) {
				SwitchScene(HospitalManager.Scene);
			}
		}

		private IEnumerator LoadStart() {
			if (!HospitalManager.HasInstance) {
				SceneFront.TryShowLoading(true, true);
				AsyncOperation load = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Hospital", LoadSceneMode.Additive);
				while (!load.isDone) {
					yield return null;
				}
			}
			HospitalManager.Scene.LoadStart();
		}
	}
}
