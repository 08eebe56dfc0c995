/*
 * Watcher task that, each frame, sends the Standby event when startFlag has been cleared and the
 * manager is not already in the Standby state. Its entry and stop handlers do nothing.
 */
using UnityEngine;
using Nordatro;
using AssetLoad;
using Model;

namespace FormationMenuEngine
{
    [LegacyNodeCanvas.Category("FormationMenu")]
    public class FormationMenuStandbyCheckAction : LegacyNodeCanvas.ActionTask
    {
        protected override void OnExecute()
        {
            
        }

        protected override void OnUpdate()
        {

             // The state-name check keeps Standby from being sent again while the manager is
             // already in that state.
             if (!SingletonMonoBehaviour<FormationMenuManager>.Instance.startFlag &&
                 SingletonMonoBehaviour<FormationMenuManager>.Instance.CurrentStateName != "Standby")
             {
				SingletonMonoBehaviour<FormationMenuManager>.Instance.SendEvent(FormationMenuManager.SceneSendKey.Standby);
            }
        }

        protected override void OnStop()
        {
            
        }
    }
}
