/*
 * Button handler that closes the receive-result popup, which removes the claimed rows, then plays
 * the back-tap sound.
 */
using UnityEngine;


namespace PresentEngine
{
	public class ClosePopupAction : MonoBehaviour {

		private void OnClick()
		{
			Nordatro.SingletonMonoBehaviour<PresentScene>.Instance.CloseReceiveResult();
			Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapBack);
		}
	}
}
