/*
 * Sends the Standby event on every update in which startFlag is false and the scene manager's
 * current state is not named Standby. This returns the guild scene to GuildStandbyAction.
 */
using Nordatro;
using UnityEngine;
using Global;
using LegacyNodeCanvas;
using Menu;

namespace GuildEngine
{
    [Category("Guild")]
    public class GuildStandbyCheckAction : ActionTask
    {
        protected override void OnExecute()
        {
        }

        protected override void OnUpdate()
        {
            if (!SingletonMonoBehaviour<GuildSceneManager>.Instance.startFlag && SingletonMonoBehaviour<GuildSceneManager>.Instance.CurrentStateName != "Standby")
            {
                SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.Standby);
            }
        }

        protected override void OnStop()
        {
        }
    }
}
