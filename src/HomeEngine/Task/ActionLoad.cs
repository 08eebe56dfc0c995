/*
 * Loads everything the home screen needs before it is shown, unless cache mode finds user data
 * already held. OnUpdate steps the Load coroutine once per frame and, after it ends, waits for the
 * home scene to be enabled before ending the action. Load checks the app version, fetches the user
 * data and starts a master data fetch when the local version is older. It then loads the
 * background, decoration, hero and champion textures and queues the banners. Finally it applies
 * the master data and calls LoadFinish.
 */
using System;
using System.Collections;
using JalsarixUtil;
using UnityEngine;
using Model;
using Nordatro;
using Menu;
using Global.UI;

namespace HomeEngine.Task
{
	public class ActionLoad : HomeActionTask
	{
		protected override string info {
			get { return isCache ? "LoadOrCache" : "Load"; }
		}
		public bool isCache;
		IEnumerator load;

		protected override void OnExecute()
		{
			SceneFront.TryShowLoading(true, true);
			load = Load();
		}

		protected override void OnUpdate()
		{
			if (load != null)
			{
				if(load.MoveNext() == false)
				{
						load = null;
				}
			}else
			{
				var home = HomeScene.Instance;
				if (home.IsEnable)
				{
					EndAction();
				}
			}
		}

		IEnumerator Load()
		{
			// Cache mode with user data already present skips every request and asset load and
			// just reports completion.
			if (isCache && state.Data.MyData != null)
			{
				HomeScene.Instance.LoadFinish();
				yield break;
			}

			//Versionチェック
			var versionCheck = AppVersionCheck();
			while (versionCheck.MoveNext())
			{
				yield return null;
			}

			//各リソースのバージョン更新
			AssetController.VersionUpdate();

			// 非同期処理開始
			MyData mydata = null;
			ApiCall.GetMyData((MyData data) => 	{ mydata = data; });
			while (mydata == null)
			{
				yield return null;
			}

			// 自分自身の情報取得
			state.Data.MyData = mydata;

			// ユーザー情報の設定
			UserManager.SetMyData(mydata);

			// マスターデータの取得
			bool updateMasterData = false;
			MasterDataSet masterData = null;
			// For example, local version 10 and server version 11 start a fetch. updateMasterData
			// stays true until the callback stores the set, and the later steps go on meanwhile.
			if (MasterData.Version < mydata.master_data_version)
			{
				updateMasterData = true;
				ApiCall.GetMasterData((MasterDataSet data) => { masterData = data; updateMasterData = false; });
			}
			//エリアが変わったら今までのエリアログを消す
			if (GameData.ChatArea != mydata.current_area.id)
			{
				GameData.ChatArea = mydata.current_area.id;
				LogChatEngine.ChatManager.TryAction((LogChatEngine.ChatManager chat) => {
					chat.ClearType(LogChatEngine.ChatType.Area);
				});
			}
			//ログイン時の通常エリア設定
			if (GameData.SelectArea != mydata.normal_area_id)
			{
				GameData.SelectArea = mydata.normal_area_id;
			}

			// A non-empty scenario sheet name sends the player to the Utage scene for the
			// epilogue. The endless wait keeps Load from finishing while that scene loads.
			if (!string.IsNullOrEmpty(mydata.scenario_sheet_name))				// エピローグシーン(ゲームクリア演出)
			{

				MenuManager.questId = 1;
				MenuManager.scenarioType = ScenarioType.Epilogue;
				MenuManager.prologueId = null;
				MenuManager.epilogueId = mydata.scenario_sheet_name;

				Application.LoadLevelAsync("Utage");

				while (true)
				{
						yield return null;
				}
			}

			// 以降はMasterが必要になる

			// バックグラウンド
			var manager = Manager.Instance;
			if(manager != null)
			{
				int homebase = UserManager.homebaseId;
				var load = manager.Background.Basement.Load(homebase);
				while (load.MoveNext())
				{
						yield return null;
				}
			}

			// デコレーション差分画像ダウンロード
			if (mydata.decoration_texture_id > 0)
			{
				var load = state.Asset.LoadDecoration(mydata.decoration_texture_id);
				while (load.MoveNext())
				{
						yield return null;
				}
			}else
			{
				state.Asset.UnloadDecorationTexture();
			}

			// 勇者ダウンロード
			var loadGirl = state.Asset.LoadGirl(mydata.leader_user_weapon.weapon_id, mydata.leader_user_weapon.IsBreak());
			while (loadGirl.MoveNext())
			{
				yield return null;
			}

			// 冒険者ダウンロード
			if(mydata.current_champion != null)
			{
				// The job lookup needs the new master data, so it is applied here before the lookup.
				while (updateMasterData)
				{
					yield return null;
				}
				if (masterData != null)
				{
					MasterData.Set(masterData);
					// Clearing masterData here keeps the final step from applying the same set a
					// second time.
					masterData = null;
				}
				var job = MasterData.GetJob(mydata.current_champion.job_id);
				var loadJob = state.Asset.LoadChampionJob(job.texture_id);
				while (loadJob.MoveNext())
				{
					yield return null;
				}
			}

			// バナー
			if (mydata.banner != null)
			{
				state.Asset.LoadBannerEnqueue(mydata.banner.image_url);
			}
			// Banners are only queued here; ActionConcurrent loads them later.
			foreach (var banner in mydata.scroll_banners)
			{
				state.Asset.LoadBannerEnqueue(banner.image_url);
			}

			// マスターデータの設定
			while (updateMasterData)
			{
				yield return null;
			}
			if (masterData != null)
			{
				MasterData.Set(masterData);
			}

			HomeScene.Instance.LoadFinish();
		}

		IEnumerator AppVersionCheck()
		{
				if (AppVersion.IsVersionCheck)
				{
						bool isApi = true;
						VersionCheckResult version = null;
						ApiCall.CheckVersion(AppVersion.VersionName, (VersionCheckResult res) => {
								version = res;
								isApi = false;
								AppVersion.VersionChecked();
						});
						while (isApi)
						{
								yield return null;
						}
						// When need_update is true, the update dialog is shown and this coroutine
						// never ends, so Load stops at the version check.
						if (version.need_update)
						{
								SceneFront.TryShowUpdateVersion();
								SceneFront.TryShowLoading(false, true);
								while (true)
								{
										yield return null;
								}
						}
				}
		}
	}
}
