/*
 * Click handler that sends the WeaponList key to ItemListSceneManager, as Buttons.ItemCancel does.
 */
using UnityEngine;
using Nordatro;

namespace ItemListEngine
{
	public class ConfirmBackButton : MonoBehaviour
	{
		void OnClick()
		{
			SingletonMonoBehaviour<ItemListSceneManager>.Instance.SendEvent(ItemListSceneManager.SceneSendKey.WeaponList);
		}
	}
}
