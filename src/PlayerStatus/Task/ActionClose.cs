/*
 * Tears down the status screen as a coroutine stepped once per update. It hides the title selector
 * and detail panel, waits for the detail to report hidden, and clears the Status hide key. It then
 * fades the background out and restores the global camera depth that ActionSetup saved, resetting
 * the saved value to 0.
 */
using System.Collections;
using NodeCanvas.Framework;
using UnityEngine;
using Manager = PlayerStatus.Manager;
using Global.UI;
using Global;
using Nordatro;
using DG.Tweening;

namespace PlayerStatus.Task {
	/// <summary>
	/// UI終了
	/// </summary>
	public class ActionClose : StatusActionTask {
		protected override string info { get { return "Close"; } }

		private IEnumerator close;

		protected override void OnExecute () {
			close = Close ();
		}

		protected override void OnUpdate () {
			if (close != null) {
				if (!close.MoveNext ()) {
					close = null;
				}
			}
			// This check is separate from the step above so EndAction fires on the same update
			// that the coroutine finishes.
			if (close == null) {
				EndAction ();
			}
		}

		private IEnumerator Close () {
			Manager.Status.TitleSelect.SetActive (false);
			Manager.Status.Detail.TouchEnable (false);
			Manager.Status.Detail.ShowEnable (false);
			while (!Manager.Status.Detail.IsHide) {
				yield return null;
			}
			SingletonMonoBehaviour<Global.UI.Manager>.TryAction (manager => {
				manager.ResetHideKey (HideKey.Status);
			});
			var tween = Manager.Status.HideBG ();
			while (tween.IsPlaying ()) {
				yield return null;
			}
			SingletonMonoBehaviour<Global.UI.Manager>.TryAction (manager => {
				manager.Background.GlobalCamera.depth = Manager.State.CameraDepth;
				manager.Background.GlobalCamera.GetComponent<UICamera> ().ListSort ();
				Manager.State.CameraDepth = 0f;
			});
		}
	}
}
