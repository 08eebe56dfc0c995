/*
 * A scene-manager task that starts loading the guild scene when it executes, and on each update
 * switches to that scene once it reports IsReady.
 */
using Nordatro;
using Menu;
using LegacyNodeCanvas;

namespace GuildEngine
{
    [Category("SceneManager")]
    public class GuildAction : SceneActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<GuildScene>.Instance.LoadStart();
        }

        protected override void OnUpdate()
        {
            if (SingletonMonoBehaviour<GuildScene>.Instance.IsReady)
            {
                SwitchScene(SingletonMonoBehaviour<GuildScene>.Instance);
            }
        }
    }
}
