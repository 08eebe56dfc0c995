/*
 * Resets the status screen to idle. It deactivates the status and front canvases and their panels,
 * sets the background alpha to 0, and clears loaded assets, stored data and the user id stack. It
 * then checks on each update and ends once Manager.IsActive turns true.
 */
using NodeCanvas.Framework;
using UnityEngine;
using Manager = PlayerStatus.Manager;

namespace PlayerStatus.Task {
	/// <summary>
	/// UIの非アクティブ
	/// </summary>
	public class ActionStandby : StatusActionTask {
		protected override string info { get { return "Standby"; } }

		protected override void OnExecute () {
			Manager.Status.SetActive (false);
			Manager.Status.SetAlpha (0f);
			Manager.Status.Detail.SetActive (false);
			Manager.Status.TitleSelect.SetActive (false);
			Manager.Front.SetActive (false);
			Manager.Front.EnableReceiver (false);
			Manager.Front.RegisterConfirm.SetActive(false);
			Manager.Front.RegisterResult.SetActive(false);
			Manager.Front.Input.SetActive(false);
			Manager.Front.TitleSort.SetActive(false);
			Manager.Asset.Clear ();
			Manager.Data.Clear ();
			Manager.Data.ClearUserIds ();
		}

		protected override void OnUpdate () {
			if (Manager.IsActive) {
				EndAction ();
			}
		}
	}
}
