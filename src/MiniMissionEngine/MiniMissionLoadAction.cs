// MiniMissionLoad Action.
namespace MiniMissionEngine
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using LegacyNodeCanvas;
	using Nordatro;
	using Model;

	/// <summary>
	/// [MiniMissionロード]
	/// 事前に必要なデータ・リソースのロードを行う.
	/// </summary>
	[Category("MiniMission")]
	public class MiniMissionLoadAction : ActionTask
	{
		/// <summary>
		/// Loadデータ取得コルーチン.
		/// </summary>
		private IEnumerator loadData = null;

		/// <summary>
		/// Raises the execute event.
		/// </summary>
		protected override void OnExecute()
		{
			// ロード時にFPSを上げる.
			Setting.SetFPS(30); // 30fps
			// ローディング表示.
			Nordatro.SceneFront.TryShowLoading(true, true);

			// ロード処理開始
			loadData = LoadData();
		}

		/// <summary>
		/// Raises the update event.
		/// </summary>
		protected override void OnUpdate()
		{
			// データリクエスト.
			if (this.loadData == null) {
				// 終了判定.
				if (Nordatro.SingletonMonoBehaviour<MiniMissionScene>.Instance.IsEnable) {
					// After the load coroutine is done, Make is sent on every update while the
					// scene stays enabled. A disabled scene leaves the action idling here.
					Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.SendEvent(MiniMissionSceneManager.SceneSendKey.Make);
				}
			} else {
                // The coroutine is advanced by hand, one MoveNext per update, instead of through
                // StartCoroutine. Setting the field to null marks it as done.
                if (this.loadData.MoveNext() == false) {
                    // ロード処理終了.
                    this.loadData = null;
                }
            }
		}

		/// <summary>
		/// データロード処理
		/// </summary>
		IEnumerator LoadData()
		{
			// Apiフラグ.
			var isApi = true;
			ApiCall.GetUserMiniMissions(
				(UserMiniMissionList v) =>
				{
					foreach (var userItem in v.user_mini_missions) {
						// Missions are keyed by id, so a repeated id overwrites the earlier entry.
						Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.missionList[userItem.id] = userItem;
					}
					// Api終了.
					isApi = false;
				}
			);
			// Polls the flag once per step until the API callback clears it. If the callback never
			// runs, loading stays in this loop.
			while (isApi) {
				yield return null;
			}
			// AtlasData.
			AssetLoad.MiniMissionParts atlasInstance = null;

			// 念のためnullチェック.
			if (atlasInstance == null) {
				atlasInstance = new AssetLoad.MiniMissionParts();
				// バンドル読み込み.
				var load = atlasInstance.LoadBundle();
				// The bundle must finish loading before LoadAtlasData reads the atlas from it.
				// ListInit must come after that, because it looks up every icon in the new atlas.
				while (load.MoveNext()) {
					yield return null;
				}

				// アトラスを読み込む
				Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas = atlasInstance.LoadAtlasData("MiniMissionAtlas");

				// Icon関連のリスト化.
				Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.GeneralUI.Icon.ListInit();
			}
		}
	}
}
