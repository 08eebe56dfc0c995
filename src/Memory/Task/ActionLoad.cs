/*
 * Loading action for the memory screen. It shows the loading overlay, then steps a coroutine on
 * each update that requests the user's scenario data, stores it and loads the part banners before
 * marking the scene ready. The action ends only once loading is done and the scene has been
 * enabled.
 */
namespace Memory.Task {
	using System.Collections;
	using Nordatro;
	using Model;

	public class ActionLoad : MemoryActionTask {
		private IEnumerator load;

		protected override string info {
			get {
				return "Load";
			}
		}

		protected override void OnExecute() {
			SceneFront.TryShowLoading(true, true);
			load = Load();
		}

		protected override void OnUpdate() {
			// Advances the coroutine one step per update; once it has finished it is dropped.
			if (load != null && !load.MoveNext()) {
				load = null;
			}
			if (load == null && MemoryManager.Scene.IsEnable) {
				SceneFront.TryShowLoading(false, true);
				EndAction();
			}
		}

		/// <summary>
		/// On stop, the shared header UI is set up for this screen if its manager exists.
		/// </summary>
		protected override void OnStop() {
			SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager => {
				manager.OneLineLog.SetReducedSize(true);
				manager.HeaderButton.ActiveLabel(Global.UI.HeaderLabel.Story);
			});
		}

		private IEnumerator Load() {
			UserScenarioData data = null;
			// The request is asynchronous; the loop below waits on the callback by checking for a
			// non-null result each frame.
			ApiCall.GetUserScenarioData(res => {
				data = res;
			});
			while (data == null) {
				yield return null;
			}
			MemoryManager.Data.SetScenarioData(data);
			var asset = MemoryManager.Asset;
			// Banners are loaded after the data is stored, because the parts list comes from it.
			var loadBanner = asset.LoadPartBanner(data.user_parts);
			while (loadBanner.MoveNext()) {
				yield return null;
			}
			MemoryManager.Scene.LoadFinish();
		}
	}
}
