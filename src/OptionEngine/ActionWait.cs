/*
 * Hides every option screen panel, releases the Option header hide key, then waits each update
 * until OptionScene reports IsEnable and ends the task.
 */
using DownloaderEngine;
using Global.UI;
using Nordatro;
using Nordatro.UI;
using Nordatro.UI.Talk;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace OptionEngine
{
	/// <summary>
	/// オプション画面を非表示にして待機。
	/// </summary>
	public class ActionWait : OptionActionTask
	{
		protected override string info
		{
			get
			{
				return "Wait";
			}
		}

		protected override void OnExecute()
		{
			OptionScene.UI.SetActive(false);

			OptionScene.UI.Notification.SetActive(false);

			OptionScene.UI.Configuration.SetActive(false);

			SingletonMonoBehaviour<Manager>.TryAction((manager) =>
			{
				// オプションのヘッダー非表示を解除
				manager.ResetHideKey(HideKey.Option);
			});
		}

		protected override void OnUpdate()
		{
			if (SingletonMonoBehaviour<OptionScene>.Instance.IsEnable)
			{
				EndAction();
			}
		}
	}
}
