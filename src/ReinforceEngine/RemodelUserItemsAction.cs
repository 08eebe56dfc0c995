/*
 * Loads the user's items through RemodelMaker.SetupUserItems and waits until IsSetupUserItems is
 * set. It then goes back to the screen it came from, and on exit clears the flag.
 */
using LegacyNodeCanvas;
using UnityEngine;
using Nordatro;

namespace ReinforceEngine
{
    [Category("Reinforce")]
    public class RemodelUserItemsAction : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.SetupUserItems();
        }

        protected override void OnUpdate()
        {
            if (Menu.FlagManager.IsSetupUserItems)
            {
                // For example, if LastStatus is "Execute", the state returns to RemodelExecute.
                // Any other value, including coming from the top list, sends RemodelTop.
                if (SingletonMonoBehaviour<ReinforceSceneManager>.Instance.LastStatus == "Execute")
                {
                    SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.RemodelExecute);
                }
                else
                {
                    SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.RemodelTop);
                }
            }
        }

        protected override void OnStop()
        {
            // Clearing the flag on exit makes the next entry wait for a fresh SetupUserItems to
            // finish.
            Menu.FlagManager.IsSetupUserItems = false;
        }
    }
}
