/*
 * On entry, turns on the detail camera and panel root and hides the loading overlay that
 * GuildDetailLoadAction showed; it does nothing on later updates or on stop.
 */
using LegacyNodeCanvas;
using Nordatro;

namespace GuildDetailEngine
{
    [Category("GuildDetail")]
    public class GuildDetailShowAction : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.CameraEnable(true);
            SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.Detail.RootActive(true);
            SceneFront.TryShowLoading(false, true);
        }

        protected override void OnUpdate()
        {

        }

        protected override void OnStop()
        {

        }
    }
}
