/*
 * Scene task for the gacha screen. On entry it starts GachaScene loading, and each frame it checks
 * the scene and switches to it once it reports ready.
 */
using UnityEngine;
using Nordatro;

namespace GachaEngine
{
    public class GachaAction : SceneActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<GachaScene>.Instance.LoadStart();
        }

        protected override void OnUpdate()
        {
            if (SingletonMonoBehaviour<GachaScene>.Instance.IsReady)
            {
                SwitchScene(SingletonMonoBehaviour<GachaScene>.Instance);
            }
        }
    }
}
