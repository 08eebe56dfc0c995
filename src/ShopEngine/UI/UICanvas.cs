/*
 * Exposes the shop's popups and cut-in, shows or hides the topic path and back button, and decides
 * where the back button leads.
 */
using UnityEngine;
using Nordatro;
using UnityEngine.UI;

namespace ShopEngine.UI
{
	[SelectionBase]
	public class UICanvas : MonoBehaviour
	{
		[SerializeField]
		private GameObject topicPath;
		[SerializeField]
		private GameObject backButton;
		[SerializeField]
		private PopupConfirm popupConfirm;
		[SerializeField]
		private PopupSuccess popupSuccess;
		[SerializeField]
		private CutinRily cutinRily;
		[SerializeField]
		private Text pathName;

		public PopupConfirm PopupConfirm { get { return popupConfirm; } }
		public PopupSuccess PopupSuccess { get { return popupSuccess; } }
		public CutinRily CutinRily { get { return cutinRily; } }

		/// <summary>
		/// Only the path and back button change here; the canvas object itself stays active.
		/// </summary>
		public void SetActive(bool value)
		{
			topicPath.SetActive(value);
			backButton.SetActive(value);
		}

		public void SetPathName(string text)
		{
			pathName.text = text;
		}

		public void OnBack()
		{
			// From the photo screen, back returns to the secret shop; from anywhere else it leaves
			// to Home.
			if (ShopManager.State.IsPhoto)
			{
				ShopManager.State.SendEvent(Task.SendKey.SecretShop);
			}
			else 
			{
				SceneManager.TrySendEvent(SceneSendKey.Home);
			}
		}
	}
}
