/*
 * Click handler that returns the medal shop to its list view and plays the back sound.
 */
using Sound = Nordatro.Sound;

namespace MedalShopEngine
{
	using Nordatro;
	using UnityEngine;

	public class BackToListAction : MonoBehaviour
	{
		private void OnClick()
		{
			SingletonMonoBehaviour<MedalShopScene>.Instance.SwitchToListView();
			SoundController.PlaySE(Sound.SE.TapBack, null, null);
		}
	}
}
