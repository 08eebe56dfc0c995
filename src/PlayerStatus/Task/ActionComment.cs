/*
 * Edits the user's profile comment in two task stages. Confirm opens the text input with the
 * current comment, a 42-character limit and empty text allowed. On submit it stores the text in
 * shared state and sends a Submit event. Submit reads and clears that text and sends it to the
 * server. It then either updates the user, refreshes the detail panel and ends, or shows a
 * rejection popup and sends an Error event.
 */
using System;
using System.Collections;
using Global.UI;
using Nordatro;
using NodeCanvas.Framework;
using UnityEngine;
using WebApi;
using Manager = PlayerStatus.Manager;

namespace PlayerStatus.Task {
	public class ActionComment : StatusActionTask {
		public enum Type {
			Confirm,
			Submit,
		}

		public Type type;

		protected override string info { get { return "Comment" + type; } }

		private IEnumerator enumerator;

		protected override void OnExecute () {
			if (type == Type.Confirm) {
				Manager.Front.Input.SetActive (true);
				var text = Manager.Data.UserDetail.user.comment;
				Manager.Front.Input.Setup (text, "コメントを入力してください", null, 42, true, OnSubmit);
			}
			if (type == Type.Submit) {
				enumerator = UpdateComment ();
			}
		}

		protected override void OnUpdate () {
			if (enumerator != null) {
				if (!enumerator.MoveNext ()) {
					enumerator = null;
				}
			}
		}

		protected override void OnStop () {
			if (type == Type.Confirm) {
				Manager.Front.Input.SetActive (false);
			}
		}

		private void OnSubmit (string text) {
			Manager.State.InputUserComment = text;
			Manager.State.SendEvent (EventKey.Submit);
		}

		private IEnumerator UpdateComment () {
			SceneFront.TryShowLoading (true, true);
			var text = Manager.State.InputUserComment;
			// The text is cleared before the request, so a later Submit does not pick up this text
			// again.
			Manager.State.InputUserComment = null;
			Model.UpdateUserResult result = null;
			ApiCall.UpdateComment (text, (res) => result = res);
			while (result == null) {
				yield return null;
			}
			// An empty error_reason means success. On failure the action reports through the Error
			// event instead of EndAction.
			if (string.IsNullOrEmpty (result.error_reason)) {
				Manager.Data.UpdateUser (result.user);
				Manager.Status.Detail.Setup ();
				SceneFront.TryShowLoading (false, true);
				EndAction ();
			}
			else {
				var front = SingletonMonoBehaviour<SceneFront>.Instance;
				// The wait for the popup happens only when a SceneFront instance exists. Otherwise
				// the flow goes straight to the Error event.
				if (front != null) {
					var popup = true;
					SceneFront.TryShowConfirm ("不適切と思われる内容を\n検知しました", () => popup = false);
					while (popup) {
						yield return null;
					}
				}
				SceneFront.TryShowLoading (false, true);
				Manager.State.SendEvent (EventKey.Error);
			}
		}
	}
}
