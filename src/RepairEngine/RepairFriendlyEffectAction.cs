/*
 * Starts the friendly repair effect on entry; the update and stop steps do nothing, and no scene
 * event is sent from here.
 */
namespace RepairEngine 
{
    using Nordatro;
    using LegacyNodeCanvas;

    [Category("Repair")]
    public class RepairFriendlyEffectAction : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<RepairEffectController>.Instance.FriendlyEffectStart();
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
        }
    }
}
