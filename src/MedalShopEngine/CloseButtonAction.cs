/*
 * Click handler that closes the medal shop, which also cleans up its weapon list, and plays the
 * back sound.
 */
using Sound = Nordatro.Sound;

namespace MedalShopEngine
{
	using Nordatro;
	using UnityEngine;

	public class CloseButtonAction : MonoBehaviour
	{
		private void OnClick()
		{
			SingletonMonoBehaviour<MedalShopScene>.Instance.SetEnable(false);
			SoundController.PlaySE(Sound.SE.TapBack, null, null);
		}
	}
}
