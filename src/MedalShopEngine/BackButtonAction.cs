/*
 * Click handler that goes back in the medal shop's current view and plays the back tap sound.
 */
using Sound = Nordatro.Sound;

namespace MedalShopEngine
{
	using Nordatro;
	using Menu;
	using Model;
	using UnityEngine;

	public class BackButtonAction : MonoBehaviour
	{
		private void OnClick()
		{
			SingletonMonoBehaviour<MedalShopScene>.Instance.CurrentView.Back();
			SoundController.PlaySE(Sound.SE.TapBack, null, null);
		}
	}
}
