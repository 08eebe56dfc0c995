/*
 * Sets the loading flag and starts the user weapon load and item setup. It then polls until both
 * FlagManager flags are set, and sends Make.
 */
using UnityEngine;
using NodeCanvas;
using NodeCanvas.Actions;
using Menu;
using Nordatro;

namespace ItemListEngine
{
	[Category("ItemList")]
	public class ItemListLoadAction : ActionTask
	{
		protected override void OnExecute()
		{
			SceneManager.SetLoading(true);
			DataLoad.LoadUserWeapons();
			SingletonMonoBehaviour<ItemListMaker>.Instance.SetupUserItems();
		}
		
		protected override void OnUpdate()
		{
			if(FlagManager.IsSetupUserItems && FlagManager.IsUserWeaponLoaded)
			{
				SingletonMonoBehaviour<ItemListSceneManager>.Instance.SendEvent<ItemListSceneManager.SceneSendKey>(ItemListSceneManager.SceneSendKey.Make);
			}
		}
		
		protected override void OnStop()
		{
			// Both flags are cleared on leaving, so the next load waits for new completions rather
			// than the old ones.
			FlagManager.IsSetupUserItems = false;
			FlagManager.IsUserWeaponLoaded = false;
		}
	}
}
