/*
 * Shows the loading screen and builds the weapons, then sends WeaponSelect once IsRepairMakeEnd
 * turns true.
 */
namespace RepairEngine 
{
    using Nordatro;
    using LegacyNodeCanvas;

    [Category("Repair")]
    public class RepairMakeAction : ActionTask
    {
        protected override void OnExecute()
        {
            SceneFront.TryShowLoading(true, true);
            SingletonMonoBehaviour<RepairMaker>.Instance.MakeWeapons();
        }

        protected override void OnUpdate()
        {
            if (Menu.FlagManager.IsRepairMakeEnd)
            {
                SingletonMonoBehaviour<RepairSceneManager>.Instance.SendEvent(RepairSceneManager.SceneSendKey.WeaponSelect);
            }
        }

        protected override void OnStop()
        {
            // Resetting the flag on exit makes a later entry wait for a fresh build.
            Menu.FlagManager.IsRepairMakeEnd = false;
        }
    }
}
