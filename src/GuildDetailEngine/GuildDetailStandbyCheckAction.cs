/*
 * Polls each update and sends Standby when startFlag has been cleared, for example by
 * GuildDetail.OnClose, while the current state is named anything other than "Standby"; the name
 * check stops it from sending again once there.
 */
using LegacyNodeCanvas;
using Nordatro;

namespace GuildDetailEngine
{
    [Category("GuildDetail")]
    public class GuildDetailStandbyCheckAction : ActionTask
    {
        protected override void OnExecute()
        {

        }

        protected override void OnUpdate()
        {
            if (!SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.startFlag && SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.CurrentStateName != "Standby")
            {
                SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.SendEvent(GuildDetailSceneManager.SceneSendKey.Standby);
            }
        }

        protected override void OnStop()
        {

        }
    }
}
