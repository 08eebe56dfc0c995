/*
 * Graph action that only enables the back button while it runs and disables it on stop; its empty
 * OnUpdate never calls EndAction, so it keeps running until the graph stops it.
 */
using Nordatro;
using Nordatro.Data;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace GachaEngine.Task
{
    public class ActionSale : GachaActionTask
    {
        protected override string info
        {
            get
            {
                return "Sale";
            }
        }

        protected override void OnExecute()
        {
            SceneManager.TryAction(scene => scene.BackButton.IsEnable = true);
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            SceneManager.TryAction(scene => scene.BackButton.IsEnable = false);
        }
    }
}
