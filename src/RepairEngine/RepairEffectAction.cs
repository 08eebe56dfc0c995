/*
 * On entry, calls OnNoButton on the repair carte and then starts the repair effect; no scene event
 * is sent here, and the update and stop steps are empty.
 */
namespace RepairEngine 
{
    using Nordatro;
    using LegacyNodeCanvas;
    using UnityEngine;

    [Category("Repair")]
    public class RepairEffectAction : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<RepairMaker>.Instance.RepairCarte.OnNoButton();
            SingletonMonoBehaviour<RepairEffectController>.Instance.EffectStart();
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
        }
    }
}
