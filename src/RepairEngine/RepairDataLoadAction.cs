/*
 * On entry, sets the frame rate to 30 and starts loading docks, then sends MakeDock once
 * IsUserWeaponLoaded is true.
 */
namespace RepairEngine
{
    using Nordatro;
    using LegacyNodeCanvas;
    using Menu;

    [Category("Repair")]
    public class RepairDataLoadAction : ActionTask
    {
        protected override void OnExecute()
        {
            Setting.SetFPS(30);
            StartCoroutine(SingletonMonoBehaviour<RepairMaker>.Instance.GetDocks());
        }

        protected override void OnUpdate()
        {
            if (FlagManager.IsUserWeaponLoaded)
            {
                SingletonMonoBehaviour<RepairSceneManager>.Instance.SendEvent(RepairSceneManager.SceneSendKey.MakeDock);
            }
        }

        protected override void OnStop()
        {
            // Clearing the flag on exit makes the next entry wait for a fresh load.
            FlagManager.IsUserWeaponLoaded = false;
        }
    }
}
