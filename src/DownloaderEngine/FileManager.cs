using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.IO;

namespace DownloaderEngine {
	public static class FileManager
	{
		public static IList<string> Files {
			get {
				return files;
			}
		}

		static List<string> files = new List<string> ();

		/// <summary>
		/// ファイルリスト情報削除
		/// </summary>
		public static void ClearFiles()
		{
			files.Clear ();
		}

		/// <summary>
		/// 取得リストにAllのファイルを追加する
		/// </summary>
		public static void SetAllFile()
		{
			var versions = Nordatro.VersionData.All ();
			var assets = Nordatro.AssetManager.Instance.Versions;

			int version;
			foreach (var asset in assets) {
				if (versions.TryGetValue (asset.Key, out version)) {
					if (version < asset.Value.version) {
						files.Add (asset.Key);
					}
				} else {
					files.Add (asset.Key);
				}
			}

			files = files.Distinct ().ToList ();
		}

		/// <summary>
		/// 取得リストにUpdateのファイルを追加する
		/// </summary>
		public static void SetUpdateFile()
		{
			var versions = Nordatro.VersionData.All ();
			var assets = Nordatro.AssetManager.Instance.Versions;

			AssetLoad.AssetInfo info;
			foreach (var version in versions) {
				if (assets.TryGetValue (version.Key, out info)) {
					if (version.Value != info.version) {
						files.Add (version.Key);
					}
				}
			}

			files = files.Distinct ().ToList ();
		}

		/// <summary>
		/// ダウンロードするアセットを、server上のdownload_listディレクトリにあるアセットリストに依存して抽出する
		/// </summary>
		public static void SetDownloadList(string listName, Action onComplete) {
			string url = MakenConfig.Asset.URL + "/download_list/"+listName;
			var manager = MakenWWW.Get(url);
			manager.Retry(-1);
			manager.TimeOut (5f);

			//OK
			manager.Success ((data) => {
				SetListText(data);
			});
			//終了
			manager.Finish (() => {
				onComplete();
			});
		}

		/// <summary>
		/// Adds one file name per non-empty line, then removes duplicates, keeping the first
		/// occurrence of each.
		/// </summary>
		static void SetListText(string text) {
			string line = string.Empty;

			using (StringReader sr = new StringReader (text)) {
				while ((line = sr.ReadLine ()) != null) {
					//空行は除く
					if (0 < line.Length) {
						files.Add (line);
					}
				}
			}
			files = files.Distinct ().ToList ();
		}
	}
}
