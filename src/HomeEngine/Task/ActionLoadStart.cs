/*
 * A load step that shows the loading screen and succeeds within the same call.
 */
using Nordatro;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace HomeEngine.Task
{
    public class ActionLoadStart : HomeLoadTask
    {
        protected override string info
        {
            get { return "LoadStart"; }
        }

        protected override void OnExecute()
        {
            SceneFront.TryShowLoading(true, true);
            EndAction();
        }
    }
}
