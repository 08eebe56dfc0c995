/*
 * Graph action for the idle supply state. On entry it hides the top UI, calls SupplyClean,
 * destroys generated children and the scroll view, empties the party list, and turns off the
 * header, scroll view and supply root. On each update, once SupplySceneManager.startFlag is set,
 * it sends DataLoad to start the load chain.
 */
using UnityEngine;

using Nordatro;

namespace SupplyEngine
{
    [ParadoxNotion.Design.Category("Supply")]
    public class SupplyStandbyAction : NodeCanvas.Framework.ActionTask
    {
        protected override void OnExecute()
        {
            Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.UiTopEnable(false);
            Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.SupplyClean();
            Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.DestroyChildren();
            Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.DestroyScrollView();
            Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.partyList.Clear();
            Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.HeaderEnable(false);
            Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.ScrollViewEnable(false);
            Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.SupplyRootEnable(false);
        }

        protected override void OnUpdate()
        {
            // The event is sent on every update while startFlag remains set.
            if (SingletonMonoBehaviour<SupplySceneManager>.Instance.startFlag)
            {
                SingletonMonoBehaviour<SupplySceneManager>.Instance.SendEvent(SupplySceneManager.SceneSendKey.DataLoad);
            }
        }

        protected override void OnStop()
        {
        }
    }
}
