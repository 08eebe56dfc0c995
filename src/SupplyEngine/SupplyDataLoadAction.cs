/*
 * Graph action that sets 30 FPS, shows the loading screen and starts the deck reload. On each
 * update it polls FlagManager.IsUserDeckLoaded, and once the flag is set it clears the load flags
 * and moves the supply scene to PartyList.
 */
using UnityEngine;

using Nordatro;
using Menu;
using FormationEngine;

namespace SupplyEngine
{
    [ParadoxNotion.Design.Category("Supply")]
    public class SupplyDataLoadAction : NodeCanvas.Framework.ActionTask
    {
        protected override void OnExecute()
        {
            Setting.SetFPS(30);
            SceneManager.SetLoading(true);
            StartCoroutine(new PartyDataLoad().ParallelLoad(false));
        }

        protected override void OnUpdate()
        {
            if (FlagManager.IsUserDeckLoaded)
            {
                FlagManager.IsFormationWeaponLoaded = false;
                FlagManager.IsFormationJobLoaded = false;
                // Clearing the flag here means a later load starts from false and waits for its
                // own callback.
                FlagManager.IsUserDeckLoaded = false;

                SingletonMonoBehaviour<SupplySceneManager>.Instance.SendEvent(SupplySceneManager.SceneSendKey.PartyList);
            }
        }

        protected override void OnStop()
        {
        }
    }
}
