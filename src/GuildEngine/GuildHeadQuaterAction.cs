/*
 * Guild node-canvas action that keeps the scene manager's HeadQuaterUI root active while the task
 * runs: OnExecute activates it and OnStop deactivates it.
 */
using Nordatro;
using DG.Tweening;
using Global.UI;

namespace GuildEngine
{
    [LegacyNodeCanvas.Category("Guild")]
    public class GuildHeadQuaterAction : LegacyNodeCanvas.ActionTask
    {
        protected override void OnExecute()
        {
            var manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
            manager.HeadQuaterUI.RootActive(true);
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            var manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
            manager.HeadQuaterUI.RootActive(false);
        }
    }
}
