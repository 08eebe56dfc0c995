/*
 * Menu toggle and back button. Back sends the Home event only while the FSM is in the Show state.
 */
using UnityEngine;
using DG.Tweening;
using Nordatro;

namespace LoginBonus.UI
{
	public class UIMenu : MonoBehaviour
	{
		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void OnBack()
		{
			if(LoginBonusManager.State.IsShow) {
				SceneManager.TrySendEvent(SceneSendKey.Home);
			}
		}
	}
}
