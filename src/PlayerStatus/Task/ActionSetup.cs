/*
 * Opens the status screen as a coroutine stepped once per update, ending when it finishes and
 * turning loading off on stop. It starts the background load and the user request together, then
 * shows the status and front canvases. It saves the global camera depth and lifts it above the
 * status camera, hides the footer menu and header, and fades the background in. Once the user
 * detail arrives, it loads the weapon and job assets, sets up the detail panel, waits for the fade
 * and the show animation, then unlocks touch.
 */
using System.Collections;
using DG.Tweening;
using Global;
using Global.UI;
using Nordatro.Asset;
using NodeCanvas.Framework;
using UnityEngine;
using Nordatro;
using Manager = PlayerStatus.Manager;

namespace PlayerStatus.Task {
	/// <summary>
	/// UIのセットアップ
	/// </summary>
	public class ActionSetup : StatusActionTask {
		protected override string info { get { return "Setup"; } }

		private IEnumerator setup;

		protected override void OnExecute () {
			SceneFront.TryShowLoading (true, true);
			setup = Setup ();
		}

		protected override void OnUpdate () {
			if (setup != null) {
				if (!setup.MoveNext ()) {
					setup = null;
				}
			}
			if (setup == null) {
				EndAction ();
			}
		}

		protected override void OnStop () {
			SceneFront.TryShowLoading (false, true);
		}

		private IEnumerator Setup () {
			var loadBG = Manager.Asset.LoadBG ();
			// リソース読み込み中に通信
			var userId = 0;
			// In debug mode the user id comes from Menu.UserManager. Otherwise it is the top of
			// the UserIds stack.
			if (Manager.IsDebug) {
				userId = Menu.UserManager.UserId;
			}
			else {
				userId = Manager.Data.UserIds.Peek ();
			}
			Model.UserDetail detail = null;
			ApiCall.GetUser (userId, res => detail = res);
			while (loadBG.MoveNext ()) {
				yield return null;
			}
			Manager.Status.SetActive(true);
			Manager.Front.SetActive(true);
			SingletonMonoBehaviour<Global.UI.Manager>.TryAction (manager => {
				// The old depth is kept in shared state so ActionClose can restore it. The new
				// depth is one above the status camera, e.g. a status camera at 5 gives 6.
				Manager.State.CameraDepth = manager.Background.GlobalCamera.depth;
				manager.Background.GlobalCamera.depth = Manager.Status.Camera.depth + 1f;
				manager.Background.GlobalCamera.GetComponent<UICamera> ().ListSort ();
				manager.FooterButton.ActiveMenu (FooterMenu.None, false);
				manager.SetHideGlobal (HideKey.Status, HideType.Header);
			});
			var fadeBG = Manager.Status.ShowBG (Manager.Asset.Background ());
			// 通信を待つ
			while (detail == null) {
				yield return null;
			}

			Manager.Data.SetDetail (detail);
			int weaponid = detail.user.leader_weapon_id;
			// A weapon_texture_id above 0 overrides the leader weapon, e.g. 0 keeps
			// leader_weapon_id and 7 uses 7.
			if (detail.user.weapon_texture_id > 0) {
				weaponid = detail.user.weapon_texture_id;
			}
			var load = Manager.Asset.LoadWeapon ( weaponid);
			while (load.MoveNext ()) {
				yield return null;
			}
			load = Manager.Asset.LoadJob (detail.user.current_job.texture_id);
			while (load.MoveNext ()) {
				yield return null;
			}
			Manager.Status.Detail.SetActive (true);
			Manager.Status.Detail.TouchEnable (false);
			Manager.Status.Detail.Setup ();
			while (fadeBG.IsPlaying ()) {
				yield return null;
			}
			Manager.Status.Detail.ShowEnable (true);
			while (!Manager.Status.Detail.IsShow) {
				yield return null;
			}
			Manager.Status.Detail.TouchEnable (true);
		}
	}
}
