/*
 * Guild node-canvas action that builds the guild entries on the scene manager's BattleTopUI when
 * the task starts and destroys them again when it stops.
 */
using Nordatro;

namespace GuildEngine
{
    [LegacyNodeCanvas.Category("Guild")]
    public class GuildBattleTopAction : LegacyNodeCanvas.ActionTask
    {
        protected override void OnExecute()
        {
            var manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
            manager.BattleTopUI.CreateGuilds();
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            var manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
            manager.BattleTopUI.DestroyGuilds();
        }
    }
}
