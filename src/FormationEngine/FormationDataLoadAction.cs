/*
 * Formation task that turns loading on and starts the party data coroutine, then waits for
 * IsUserDeckLoaded. Once that flag is set, it clears the three load flags and sends Make. Stopping
 * re-enables the PartyMaker root.
 */
using UnityEngine;
using NodeCanvas;
using Nordatro;

namespace FormationEngine
{
	[NodeCanvas.Category("Formation")]
	public class FormationDataLoadAction : ActionTask
	{
		protected override void OnExecute()
		{
			Nordatro.SceneManager.SetLoading(true);
			StartCoroutine(new PartyDataLoad().ParallelLoad(true));
		}

		protected override void OnUpdate()
		{
			if(Menu.FlagManager.IsUserDeckLoaded)
			{
				// Clearing IsUserDeckLoaded before sending also keeps Make from being sent again
				// on later updates.
				Menu.FlagManager.IsFormationWeaponLoaded = false;
				Menu.FlagManager.IsFormationJobLoaded = false;
				Menu.FlagManager.IsUserDeckLoaded = false;
				SingletonMonoBehaviour<FormationSceneManager>.Instance.SendEvent(FormationSceneManager.SceneSendKey.Make);
			}
		}

		protected override void OnStop()
		{
			SingletonMonoBehaviour<PartyMaker>.Instance.RootEnable(true);
		}
	}
}
