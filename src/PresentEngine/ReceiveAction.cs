/*
 * Button on a present row that claims that one gift. It shows loading, records the gift on
 * PresentScene so the result window and row removal know which gift it was, then calls the receive
 * API with ShowReceiveResult as the callback.
 */
using UnityEngine;
using Nordatro;
using Model;
using Sound = Nordatro.Sound;

namespace PresentEngine
{
	public class ReceiveAction : MonoBehaviour
	{
		[SerializeField] private Present presentObject;

		private void OnClick()
		{
			SceneFront.TryShowLoading(true, true);
			UserGift userGift = presentObject.UserGift;
			SingletonMonoBehaviour<PresentScene>.Instance.receivedUserGift = userGift;
			ApiCall.ReceiveUserGift(userGift.id, SingletonMonoBehaviour<PresentScene>.Instance.ShowReceiveResult);
			SoundController.PlaySE(Sound.SE.TapNext);
		}
	}
}
