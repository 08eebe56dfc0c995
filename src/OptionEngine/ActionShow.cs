/*
 * Opens the option screen. It lowers the frame rate, plays the menu voice, shows the configuration
 * UI and sets the header state. OnStop stops the voice if it is still playing.
 */
using Global.UI;
using Nordatro;
using Nordatro.UI;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace OptionEngine
{
	/// <summary>
	/// 画面表示の有効を提供します。
	/// </summary>
	public class ActionShow : OptionActionTask
	{
		private ISoundPlayer voiceSound;

		protected override string info
		{
			get
			{
				return "Show";
			}
		}

		protected override void OnExecute()
		{
			SceneFront.TryShowLoading(false);

			// Guarded so that running again while the screen is open replays neither the voice nor
			// the header setup.
			if (!OptionScene.UI.IsActive)
			{
				Setting.SetFPS(20);
				voiceSound = MenuVoice.Play("menu_option");
				OptionScene.UI.SetActive(true);
				
				OptionScene.UI.Configuration.SetActive(true);
				
				SingletonMonoBehaviour<Manager>.TryAction((manager) =>
				{
					manager.SetHideGlobal(HideKey.Option, HideType.Header);

					// ヘッダー上部の文言
					manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.Option);

					// ヘッダーのどのタブがアクティブになっているのか
					manager.HeaderButton.ActiveLabel(HeaderLabel.Conf);
				});
			}
		}

		protected override void OnStop()
		{
			if (voiceSound != null)
			{
				if (voiceSound.IsPlaying)
				{
					voiceSound.Stop(0.5f);
				}
				// The reference is cleared so that a later stop does nothing.
				voiceSound = null;
			}
		}
	}
}
