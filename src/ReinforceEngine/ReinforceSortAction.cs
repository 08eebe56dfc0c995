/*
 * Turns on sorting and the sort receiver when the task starts, and turns both off when it stops.
 * Whatever transition ends the task, sort mode is closed on the way out.
 */
namespace ReinforceEngine
{
    using LegacyNodeCanvas;
    using Nordatro;
    using UnityEngine;

    [Category("Reinforce")]
    public class ReinforceSortAction : ActionTask
    {

        protected override void OnExecute()
        {
            SingletonMonoBehaviour<ObjectController>.Instance.SortStart(true);
            SingletonMonoBehaviour<ObjectController>.Instance.SortReceiverActive(true);
        }

        protected override void OnUpdate()
        {

        }

        protected override void OnStop()
        {
            SingletonMonoBehaviour<ObjectController>.Instance.SortStart(false);
            SingletonMonoBehaviour<ObjectController>.Instance.SortReceiverActive(false);
        }
    }
}
