// MiniMissionStandby Action.
namespace MiniMissionEngine
{
	using UnityEngine;
	using LegacyNodeCanvas;
	using Menu;

	/// <summary>
	/// [MiniMissionスタンバイ]
	/// MiniMissionシーンのスタンバイ処理.
	/// </summary>
	[Category("MiniMission")]
	public class MiniMissionStandbyAction : ActionTask
	{
		/// <summary>
		/// Raises the execute event.
		/// </summary>
		protected override void OnExecute()
		{
			// リワード画面初期化.
			Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.RewardUI.Init();
			// 表示を隠す.
			Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.SetActive(false);
			Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.ScrollCameraEnable(false);
			// The icon map is cleared before the atlas is unloaded, so ListInit rebuilds it from
			// the next atlas that gets loaded.
			Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.GeneralUI.SetActive(false);
			Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.GeneralUI.Icon.Clear();
			// Destroy and UnloadTexture also run in MiniMissionMakeAction before rows are built,
			// so entering standby and rebuilding the list both start from an emptied list.
			Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.Destroy();
			Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.UnloadTexture();
			// Unload アトラス.
			if (Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas != null) {
				AssetLoad.Unloader.AtlasData(Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas);
			}
			// ミニミッション情報を削除.
			Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.missionList.Clear();
		}

		/// <summary>
		/// Raises the update event.
		/// </summary>
		protected override void OnUpdate()
		{
			// startFlag is set by MiniMissionScene.LoadStart, and for as long as it stays true
			// this action sends Load on each update.
			if (Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.startFlag) {
				// ロード画面(ミニミッション読み込み).
				Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.SendEvent(MiniMissionSceneManager.SceneSendKey.Load);
			}
		}
	}
}
