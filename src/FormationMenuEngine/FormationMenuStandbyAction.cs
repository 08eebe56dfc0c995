/*
 * Node-canvas task for the standby state. On entry it hides the menu root and back button and
 * switches the animator to its standby pose. On each update it sends the Menu event once startFlag
 * is set.
 */
using UnityEngine;
using Nordatro;
using AssetLoad;
using Model;

namespace FormationMenuEngine
{
    [LegacyNodeCanvas.Category("FormationMenu")]
    public class FormationMenuStandbyAction : LegacyNodeCanvas.ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<FormationMenuManager>.Instance.MenuUI.RootActive(false);
            SingletonMonoBehaviour<FormationMenuManager>.Instance.MenuUI.AnimationEnable(false);
            SingletonMonoBehaviour<FormationMenuManager>.Instance.MenuUI.StandbyAnimationEnable(true);
        }

        protected override void OnUpdate()
        {

            // Stays idle until FormationMenuScene.LoadStart sets startFlag on the manager.
            if(SingletonMonoBehaviour<FormationMenuManager>.Instance.startFlag)
            {
				SingletonMonoBehaviour<FormationMenuManager>.Instance.SendEvent(FormationMenuManager.SceneSendKey.Menu);
            }
        }

        protected override void OnStop()
        {

        }
    }
}
