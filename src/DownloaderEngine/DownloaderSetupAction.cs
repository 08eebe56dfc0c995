/*
 * Setup task for the downloader scene: it sets 60 FPS, hides the minigame, and steps a setup
 * iterator once per update, ending the action when the iterator runs out. The iterator resets the
 * gauge to the file count. It then either shows the minigame and sets its start flag, or loads the
 * background and the tips side by side. Last, it locks the front scene's download state if that
 * scene exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Nordatro;
using UnityEngine;

namespace DownloaderEngine {

	/// <summary>
	/// セットアップ
	/// </summary>
	public class DownloaderSetupAction : DownloaderActionTask {

		protected override string info { get{ return "Setup"; } }
		IEnumerator setup;

		protected override void OnExecute () {

			Setting.SetFPS(60);

			DownloaderScene.Mochicoptor.SetActive(false);

			setup = Setup();
		}
		protected override void OnUpdate () {

			// The first step runs here, not in OnExecute; when the iterator finishes it is cleared
			// and the action ends on the same update.
			if(setup != null && !setup.MoveNext()){
				setup = null;
			}
			if(setup == null){
				EndAction();
			}
		}
		private IEnumerator Setup(){

			// -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on while downloading.
			Screen.sleepTimeout = -1;

			var gauge = DownloaderScene.UI.Gauge;
			gauge.SetCurrent(0);
			gauge.SetMaximum(FileManager.Files.Count);
			gauge.SetGauge(0);

			if( GameData.IsTutee && GameData.TuteeStep == Tutorial.Tutee.DownloadLast ){
				DownloaderScene.UI.Messsage.SetActive(false);
				DownloaderScene.UI.Gauge.SetActive(true);
				DownloaderScene.Mochicoptor.SetActive(true);
				DownloaderScene.Mochicoptor.UI.FinishButtonEnable(false);
				DownloaderScene.Mochicoptor.startFlag = true;
			}else{
				bool isApi = true;
				Model.Tip[] tips = null;
				// The tips request runs while the background bundle loads, and the wait for its
				// callback comes afterwards, so the two overlap.
				ApiCall.GetTips(call => {
					tips = call.tips;
					isApi = false;
				});
				using(var asset = new AssetLoad.BackgroundParts(0)){
					var load = asset.LoadBundle();
					while(load.MoveNext()){
						yield return null;
					}
					var mat = asset.LoadYCgACo("download");
					DownloaderScene.UI.SetBackground(mat);
				}
				DownloaderScene.UI.Messsage.SetActive(true);
				DownloaderScene.UI.Gauge.SetActive(true);
				while(isApi){
					yield return null;
				}
				DownloaderScene.UI.Messsage.SetTips(tips);
			}

			var frontScene = SingletonMonoBehaviour<SceneFront>.Instance;
			if(frontScene != null){
				frontScene.Downloading.Lock = true;
			}
			SceneFront.TryShowLoading(false, true);
		}
	}

}
