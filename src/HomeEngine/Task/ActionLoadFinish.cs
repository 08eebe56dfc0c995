/*
 * A load step that tells the home scene loading is done, then stays running until HomeScene
 * reports it is enabled.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace HomeEngine.Task
{
    public class ActionLoadFinish : HomeLoadTask
    {
        protected override string info
        {
            get { return "LoadFinish"; }
        }

        protected override void OnExecute()
        {
            HomeScene.Instance.LoadFinish();
        }

        protected override void OnUpdate()
        {
            if(HomeScene.Instance.IsEnable) {
                EndAction();
            }
        }
    }
}
