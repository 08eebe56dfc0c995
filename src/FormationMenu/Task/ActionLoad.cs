/*
 * A state machine action that marks the formation menu scene ready, then ends once the scene has
 * been enabled.
 */
using UnityEngine;
using NodeCanvas.Framework;

namespace FormationMenu.Task
{
    using Nordatro;

    public class ActionLoad : FormationMenuActionTask
    {
        protected override string info { get{ return "Load"; } }

        protected override void OnExecute()
        {
            FormationMenuManager.Scene.LoadFinish();
        }
        protected override void OnUpdate()
        {
            if (FormationMenuManager.Scene.IsEnable)
            {
                EndAction();
            }
        }
    }
}
