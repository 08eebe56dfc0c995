/*
 * Drives the device-change panel that issues a user ID and password. IntroButton asks for
 * confirmation and shows loading while it requests the account update. The callback moves the
 * scene to the result state and fills the labels. The copy and mail actions read those label texts
 * back.
 */
using UnityEngine;
using Menu;
using Nordatro;

namespace StatusEngine
{
	public class DeviceChange : MonoBehaviour 
	{
		[SerializeField] GameObject intro;
		[SerializeField] GameObject result;
		[SerializeField] UILabel userIdValue;
		[SerializeField] UILabel passwordValue;

		public void IntroEnable(bool value)
		{
			intro.SetActive (value);
		}

		public void ResultEnable(bool value)
		{
			result.SetActive (value);
		}

		public void Setup(string userId, string password)
		{
			userIdValue.text = userId;
			passwordValue.text = password;
		}

		public void OkButton()
		{
			ApiCall.UpdateUserAccount (result => {
				SingletonMonoBehaviour<StatusSceneManager>.Instance.SendEvent(StatusSceneManager.SceneSendKey.DeviceChangeResult);
				userIdValue.text = result.user_code;
				passwordValue.text = result.password;
			});
		}

		public void CopyPassword()
		{
			Nordatro.ClipBoard.Copy ("ID:" + userIdValue.text + ";" + "PASSWORD:" + passwordValue.text);
			Nordatro.SceneFront.TryShowConfirm ("ID・パスワードをコピーしました。", () => {
				
			});
		}

		public void MailButton()
		{
			string mailAddress = string.Empty;
			var mailSubject = "【ユーザーID・パスワード】";
			var mailBody = "ID:" + userIdValue.text + ";Password:" + passwordValue.text;
			// Subject and body are URL-escaped so the Japanese text and the ';' and ':' characters
			// survive inside the mailto query.
			var url = "mailto:" + mailAddress + "?subject=" + WWW.EscapeURL (mailSubject) + "&body=" + WWW.EscapeURL (mailBody);
			Application.OpenURL (url);
		}

		public void IntroButton()
		{
			Nordatro.SceneFront.TryShowSelect ("パスワードを発行しますか？", flag => {
				if(flag)
				{
					Nordatro.SceneFront.TryShowLoading(true,true);
					ApiCall.UpdateUserAccount (result => {
						SingletonMonoBehaviour<StatusSceneManager>.Instance.SendEvent(StatusSceneManager.SceneSendKey.DeviceChangeResult);
						// Unlike OkButton, this shows the ID as the pieces from
						// SubstringAtCount(3) joined by commas. That joined text is what
						// CopyPassword and MailButton later send.
						userIdValue.text = string.Join(",",result.user_code.SubstringAtCount(3).ToArray());
						passwordValue.text = result.password;
						Nordatro.SceneFront.TryShowLoading(false,true);
					});
				}
			});
		}
	}
}
