/*
 * Scene action that brings up the mini mission scene. If its manager is not present yet, it shows
 * the loading overlay and loads the scene additively, then marks a load as started. Each update
 * steps that coroutine and, once the scene reports ready, switches to it.
 */
namespace MiniMission {
	using System.Collections;
	using Nordatro;
	using UnityEngine.SceneManagement;

	public class MiniMissionAction : SceneActionTask {
		private IEnumerator loadStart;

		protected override void OnExecute() {
			loadStart = LoadStart();
			// The first step runs at once, so when the scene is already loaded its load start is
			// marked within this call.
			loadStart.MoveNext();
		}

		protected override void OnUpdate() {
			if (loadStart != null) {
				if (loadStart.MoveNext()) {
					return;
				}
				loadStart = null;
			}
			if (MiniMissionManager.Scene.IsReady) {
				SwitchScene(MiniMissionManager.Scene);
			}
		}

		private IEnumerator LoadStart() {
			if (!SingletonMonoBehaviour<MiniMissionManager>.HasInstance) {
				SceneFront.TryShowLoading(true, true);
				var load = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("MiniMission", LoadSceneMode.Additive);
				while (!load.isDone) {
					yield return null;
				}
			}
			MiniMissionManager.Scene.LoadStart();
		}
	}
}
