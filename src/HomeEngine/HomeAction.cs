/*
 * Scene-manager action that marks the home scene as loading on entry and, on each update, switches
 * to it once the home scene reports ready through LoadFinish.
 */
using LegacyNodeCanvas;
using Nordatro;

namespace HomeEngine
{
    [Category("SceneManager")]
    public class HomeAction : SceneActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<HomeScene>.Instance.LoadStart();
        }

        protected override void OnUpdate()
        {
            if (SingletonMonoBehaviour<HomeScene>.Instance.IsReady)
            {
                SwitchScene(SingletonMonoBehaviour<HomeScene>.Instance);
            }
        }
    }
}
