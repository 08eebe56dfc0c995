/*
 * Sends Top once RepairMaker's makeEndFlag is set.
 */
namespace RepairEngine 
{
    using UnityEngine;
    using Menu;
    using LegacyNodeCanvas;
    using Nordatro;

    [Category("Repair")]
    public class RepairMakeDockAction : ActionTask
    {
        protected override void OnExecute()
        {
        }

        protected override void OnUpdate()
        {
            if (SingletonMonoBehaviour<RepairMaker>.Instance.makeEndFlag)
                SingletonMonoBehaviour<RepairSceneManager>.Instance.SendEvent(RepairSceneManager.SceneSendKey.Top);
        }

        protected override void OnStop()
        {
            // On leaving, sets the frame rate to 20 and clears makeEndFlag, so the next entry
            // waits for another build.
            Setting.SetFPS(20);
            SingletonMonoBehaviour<RepairMaker>.Instance.makeEndFlag = false;
        }
    }
}
