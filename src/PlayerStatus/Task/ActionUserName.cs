/*
 * Renames the user in two task stages. Confirm opens the text input with the current name and a
 * 12-character limit, with empty text refused. On submit it stores the text in shared state and
 * sends a Submit event. Submit reads and clears that text and calls Rename. On success it updates
 * the user, refreshes the detail panel and ends. On a non-empty error_reason it shows a rejection
 * popup when a SceneFront exists, then sends an Error event.
 */
using System;
using System.Collections;
using NodeCanvas.Framework;
using UnityEngine;
using Manager = PlayerStatus.Manager;
using Nordatro;
using Global.UI;
using WebApi;

namespace PlayerStatus.Task {
	public class ActionUserName : StatusActionTask {
		public enum Type {
			Confirm,
			Submit,
		}

		public Type type;

		protected override string info { get { return "UserName" + type; } }

		private IEnumerator enumerator;

		protected override void OnExecute () {
			if (type == Type.Confirm) {
				Manager.Front.Input.SetActive (true);
				var text = Manager.Data.UserDetail.user.name;
				// Passing false for empty makes TextInput block and grey out the submit button
				// while the field is blank.
				Manager.Front.Input.Setup (text, "あなたの名前を入力してください", string.Empty, 12, false, OnSubmit);
			}
			if (type == Type.Submit) {
				enumerator = UpdateUserName ();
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
			Manager.State.InputUserName = text;
			Manager.State.SendEvent (EventKey.Submit);
		}

		private IEnumerator UpdateUserName () {
			SceneFront.TryShowLoading (true, true);
			var text = Manager.State.InputUserName;
			Manager.State.InputUserName = null;
			Model.UpdateUserResult result = null;
			ApiCall.Rename (text, (res) => result = res);
			while (result == null) {
				yield return null;
			}
			if (string.IsNullOrEmpty (result.error_reason)) {
				Manager.Data.UpdateUser (result.user);
				Manager.Status.Detail.Setup ();
				SceneFront.TryShowLoading (false, true);
				EndAction ();
			}
			else {
				var front = SingletonMonoBehaviour<SceneFront>.Instance;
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
