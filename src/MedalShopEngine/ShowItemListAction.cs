/*
 * Click handler that sets the shop type to Medal, sends the Shop scene event, closes the medal
 * shop and plays the next sound.
 */
using Sound = Nordatro.Sound;

namespace MedalShopEngine
{
	using Nordatro;
	using ShopEngine;
	using ShopEngine.Task;
	using UnityEngine;

	public class ShowItemListAction : MonoBehaviour
	{
		private void OnClick()
		{
			ShopManager.SetType(ShopType.Medal);
			SceneManager.TrySendEvent(SceneSendKey.Shop);
			SingletonMonoBehaviour<MedalShopScene>.Instance.SetEnable(false);
			SoundController.PlaySE(Sound.SE.TapNext, null, null);
		}
	}
}
