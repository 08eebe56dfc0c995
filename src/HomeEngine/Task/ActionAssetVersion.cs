/*
 * A load step that runs AssetController.VersionUpdate and succeeds within the same OnExecute call,
 * taking no extra frame.
 */
using Nordatro;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace HomeEngine.Task
{
    public class ActionAssetVersion : HomeLoadTask
    {
        protected override string info
        {
            get { return "AssetVersion"; }
        }

        protected override void OnExecute()
        {
            AssetController.VersionUpdate();
            EndAction();
        }
    }
}
