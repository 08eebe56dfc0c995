/*
 * On entry, sets the frame rate to -1, clears the controller's done flag and starts its
 * EffectSetup coroutine, then sends Effect on the first update that sees the flag set.
 */
namespace RepairEngine 
{
    using Nordatro;
    using LegacyNodeCanvas;

    [Category("Repair")]
    public class RepairEffectSetupAction : ActionTask
    {
        protected override void OnExecute()
        {
            Setting.SetFPS(-1);

            // Cleared before the coroutine starts, so a flag left true by an earlier setup cannot
            // send Effect at once.
            SingletonMonoBehaviour<RepairEffectController>.Instance.setupDoneFlag = false;
            StartCoroutine(SingletonMonoBehaviour<RepairEffectController>.Instance.EffectSetup());
        }

        protected override void OnUpdate()
        {
            if (SingletonMonoBehaviour<RepairEffectController>.Instance.setupDoneFlag)
            {
                SingletonMonoBehaviour<RepairSceneManager>.Instance.SendEvent(RepairSceneManager.SceneSendKey.Effect);
            }
        }

        protected override void OnStop()
        {
        }
    }
}
