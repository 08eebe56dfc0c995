/*
 * Returns the item list to idle. On entry it destroys weapons, items and textures, turns off the
 * sort root, scroll camera, receivers, header camera, sort button and weapon list root, then
 * refreshes the maker. It then waits for startFlag and sends Load.
 */
using NodeCanvas;
using NodeCanvas.Actions;
using UnityEngine;
using Nordatro;

namespace ItemListEngine
{
	[Category("ItemList")]
	public class ItemListStandbyAction : ActionTask
	{
		protected override void OnExecute()
		{
			SingletonMonoBehaviour<ItemListMaker>.Instance.SortRootEnable(false);
			SingletonMonoBehaviour<ItemListMaker>.Instance.DestroyWeapons();
			SingletonMonoBehaviour<ItemListMaker>.Instance.DestroyItems();
			SingletonMonoBehaviour<ItemListMaker>.Instance.ScrollCameraActive(false);
			SingletonMonoBehaviour<ItemListMaker>.Instance.AllReceiverDisable();
			SingletonMonoBehaviour<ItemListMaker>.Instance.HeaderCameraEnable(false);
			SingletonMonoBehaviour<ItemListMaker>.Instance.SortButtonEnable(false);
			SingletonMonoBehaviour<ItemListMaker>.Instance.DestroyTextures();
			SingletonMonoBehaviour<ItemListMaker>.Instance.WeaponListRootEnable(false);
			SingletonMonoBehaviour<ItemListMaker>.Instance.Refresh();
		}
		
		protected override void OnUpdate()
		{
			// Checked on every update, so Load keeps being sent while startFlag stays true, until
			// the graph leaves this state.
			if(SingletonMonoBehaviour<ItemListSceneManager>.Instance.startFlag)
			{
				SingletonMonoBehaviour<ItemListSceneManager>.Instance.SendEvent<ItemListSceneManager.SceneSendKey>(ItemListSceneManager.SceneSendKey.Load);
			}
		}
		
		protected override void OnStop()
		{
		}
	}
}
