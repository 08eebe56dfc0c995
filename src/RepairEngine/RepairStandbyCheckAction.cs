/*
 * Each update, sends Standby when startFlag is false and the current state is not named "Standby",
 * so the event is not sent again while already in Standby.
 */
namespace RepairEngine 
{
    using Nordatro;
    using LegacyNodeCanvas;
    using Global;

    [Category("Repair")]
    public class RepairStandbyCheckAction : ActionTask
    {
        protected override void OnUpdate()
        {
            if (SingletonMonoBehaviour<RepairSceneManager>.Instance.startFlag == false && SingletonMonoBehaviour<RepairSceneManager>.Instance.CurrentStateName != "Standby")
                SingletonMonoBehaviour<RepairSceneManager>.Instance.SendEvent(RepairSceneManager.SceneSendKey.Standby);
        }
    }
}
