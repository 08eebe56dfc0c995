/*
 * Sends the store-close event to the shop task and plays a tap sound on click.
 */
using UnityEngine;

namespace PurchaseEngine
{
	public class StoreCloseButton : MonoBehaviour 
	{
		void OnClick()
		{
			DiamondShopScene.Task.SendEvent(PurchaseSendKey.StoreClose);

			//ストア閉じるボタンおされた音
			Nordatro.AudioManager.PlaySE(Nordatro.Sound.SE.TapNext);
		}
	}
}
