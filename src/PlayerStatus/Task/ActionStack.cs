/*
 * Manages the stack of viewed user ids. Pop removes the top id and ends at once. Reload re-fetches
 * the user now on top, hiding and deactivating the detail panel while the request runs. It then
 * clears and refills the stored data, loads the weapon and job assets, and shows the panel again
 * before ending.
 */
using System;
using System.Collections;
using NodeCanvas.Framework;
using UnityEngine;
using Manager = PlayerStatus.Manager;
using Nordatro;
using Nordatro.Asset;

namespace PlayerStatus.Task {
	public class ActionStack : StatusActionTask {
		public enum Type {
			Pop,
			Reload,
		}

		public Type type;

		protected override string info { get { return "Stack" + type; } }

		private IEnumerator enumerator;

		protected override void OnExecute () {
			if (type == Type.Pop) {
				Manager.Data.UserIds.Pop ();
				EndAction ();
			}
			if (type == Type.Reload) {
				enumerator = Reload ();
			}
		}

		protected override void OnUpdate () {
			if (enumerator != null) {
				if (!enumerator.MoveNext ()) {
					enumerator = null;
				}
			}
		}

		private IEnumerator Reload () {
			SceneFront.TryShowLoading (true, true);
			Model.UserDetail detail = null;
			var userId = Manager.Data.UserIds.Peek ();
			// The request starts before the hide animation, so network time and the animation
			// overlap.
			ApiCall.GetUser (userId, res => detail = res);
			Manager.Status.Detail.ShowEnable (false);
			while (!Manager.Status.Detail.IsHide) {
				yield return null;
			}
			Manager.Status.Detail.SetActive (false);
			while (detail == null) {
				yield return null;
			}
			Manager.Data.Clear ();
			Manager.Data.SetDetail (detail);

			int weaponid = detail.user.leader_weapon_id;
			// As in ActionSetup, a positive weapon_texture_id replaces leader_weapon_id.
			if (detail.user.weapon_texture_id > 0) {
				weaponid = detail.user.weapon_texture_id;
			}
			var load = Manager.Asset.LoadWeapon ( weaponid);
			while (load.MoveNext()) {
				yield return null;
			}
			load = Manager.Asset.LoadJob (detail.user.current_job.texture_id);
			while (load.MoveNext()) {
				yield return null;
			}
			Manager.Status.Detail.SetActive (true);
			Manager.Status.Detail.TouchEnable (false);
			Manager.Status.Detail.Setup ();
			SceneFront.TryShowLoading (false, true);
			Manager.Status.Detail.ShowEnable (true);
			while (!Manager.Status.Detail.IsShow) {
				yield return null;
			}
			Manager.Status.Detail.TouchEnable (true);
			EndAction ();
		}
	}
}
