/*
 * Scene-switch task for the item screen. On execute it starts the scene's load, then polls each
 * update and switches to the scene once LoadFinish has set IsReady.
 */
using NodeCanvas.Framework;
using LegacyNodeCanvas;
using Nordatro;
using Menu.NC;

namespace ItemEngine
{
    [Category("SceneManager")]
    public class ItemAction : SceneActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<ItemScene>.Instance.LoadStart();
        }

        protected override void OnUpdate()
        {
            if (SingletonMonoBehaviour<ItemScene>.Instance.IsReady)
                SwitchScene(SingletonMonoBehaviour<ItemScene>.Instance);
            
        }
    }
}
