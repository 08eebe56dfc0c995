/*
 * Each update checks for startFlag cleared while the state is not Standby. When that happens it
 * stops scrolling and sends Standby, whose action tears the book down. The state-name test stops
 * Standby from being sent again while already in that state.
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
	public class CollectionStandbyCheckAction : ActionTask
	{
		protected override void OnExecute()
		{
		}

		protected override void OnUpdate()
		{
			if (!SingletonMonoBehaviour<CollectionSceneManager>.Instance.startFlag
				&& SingletonMonoBehaviour<CollectionSceneManager>.Instance.CurrentStateName != "Standby")
			{
	            SingletonMonoBehaviour<CollectionMaker>.Instance.ScrollStop();
				SingletonMonoBehaviour<CollectionSceneManager>.Instance.SendEvent<CollectionSceneManager.SceneSendKey>(CollectionSceneManager.SceneSendKey.Standby);
			}
		}

		protected override void OnStop()
		{
		}
	}
}
