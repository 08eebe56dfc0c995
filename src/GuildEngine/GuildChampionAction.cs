/*
 * Guild node-canvas action that keeps the scene manager's ChampionUI root active while the task
 * runs: OnExecute activates it and OnStop deactivates it.
 */
using Nordatro;

namespace GuildEngine
{
    [LegacyNodeCanvas.Category("Guild")]
    public class GuildChampionAction : LegacyNodeCanvas.ActionTask
    {
        protected override void OnExecute()
        {
            var manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
            manager.ChampionUI.RootActive(true);
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            var manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
            manager.ChampionUI.RootActive(false);
        }
    }
}
