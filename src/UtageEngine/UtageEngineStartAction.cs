/*
 * A state machine action that starts the Utage scene engine. While the loaded flag is set, it
 * sends ScenerioStart on each update. Stopping the action clears the flag, so a later run waits
 * for a new load.
 */
using LegacyNodeCanvas;
using Nordatro;
using Menu;

namespace UtageEngine
{
    [Category("Utage")]
    public class UtageEngineStartAction : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<UtageSceneManager>.Instance.EngineStart();
        }

        protected override void OnUpdate()
        {
            if (FlagManager.IsUtageEngineLoaded)
            {
                SingletonMonoBehaviour<UtageSceneManager>.Instance.SendEvent(
                    UtageSceneManager.SceneSendKey.ScenerioStart);
            }
        }

        protected override void OnStop()
        {
            FlagManager.IsUtageEngineLoaded = false;
        }
    }
}
