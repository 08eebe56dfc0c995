/*
 * On entry it turns on loading and starts loading the user's weapons. Each update polls the loaded
 * flag and sends Make once it is set.
 */
using UnityEngine;
using NodeCanvas;
using Nordatro;

using SharedData;
using FormationEngine;

using Menu;


namespace CollectionEngine
{
	[Category("Collection")]
	public class CollectionDataloadAction : ActionTask
	{
		protected override void OnExecute()
		{
			SceneManager.SetLoading(true);
			DataLoad.LoadUserWeapons();
		}

		protected override void OnUpdate()
		{
		    if (FlagManager.IsUserWeaponLoaded)
			{
				SingletonMonoBehaviour<CollectionSceneManager>.Instance
					.SendEvent<CollectionSceneManager.SceneSendKey>(CollectionSceneManager.SceneSendKey.Make);
			}
		}

		protected override void OnStop()
		{
		    // Clearing the flag makes the next entry into this state wait for a fresh load instead
		    // of passing at once.
		    FlagManager.IsUserWeaponLoaded = false;;
		}
	}
}
