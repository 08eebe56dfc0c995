/*
 * Clicking records this entry's shop item as the medal shop's selected item, switches to the
 * ExchangeConfirm view and plays the tap-next sound.
 */
using UnityEngine;
using Model;
using Nordatro;
using Sound = Nordatro.Sound;

namespace MedalShopEngine
{
	public class ItemExchangeConfirmAction : MonoBehaviour
	{
		[SerializeField]
		private ExchangeItem exchangeItem;

		private void OnClick()
		{
			var medalShopScene = SingletonMonoBehaviour<MedalShopScene>.Instance;
			medalShopScene.SelectedItem = exchangeItem.ShopItem;
			medalShopScene.SwitchView("ExchangeConfirm");
			AudioManager.PlaySE(Sound.SE.TapNext, null);
		}
	}
}
