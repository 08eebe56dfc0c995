/*
 * Scene-manager action that starts loading the collection scene when executed and switches to it
 * on an update once the scene reports ready.
 */
using Nordatro;
using LegacyNodeCanvas;

namespace CollectionEngine
{
    [Category("SceneManager")]
    public class CollectionAction : SceneActionTask
    {
        protected override void OnExecute()
        {
            CollectionScene.Instance.LoadStart();
        }

        protected override void OnUpdate()
        {
            if ( CollectionScene.Instance.IsReady )
            {
                this.SwitchScene( CollectionScene.Instance );
            }
        }
    }
}
