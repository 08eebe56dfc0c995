/*
 * Button handler that sends the player from the present scene back to home, then plays the
 * back-tap sound.
 */
using UnityEngine;


namespace PresentEngine
{
	public class BackButtonAction : MonoBehaviour {

		private void OnClick()
		{
			Nordatro.SingletonMonoBehaviour<PresentScene>.Instance.BackToHome();
			Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapBack);
		}
	}
}
