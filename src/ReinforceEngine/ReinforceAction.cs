/*
 * A scene-switch task. On start it asks the reinforce scene singleton to begin loading. Then on
 * each update it checks IsReady and switches to that scene once it is ready.
 */
namespace ReinforceEngine
{
    using LegacyNodeCanvas;
    using Nordatro;

    [Category("SceneManager")]
    public class ReinforceAction : SceneActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<ReinforceScene>.Instance.LoadStart();
        }

        protected override void OnUpdate()
        {
            if (SingletonMonoBehaviour<ReinforceScene>.Instance.IsReady)
            {
                this.SwitchScene(SingletonMonoBehaviour<ReinforceScene>.Instance);
            }
        }
    }
}
