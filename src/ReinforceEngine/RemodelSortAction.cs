/*
 * Turns RemodelMaker's sort and sort receiver on when the state is entered and off when it stops.
 * Nothing runs per update, so sorting is active exactly while this state is running.
 */
using LegacyNodeCanvas;
using UnityEngine;
using Nordatro;

namespace ReinforceEngine
{
    [Category("Reinforce")]
    public class RemodelSortAction : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.SortStart(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.SortReceiverActive(true);
        }

        protected override void OnUpdate() { }

        protected override void OnStop()
        {
            // This mirrors OnExecute with false, so that leaving the state always closes the sort
            // and its receiver.
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.SortStart(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.SortReceiverActive(false);
        }
    }
}
