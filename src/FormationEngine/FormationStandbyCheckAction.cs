/*
 * Checks every update whether startFlag is false and the status is anything but Standby. If so, it
 * stops the party scroll view and sends Standby, which ends those conditions. It never ends
 * itself.
 */
using UnityEngine;
using NodeCanvas;
using Nordatro;

namespace FormationEngine
{
	[NodeCanvas.Category("Formation")]
	public class FormationStandbyCheckAction : ActionTask
	{
		protected override void OnExecute ()
		{
		}

		protected override void OnUpdate()
		{
			if(!SingletonMonoBehaviour<FormationSceneManager>.Instance.startFlag && SingletonMonoBehaviour<FormationSceneManager>.Instance.CurrentStatus != "Standby")
			{
				SingletonMonoBehaviour<PartyMaker>.Instance.PartyScrollView.ScrollStop();
				SingletonMonoBehaviour<FormationSceneManager>.Instance.SendEvent(FormationSceneManager.SceneSendKey.Standby);
			}
		}

		protected override void OnStop ()
		{
		}
	}
}
