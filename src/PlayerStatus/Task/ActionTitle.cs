/*
 * Handles the title selector in four stages. Setup fetches the user's titles while the detail
 * panel hides, then opens and fills the selector. Change sends the title id held in shared state,
 * stores the returned current title, refreshes the list and resets the id to 0. Close hides the
 * selector and shows the detail again. Select starts nothing and does not end itself.
 */
using System;
using System.Collections;
using NodeCanvas.Framework;
using UnityEngine;
using Manager = PlayerStatus.Manager;
using Nordatro;

namespace PlayerStatus.Task {
	public class ActionTitle : StatusActionTask {
		public enum Type {
			Setup,
			Select,
			Change,
			Close,
		}

		public Type type;

		protected override string info { get { return "Title" + type; } }

		private IEnumerator enumerator;

		protected override void OnExecute () {
			if (type == Type.Setup) {
				enumerator = Setup ();
			}
			if (type == Type.Change) {
				enumerator = Change ();
			}
			if (type == Type.Close) {
				enumerator = Close ();
			}
		}

		protected override void OnUpdate () {
			if (enumerator != null) {
				if (!enumerator.MoveNext ()) {
					enumerator = null;
				}
			}
		}

		private IEnumerator Setup () {
			SceneFront.TryShowLoading (true, true);
			Manager.Status.Detail.TouchEnable (false);
			Manager.Status.Detail.ShowEnable (false);
			Model.UserTitleList list = null;
			ApiCall.GetUserTitles (res => list = res);
			while (list == null) {
				yield return null;
			}
			// The titles are stored before waiting for the hide, so the request and the animation
			// overlap.
			Manager.Data.SetUserTitles (list);
			while (!Manager.Status.Detail.IsHide) {
				yield return null;
			}
			Manager.Status.TitleSelect.SetActive(true);
			Manager.Status.TitleSelect.Setup ();
			SceneFront.TryShowLoading (false, true);
			EndAction ();
		}

		private IEnumerator Change () {
			SceneFront.TryShowLoading (true, true);
			Model.MyData mydata = null;
			ApiCall.UpdateTitle (Manager.State.TitleId, (res) => mydata = res);
			while (mydata == null) {
				yield return null;
			}
			Manager.Data.UpdateCurrentTitle (mydata.title);
			Manager.Status.TitleSelect.Refresh ();
			// A later Change sends 0 unless TitleParts.OnSelect sets a new id first.
			Manager.State.TitleId = 0;
			SceneFront.TryShowLoading (false, true);
			EndAction ();
		}

		private IEnumerator Close () {
			Manager.Status.TitleSelect.SetActive (false);
			Manager.Status.Detail.ShowEnable (true);
			Manager.Status.Detail.Setup ();
			while (!Manager.Status.Detail.IsShow) {
				yield return null;
			}
			Manager.Status.Detail.TouchEnable (true);
			EndAction ();
		}
	}
}
