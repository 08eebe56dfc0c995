/*
 * Node-canvas action tasks that drive the downloader. The download action walks FileManager.Files
 * one entry per frame, opening and then closing each known asset through AssetController while
 * feeding the progress gauge, and ends itself after the last entry. The finish action restores the
 * screen sleep setting, unlocks the front scene's download lock, clears the file list and loads
 * the Root scene, or hands over to the tutorial when the player is a tutee.
 */
using LegacyNodeCanvas;
using UnityEngine;
using System.Collections;

namespace DownloaderEngine {
	[Category ("DownloaderEngine")]
	public abstract class DownloaderActionTask : ActionTask {
	}

	public class DownloaderDownloadAction : DownloaderActionTask
	{
		IEnumerator download;
		int fileIndex;

		protected override string info {
			get {
				return "Download";
			}
		}

		protected override void OnExecute ()
		{
			download = null;
			fileIndex = 0;
		}

		/// <summary>
		/// Each frame either advances the running download one step or, once it has finished, moves
		/// to the next listed file; with three listed files and none of them known, the action ends
		/// on the fourth update.
		/// </summary>
		protected override void OnUpdate ()
		{
			if (download != null) {
				if (download.MoveNext ())
					return;
				download = null;
			}

			if (fileIndex < FileManager.Files.Count) {
				var fileName = FileManager.Files [fileIndex];
				var assets = Nordatro.AssetManager.Instance.Versions;
				// Names absent from the server's version list are skipped without a download but
				// still advance fileIndex.
				if( assets.ContainsKey(fileName) ) {
					download = AssetDownload (fileName);
				}
				fileIndex += 1;
			} else {
				EndAction ();
			}
		}

		IEnumerator AssetDownload(string fileName) {
			DownloadGauge gauge = DownloaderScene.UI.Gauge;

			bool opened = false;
			Nordatro.ILoadData data = Nordatro.AssetController.Open (fileName, ()=>{
				opened = true;
			});
			gauge.SetGauge (0);
			while (!opened) {
				if (0 < data.progress) {
					gauge.SetGauge (data.progress);
				}
				yield return null;
			}

			bool closed = false;
			Nordatro.AssetController.Close (fileName, ()=>{
				closed = true;
			});
			while (!closed) {
				yield return null;
			}

			// fileIndex was already advanced past this file, so after the first file the gauge
			// shows 1.
			gauge.SetCurrent (fileIndex);
		}
	}

	public class DownloaderFinishAction : DownloaderActionTask
	{
		protected override string info {
			get {
				return "Finish";
			}
		}

		protected override void OnExecute ()
		{
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			 
			var scene = Nordatro.SceneFront.Instance;
			if (scene != null) scene.Downloading.Lock = false;
			FileManager.ClearFiles ();

			if (Nordatro.GameData.IsTutee) {
				if (Nordatro.GameData.TuteeStep == Tutorial.Tutee.DownloadLast) {
					DownloaderScene.Mochicoptor.CallbackReceiver (()=>TutorialStep());
					DownloaderScene.Mochicoptor.UI.FinishButtonEnable (true);
					DownloaderScene.UI.Gauge.gameObject.SetActive (false);
				} else {
					TutorialStep ();
				}
			} else {
				Application.LoadLevel ("Root");
			}
		}

		void TutorialStep() {
			Tutorial.TutorialManager.Step (Nordatro.GameData.TuteeStep);
			Application.LoadLevel ("Tutorial");

			DownloaderScene.Mochicoptor.SetActive (false);
			Nordatro.SingletonMonoBehaviour<Mochicoptor.MochicoptorManager>.Instance.UI.Unload ();
		}
	}
}
