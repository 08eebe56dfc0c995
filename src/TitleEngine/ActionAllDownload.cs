/*
 * A title action that drives the asset-search enumerator by hand, one step per update. When the
 * search reports its results, the loading overlay is hidden and a dialog shows the file count and
 * size. Accepting passes the file list to the downloader and loads the Downloader scene; declining
 * ends the action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using SceneManager = UnityEngine.SceneManagement.SceneManager;
using Nordatro;

namespace TitleEngine
{
	public class ActionAllDownload : TitleActionTask
	{
		private IEnumerator download;

		protected override string info
		{
			get { return "AllDownload"; }
		}

		protected override void OnExecute()
		{
			download = DownloaderEngine.FileManager.AllAssetSearch(DownloadConfirm);
		}

		protected override void OnUpdate()
		{
			if (download != null)
			{
				if (!download.MoveNext())
				{
					download = null;
				}
			}
		}

		private void DownloadConfirm(int count, int size, List<string> files)
		{
			SceneFront.TryShowLoading(false, true);
			SceneFront.TryAction((front) =>
			{
				// The size is truncated by integer division, so 5000000 / 1024 / 1024 shows as 4.
				front.AssetDownload.Show(count, size / 1024 / 1024, delegate (bool select) { DownloadSelect(select, files); });
			});
		}

		private void DownloadSelect(bool select, List<string> files)
		{
			if (select)
			{
				SceneFront.TryShowLoading(false, true);
				DownloaderEngine.FileManager.SetFiles(files, true);
				SceneManager.LoadScene("Downloader");
			}
			else
			{
				EndAction();
			}
		}
	}
}
