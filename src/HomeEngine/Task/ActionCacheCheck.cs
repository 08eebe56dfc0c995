/*
 * A load step that succeeds when the isCache parameter is set and user data is already present; in
 * that case it also finishes home loading at once. Otherwise it fails, letting the graph branch.
 */
using Menu;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace HomeEngine.Task
{
    public class ActionCacheCheck : HomeLoadTask
    {
        public BBParameter<bool> isCache;

        protected override string info
        {
            get { return "CacheCheck"; }
        }

        protected override void OnExecute()
        {
            if(isCache.value && HomeScene.State.Data.MyData != null) {
                HomeScene.Instance.LoadFinish();
                EndAction(true);
            }
            else {
                EndAction(false);
            }
        }
    }
}
