/*
 * Drives password registration in three task stages. Register asks the server whether an account
 * already exists. If it does, the user is asked to confirm re-registration: a yes opens the
 * register confirm panel and a no sends a Status event. With no account, the panel opens directly.
 * Entry requests a new account, stores it and ends, and Result shows the stored account in the
 * result panel. Leaving a stage closes its panel, and leaving Result also sends a Status event.
 */
using System;
using System.Collections;
using NodeCanvas.Framework;
using UnityEngine;
using Manager = PlayerStatus.Manager;
using Nordatro;

namespace PlayerStatus.Task {
	public class ActionRegister : StatusActionTask {
		public enum Type {
			Register,
			Entry,
			Result,
		}

		public const string ReregisterMessage = "パスワードは登録済みです！\n再登録しますか？\n\n再登録をすると今のパスワードは\n使えなくなります。\n\nセキュリティ上、\n今のパスワードの\n再表示はできません。";

		public Type type;

		protected override string info { get { return type.ToString (); } }

		private IEnumerator enumerator;

		protected override void OnExecute () {
			if (type == Type.Register) {
				SceneFront.TryShowLoading (true, true);
				enumerator = Register ();
			}
			if (type == Type.Result) {
				Manager.Front.RegisterResult.SetActive (true);
				Manager.Front.RegisterResult.Setup (Manager.Data.Account);
			}
			if (type == Type.Entry) {
				SceneFront.TryShowLoading (true, true);
				enumerator = Entry ();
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
			if (type == Type.Register) {
				Manager.Front.RegisterConfirm.Close ();
			}
			if (type == Type.Result) {
				Manager.Front.RegisterResult.Close ();
				Manager.State.SendEvent (EventKey.Status);
			}
			if (type == Type.Entry) {
				SceneFront.TryShowLoading (false, true);
			}
		}

		private IEnumerator Register () {
			Model.UserAccountStatus status = null;
			ApiCall.GetUserAccountStatus ((res) => status = res);
			while (status == null) {
				yield return null;
			}
			SceneFront.TryShowLoading (false, true);
			if (status.present) {
				SceneFront.TryShowSelect (ReregisterMessage, "パスワード再登録", ShowConfirm);
			}
			else {
				ShowConfirm (true);
			}
		}

		/// <summary>
		/// This is used as the select dialog's answer callback, and it is also called directly with
		/// true when no account exists.
		/// </summary>
		private void ShowConfirm (bool value) {
			if (value) {
				Manager.Front.RegisterConfirm.SetActive (true);
			}
			else {
				Manager.State.SendEvent (EventKey.Status);
			}
		}

		/// <summary>
		/// Only Entry calls EndAction. Register and Result last until the graph stops them.
		/// </summary>
		private IEnumerator Entry () {
			Model.UserAccount account = null;
			ApiCall.UpdateUserAccount ((res) => account = res);
			while (account == null) {
				yield return null;
			}
			Manager.Data.SetAccount (account);
			EndAction ();
		}
	}
}
