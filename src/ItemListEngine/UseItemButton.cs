/*
 * Selects the item whose id SetLabel stored in itemId and puts that item's name on the sort title,
 * then sends WeaponMake.
 */
using UnityEngine;
using Nordatro;

namespace ItemListEngine
{
	public class UseItemButton : MonoBehaviour
	{
		public int itemId;

		void OnClick()
		{
			SingletonMonoBehaviour<ItemListMaker>.Instance.selectedItemId = itemId;
			SingletonMonoBehaviour<ItemListMaker>.Instance.SetSortLabel();
			SingletonMonoBehaviour<ItemListSceneManager>.Instance.SendEvent(ItemListSceneManager.SceneSendKey.WeaponMake);
		}
	}
}
