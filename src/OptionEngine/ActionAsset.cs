/*
 * A task that either cleans or searches for downloadable assets. The work is an enumerator stepped
 * once per OnUpdate. A finished clean reloads the Title scene. A search reports its result to
 * DownloadConfirm, which asks the user, and DownloadSelect then either opens the Downloader scene
 * or ends the action.
 */
using Nordatro;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

namespace OptionEngine
{
	/// <summary>
	/// アセット関連のアクションを提供します。
	/// </summary>
	public class ActionAsset : OptionActionTask
	{
		public enum Type
		{
			Clean,
			Download
		}

		public Type type;

		protected override string info
		{
			get
			{
				return type.ToString();
			}
		}

		private System.Collections.IEnumerator enumerator;

		protected override void OnExecute()
		{
			SceneFront.TryShowLoading(true);

			if (type == Type.Clean)
			{
				enumerator = DownloaderEngine.FileManager.AssetClean();
			}

			if (type == Type.Download)
			{
				enumerator = DownloaderEngine.FileManager.AllAssetSearch(DownloadConfirm);
			}
		}

		protected override void OnUpdate()
		{
			// Advances the enumerator one step per update. When it finishes, the reference is
			// cleared so it is not stepped again.
			if ((enumerator != null) && (!enumerator.MoveNext()))
			{
				enumerator = null;
				if (type == Type.Clean)
				{
					SceneManager.LoadScene("Title");
				}
			}
		}

		/// <summary>
		/// ダウンロードの質問。
		/// </summary>
		/// <param name="count">合計ファイル数。</param>
		/// <param name="size">合計サイズ。</param>
		/// <param name="files">ファイルリスト。</param>
		private void DownloadConfirm(int count, int size, List<string> files)
		{
			SceneFront.TryShowLoading(false);
			SingletonMonoBehaviour<SceneFront>.TryAction((front) =>
			{
				// The size is divided by 1024 twice with integer division, so 3,145,728 becomes 3
				// and any remainder is dropped.
				front.AssetDownload.Show(count, (size / 1024 / 1024), (select) =>
				{
					DownloadSelect(select, files);
				});
			});
		}

		/// <summary>
		/// ダウンロードするかどうかの処理。
		/// </summary>
		/// <param name="select">ダウンロードするか。</param>
		/// <param name="files">ファイルリスト。</param>
		private void DownloadSelect(bool select, List<string> files)
		{
			if (select)
			{
				SceneFront.TryShowLoading(false);
				DownloaderEngine.FileManager.SetFiles(files, true);
				SceneManager.LoadScene("Downloader");
			}
			else
			{
				// Declining ends the task. Accepting leaves the action running while the
				// Downloader scene loads.
				EndAction();
			}
		}
	}
}
