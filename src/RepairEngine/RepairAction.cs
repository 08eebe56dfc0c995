/*
 * Scene-graph task that starts loading the repair scene on entry and, on each update, switches to
 * it once it reports ready.
 */
using LegacyNodeCanvas;
using Nordatro;

namespace RepairEngine
{
    [global::LegacyNodeCanvas.Category("SceneManager")]
    public class RepairAction : SceneActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<RepairScene>.Instance.LoadStart();
        }

        protected override void OnUpdate()
        {
            if (SingletonMonoBehaviour<RepairScene>.Instance.IsReady)
                SwitchScene(SingletonMonoBehaviour<RepairScene>.Instance);
        }
    }
}
