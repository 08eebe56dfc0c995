/*
 * Menu root; its back handler sends the home event to the scene manager.
 */
using UnityEngine;

namespace Present.UI
{
	public class UIMenu : MonoBehaviour
	{
		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void OnBack()
		{
			Nordatro.SceneManager.TrySendEvent(Nordatro.SceneSendKey.Home);
		}
	}
}
