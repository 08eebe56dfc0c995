/*
 * While SupplySceneManager.startFlag is false, pushes the FSM back to Standby each frame unless it
 * is already there; once the flag is set it does nothing, and it never ends itself.
 */
using UnityEngine;
using ParadoxNotion.Design;

namespace SupplyEngine
{
    [Category("Supply")]
	public class SupplyStandbyCheckAction : NodeCanvas.Framework.ActionTask
	{
		protected override void OnExecute()
		{

		}

		// Called once per frame
		protected override void OnUpdate()
		{
			if (!SupplySceneManager.Instance.startFlag)
			{
				if (SupplySceneManager.Instance.GetCurrentState() != "Standby")
				{
					SupplySceneManager.Instance.SendEvent(SupplySceneManager.SceneSendKey.Standby);
				}

			}
		}

		protected override void OnStop()
		{

		}
	}
}
