/*
 * Guild node-canvas action that enables the LaunchUI root object and starts the mission BGM on
 * start; on stop it disables the root but leaves the BGM playing.
 */
using Nordatro;

namespace GuildEngine
{
    [LegacyNodeCanvas.Category("Guild")]
    public class GuildLaunchAction : LegacyNodeCanvas.ActionTask
    {
        protected override void OnExecute()
        {
            var manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
            manager.LaunchUI.RootObjectEnable(true);
            manager.PlayMissionBgm();
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            var manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
            manager.LaunchUI.RootObjectEnable(false);
        }
    }
}
