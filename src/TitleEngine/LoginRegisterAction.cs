/*
 * Title-screen step that takes the stored UUID as the login key. When none is stored, it registers
 * a new random key with the server and saves it once the server answers with a user.
 */
using UnityEngine;
using System.Collections;

namespace TitleEngine
{
	public class LoginRegisterAction : TitleActionTask
	{
		IEnumerator register;

		protected override string info
		{
			get { return "Register"; }
		}

		protected override void OnExecute()
		{
			LoginState.UniqueKey = Nordatro.PersonalData.UUID;
			if (string.IsNullOrEmpty(LoginState.UniqueKey))
			{
				register = Register();
			}
		}

		/// <summary>
		/// Advances the Register coroutine by hand one step per update, and ends the action once
		/// the coroutine finishes or if it was never started.
		/// </summary>
		protected override void OnUpdate()
		{
			if (register != null)
			{
				if (!register.MoveNext())
				{
					register = null;
				}
			}
			if (register == null)
			{
				EndAction();
			}
		}

		IEnumerator Register()
		{
			// ToString("N") gives 32 hex digits with no hyphens.
			LoginState.UniqueKey = System.Guid.NewGuid().ToString("N");
			bool isResist = false;
			bool isDone = false;
			ApiCall.Register(LoginState.UniqueKey, (Model.User res) => { if (res != null) { isResist = true; } isDone = true; });
			// Waits frame by frame for the response. A null response ends without storing the key.
			while (!isDone)
			{
				yield return null;
			}
			if (!isResist)
			{
				yield break;
			}
			// The key is saved only after a successful registration, and the tutorial is
			// initialised after it.
			Nordatro.PersonalData.UUID = LoginState.UniqueKey;

			Tutorial.TutorialManager.Init();
		}
	}
}
