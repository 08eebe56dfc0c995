/*
 * Loading action for the mini mission screen. Under the loading overlay, it steps a coroutine on
 * each update that requests missions when none are held, loads the atlas and the item icon bundle,
 * waits for the missions, then loads each mission's reward sprite and marks the scene ready. The
 * action ends once loading is done and the scene is enabled.
 */
namespace MiniMission.Task {
	using System.Collections;
	using Nordatro;
	using Model;

	public class ActionLoad : MiniMissionActionTask {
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
			if (load != null && !load.MoveNext()) {
				load = null;
			}
			if (load == null && MiniMissionManager.Scene.IsEnable) {
				SceneFront.TryShowLoading(false, true);
				EndAction();
			}
		}

		private IEnumerator Load() {
			var asset = MiniMissionManager.Asset;
			UserMiniMissionList list = null;
			if (!MiniMissionManager.Data.IsLoaded) {
				// The request starts before the asset loads so both run at the same time; its
				// result is waited for further down.
				ApiCall.GetUserMiniMissions(res => {
					list = res;
				});
			}
			var loadAtlas = asset.LoadAtlasParts();
			while (loadAtlas.MoveNext()) {
				yield return null;
			}
			if (!AssetLoad.ItemIcon.loaded) {
				var iconAsset = new AssetLoad.ItemIcon();
				var loadIcon = iconAsset.LoadBundle();
				while (loadIcon.MoveNext()) {
					yield return null;
				}
			}
			if (!MiniMissionManager.Data.IsLoaded) {
				while (list == null) {
					yield return null;
				}
				MiniMissionManager.Data.AddUserMiniMissions(list.user_mini_missions);
			}
			// Rewards load one after another, and repeated rewards are skipped inside LoadReward.
			foreach (var mission in MiniMissionManager.Data.Missions) {
				var loadReward = asset.LoadReward(mission.Value.mini_mission.reward);
				while (loadReward.MoveNext()) {
					yield return null;
				}
			}
			MiniMissionManager.Scene.LoadFinish();
		}
	}
}
