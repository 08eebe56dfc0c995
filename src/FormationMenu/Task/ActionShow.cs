/*
 * On entry, calls TryShowLoading with false and activates the formation menu UI.
 */
using UnityEngine;
using NodeCanvas.Framework;

namespace FormationMenu.Task
{
    using Nordatro;

    public class ActionShow : FormationMenuActionTask
    {
        protected override string info { get{ return "Show"; } }

        protected override void OnExecute ()
        {
            SceneFront.TryShowLoading(false);
            FormationMenuManager.UI.SetActive(true);
        }
    }
}
