/*
 * Button handlers for the item-list screen. Each one forwards a click to a singleton: most send a
 * SceneSendKey to ItemListSceneManager, OnBack picks its key from the current state name, and
 * ItemUse hands the work to ItemListMaker.
 */
using UnityEngine;
using Nordatro;

namespace ItemListEngine
{
	public class Buttons : MonoBehaviour
	{
		public void OnSortClose()
		{
			SingletonMonoBehaviour<ItemListSceneManager>.Instance.SendEvent(ItemListSceneManager.SceneSendKey.WeaponList);	
		}
		
		/// <summary>
		/// ソートボタンクリック時
		/// </summary>
		public void OnSort()
		{
			SingletonMonoBehaviour<ItemListSceneManager>.Instance.SendEvent(ItemListSceneManager.SceneSendKey.Sort);	
		}

		public void OnBack()
		{
			// Only the states named "Top" and "WeaponList" have a back target; in any other state
			// the click is ignored.
			var state = SingletonMonoBehaviour<ItemListSceneManager>.Instance.CurrentStateName;
			switch (state)
			{
			case "Top":
				SingletonMonoBehaviour<Nordatro.SceneManager>.Instance.SendEvent(Nordatro.SceneSendKey.Home);
				break;
			case "WeaponList":
				SingletonMonoBehaviour<ItemListSceneManager>.Instance.SendEvent(ItemListSceneManager.SceneSendKey.Top);
				break;
			default: break;
			}
		}
		
		public void ItemUse()
		{
			SingletonMonoBehaviour<ItemListMaker>.Instance.ItemUse();
		}
		
		public void ItemCancel()
		{
			SingletonMonoBehaviour<ItemListSceneManager>.Instance.SendEvent(ItemListSceneManager.SceneSendKey.WeaponList);
		}
		
		public void ItemOk()
		{
			SingletonMonoBehaviour<ItemListSceneManager>.Instance.SendEvent(ItemListSceneManager.SceneSendKey.Standby);	
		}
	}
}
