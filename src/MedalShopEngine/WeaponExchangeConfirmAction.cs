/*
 * Click handler that makes this row's weapon shop item the selected one, opens the exchange
 * confirm view and plays the next sound.
 */
using Sound = Nordatro.Sound;

namespace MedalShopEngine
{
	using Nordatro;
	using Model;
	using UnityEngine;

	public class WeaponExchangeConfirmAction : MonoBehaviour
	{
		[SerializeField]
		private ExchangeWeapon exchangeWeapon;
		private void OnClick()
		{
			MedalShopScene scene = SingletonMonoBehaviour<MedalShopScene>.Instance;
			scene.SelectedItem = this.exchangeWeapon.ShopItem;
			scene.SwitchView("ExchangeConfirm");
			SoundController.PlaySE(Sound.SE.TapNext, null, null);
		}
	}
}
