/*
 * Scene-manager task that starts the party scene's load, then switches to it once PartyScene
 * reports ready.
 */
using Nordatro;
using PartyEngine;

namespace PartyEngine
{
    [LegacyNodeCanvas.Category("SceneManager")]
    public class PartyAction : SceneActionTask
    {
        protected override void OnExecute()
        {
            PartyScene.Instance.LoadStart();
        }

        protected override void OnUpdate()
        {
            if (PartyScene.Instance.IsReady)
            {
                SwitchScene(PartyScene.Instance);
            }
        }
    }
}
