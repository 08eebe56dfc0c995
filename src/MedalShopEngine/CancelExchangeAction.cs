/*
 * Click handler that cancels an exchange by returning the medal shop to the list view, with the
 * back sound.
 */
using Sound = Nordatro.Sound;

namespace MedalShopEngine
{
	using Nordatro;
	using Menu;
	using Model;
	using UnityEngine;

	public class CancelExchangeAction : MonoBehaviour
	{
		private void OnClick()
		{
			SingletonMonoBehaviour<MedalShopScene>.Instance.SwitchToListView();
			SoundController.PlaySE(Sound.SE.TapBack, null, null);
		}
	}
}
