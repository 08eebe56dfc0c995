/*
 * Guild node-canvas action that builds EmblemDetailUI's costs and shows its root on start, then
 * hides the root and destroys its objects on stop.
 */
using Nordatro;

namespace GuildEngine
{
    [LegacyNodeCanvas.Category("Guild")]
    public class GuildEmblemDetailAction : LegacyNodeCanvas.ActionTask
    {
        protected override void OnExecute()
        {
            var manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
            manager.EmblemDetailUI.CreateCosts();
            manager.EmblemDetailUI.RootActive(true);
            // Turns off the emblem success animation while the detail opens; OnStop does not turn
            // it back on.
            manager.EmblemUI.SuccessAnimationEnable(false);
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            var manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
            manager.EmblemDetailUI.RootActive(false);
            manager.EmblemDetailUI.DestroyObjects();
        }
    }
}
