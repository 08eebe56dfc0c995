/*
 * Builds the item entries and starts loading weapon textures, then sends Top once
 * FlagManager.IsMakeItemEnd is set.
 */
using UnityEngine;
using NodeCanvas;
using NodeCanvas.Actions;
using Menu;
using Nordatro;

namespace ItemListEngine
{
	[Category("ItemList")]
	public class ItemListMakeAction : ActionTask
	{
		protected override void OnExecute()
		{
			SingletonMonoBehaviour<ItemListMaker>.Instance.MakeItems();
			SingletonMonoBehaviour<ItemListMaker>.Instance.LoadWeaponTextures();
		}
		
		protected override void OnUpdate()
		{
			if(FlagManager.IsMakeItemEnd)
			{
				SingletonMonoBehaviour<ItemListSceneManager>.Instance.SendEvent<ItemListSceneManager.SceneSendKey>(ItemListSceneManager.SceneSendKey.Top);
			}
		}
		
		protected override void OnStop()
		{
			// Cleared on stop, so the next Make state waits for its own completion.
			FlagManager.IsMakeItemEnd = false;
		}
	}
}
