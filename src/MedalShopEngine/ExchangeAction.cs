/*
 * Click handler that buys the selected medal shop item; the response stores the new emerald and
 * medal amounts and then shows the exchange done view.
 */
using Sound = Nordatro.Sound;

namespace MedalShopEngine
{
	using Nordatro;
	using Menu;
	using Model;
	using UnityEngine;

	public class ExchangeAction : MonoBehaviour
	{
		private void OnClick()
		{
			MedalShopScene scene = SingletonMonoBehaviour<MedalShopScene>.Instance;
			MedalShopItem shopItem = scene.SelectedItem;
			ApiCall.BuyMedalShopItem(shopItem.id, delegate(BuyItemResult response)
			{
				UserManager.emerald = response.emerald_amount;
				UserManager.medal = response.medal_amount;
				scene.SwitchView("ExchangeDone");
			});
			// The sound plays right away, before the purchase response arrives.
			SoundController.PlaySE(Sound.SE.TapNext, null, null);
		}
	}
}
