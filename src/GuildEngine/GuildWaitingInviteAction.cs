/*
 * Action task for the pending invite screen. On entry it shows the waiting invite UI and calls its
 * Setup; on stop it hides that UI again.
 */
using Nordatro;
using UnityEngine;
using Global;
using LegacyNodeCanvas;
using Menu;

namespace GuildEngine
{
    [Category("Guild")]
    public class GuildWaitingInviteAction : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.WaitingInviteUI.RootActive(true);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.WaitingInviteUI.Setup();
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.WaitingInviteUI.RootActive(false);
        }
    }
}
