/*
 * Drives the gacha header: it sets the topic path text and routes the back button and the medal,
 * diamond and item shop buttons.
 */
using Nordatro;
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.UI
{
	public class GachaMenu : MonoBehaviour
	{
		[SerializeField]
		private Text topicPath;

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void SetTopicPath(string text)
		{
			this.topicPath.text = text;
		}

		public void OnBack()
		{
			// While a plan is being chosen, back clears the draw instead of sending the scene's
			// back event.
			if (GachaScene.State.IsPlan)
			{
				DrawGacha.Clear();
			}
			else {
				GachaScene.State.SendEvent(Task.GachaSendKey.BackEvent);
			}
		}

		public void OpenMedalShop()
		{
			SingletonMonoBehaviour<MedalShopEngine.MedalShopScene>.Instance.SetMedalShop();
		}

		public void OpenDiamondShop()
		{
			SingletonMonoBehaviour<SceneManager>.Instance.SendEvent(SceneSendKey.DiamondShop);
		}

		public void OpenItemShop()
		{
			ShopEngine.ShopManager.SetType(ShopEngine.Task.ShopType.Item);
			SceneManager.TrySendEvent(SceneSendKey.Shop);
		}
	}
}
