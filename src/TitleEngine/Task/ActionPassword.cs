/*
 * Drives password registration by type. Standby hides the confirm and result panels in OnInit and
 * clears the state flags. Confirm checks the account status under the loading overlay and asks
 * before re-registering. Register calls the update API and shows the result panel with the
 * returned account. Update steps the chosen enumerator and ends the action when it finishes.
 */
using System;
using System.Collections;
using Nordatro;
using Model;

namespace TitleEngine.Task
{
	public class ActionPassword : TitleActionTask
	{
		public enum Type
		{
			Standby,
			Confirm,
			Register,
			Result
		}

		public Type type;
		private IEnumerator enumerator;

		protected override string info
		{
			get { return type.ToString(); }
		}

		/// <summary>
		/// Only Standby hides the panels, and it does so before the base init runs.
		/// </summary>
		protected override string OnInit()
		{
			if (type == Type.Standby)
			{
				TitleScene.Front.Password.Confirm.SetActive(false);
				TitleScene.Front.Password.Result.SetActive(false);
			}
			return base.OnInit();
		}

		protected override void OnExecute()
		{
			if (type == Type.Standby)
			{
				PasswordStandby();
			}
			if (type == Type.Confirm)
			{
				SceneFront.TryShowLoading(true, true);
				enumerator = PasswordConfirm();
			}
			if (type == Type.Register)
			{
				SceneFront.TryShowLoading(true, true);
				enumerator = PasswordRegister();
			}
		}

		protected override void OnUpdate()
		{
			if (enumerator != null)
			{
				if (!enumerator.MoveNext())
				{
					enumerator = null;
				}
			}
			// Standby and Result create no enumerator, so they end on their first update.
			if (enumerator == null)
			{
				EndAction();
			}
		}

		/// <summary>
		/// Left empty so that stopping this action does nothing.
		/// </summary>
		protected override void OnStop()
		{
		}

		private void PasswordStandby()
		{
			TitleScene.Front.Password.State.Enable = false;
			TitleScene.Front.Password.State.Register = false;
		}

		private IEnumerator PasswordConfirm()
		{
			UserAccountStatus status = null;
			ApiCall.GetUserAccountStatus(delegate (UserAccountStatus res) { status = res; });
			while (status == null)
			{
				yield return null;
			}

			SceneFront.TryShowLoading(false, true);
			// The routine ends right after the prompt opens, so the action ends while the prompt
			// is still open; ShowConfirm receives the answer later. The prompt says the password
			// is already registered, that re-registering disables it, and that it cannot be shown
			// again.
			if (status.present)
			{
				SceneFront.TryShowSelect("パスワードは登録済みです！\n再登録しますか？\n\n再登録をすると今のパスワードは\n使えなくなります。\n\nセキュリティ上、\n今のパスワードの\n再表示はできません。", "パスワード再登録", ShowConfirm);
			}
			else
			{
				ShowConfirm(true);
			}
		}

		/// <summary>
		/// A yes opens the confirm panel; a no returns the password state to standby.
		/// </summary>
		private void ShowConfirm(bool value)
		{
			if (value)
			{
				TitleScene.Front.Password.Confirm.SetActive(true);
			}
			else
			{
				PasswordStandby();
			}
		}

		private IEnumerator PasswordRegister()
		{
			UserAccount account = null;
			ApiCall.UpdateUserAccount(delegate (UserAccount res) { account = res; });
			while (account == null)
			{
				yield return null;
			}
			// The result panel is activated before Setup fills it with the account; the loading
			// overlay is hidden only after that.
			TitleScene.Front.Password.Result.SetActive(true);
			TitleScene.Front.Password.Result.Setup(account);

			SceneFront.TryShowLoading(false, true);
		}
	}
}
