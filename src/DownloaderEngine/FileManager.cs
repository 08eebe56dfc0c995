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
		/// 全アセットの検索: the files that are missing or older than the server's, with their
		/// count and total size in bytes (read from each package's Content-Length), handed to
		/// onSearch. Stepped one request at a time.
		/// </summary>
		public static IEnumerator AllAssetSearch(Action<int, int, List<string>> onSearch)
		{
			var versions = Nordatro.VersionData.All ();
			var assets = Nordatro.AssetManager.Instance.Versions;

			var list = new List<string> ();
			int version;
			foreach (var asset in assets) {
				if (!versions.TryGetValue (asset.Key, out version) || version < asset.Value.version) {
					list.Add (asset.Key);
				}
			}

			long size = 0;
			foreach (var name in list) {
				var url = MakenConfig.Asset.URL + "/package/android/" + string.Format ("{0}.v{1}{2}", name, assets[name].version, ".cmp");
				using (var request = UnityEngine.Networking.UnityWebRequest.Head (url)) {
					var send = request.SendWebRequest ();
					while (!send.isDone) {
						yield return null;
					}
					long length;
					if (long.TryParse (request.GetResponseHeader ("Content-Length"), out length)) {
						size += length;
					}
				}
			}

			onSearch (list.Count, (int)Math.Min (size, int.MaxValue), list);
		}

		/// <summary>
		/// データ整理と不要データ削除: deletes the downloaded packages that the server's version
		/// list no longer holds or that are older than it, and forgets their versions, so they are
		/// fetched again only when asked for. One package a step.
		/// </summary>
		public static IEnumerator AssetClean()
		{
			var versions = Nordatro.VersionData.All ().ToList ();
			var assets = Nordatro.AssetManager.Instance.Versions;

			AssetLoad.AssetInfo info;
			foreach (var version in versions) {
				// Only package files are touched; other recorded versions (the scenario) stay.
				var path = Path.Combine (MakenConfig.Asset.Directory, version.Key + ".dat");
				if (File.Exists (path) && (!assets.TryGetValue (version.Key, out info) || version.Value != info.version)) {
					File.Delete (path);
					Nordatro.VersionData.Set (version.Key, 0);
					yield return null;
				}
			}
		}

		/// <summary>
		/// 取得リストを指定のファイルにする: clear first drops the files already listed.
		/// </summary>
		public static void SetFiles(List<string> list, bool clear)
		{
			if (clear) {
				files.Clear ();
			}
			files.AddRange (list);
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
