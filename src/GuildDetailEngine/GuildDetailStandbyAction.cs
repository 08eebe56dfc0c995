/*
 * Standby state of the detail scene: on entry it hides header, footer, background, camera and
 * panel root, then each update polls the manager and sends Load once startFlag is set and guildId
 * is positive, as the static Show method arranges.
 */
using LegacyNodeCanvas;
using Nordatro;

namespace GuildDetailEngine
{
    [Category("GuildDetail")]
    public class GuildDetailStandbyAction : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.General.HeaderActive(false);
            SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.General.FooterActive(false);
            SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.General.BgActive(false);
            SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.CameraEnable(false);
            SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.Detail.RootActive(false);
        }

        protected override void OnUpdate()
        {
            // A guildId of 0, as OnClose leaves it, keeps the scene in standby even if startFlag
            // is set.
            if (SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.startFlag && SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.guildId > 0)
            {
                SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.SendEvent(GuildDetailSceneManager.SceneSendKey.Load);
            }
        }

        protected override void OnStop()
        {

        }
    }
}
