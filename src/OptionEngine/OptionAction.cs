/*
 * Scene-manager task that starts loading the option scene once, then checks every update and
 * switches to it as soon as OptionScene reports ready.
 */
using Global.UI;
using LegacyNodeCanvas;
using Nordatro;
using Model;
using Network;
using OptionEngine.UI;

namespace OptionEngine
{
    public class OptionAction : SceneActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<OptionScene>.Instance.LoadStart();
        }

        protected override void OnUpdate()
        {
            if (SingletonMonoBehaviour<OptionScene>.Instance.IsReady == false)
            {
                return;
            }

            SwitchScene(SingletonMonoBehaviour<OptionScene>.Instance);
        }
    }
}
