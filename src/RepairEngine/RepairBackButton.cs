/*
 * Back button whose target depends on the repair scene's state: from Top it returns to Home, from
 * WeaponSelect it goes back to Top, and any other state ignores the tap.
 */
using Nordatro;
using UnityEngine;

namespace RepairEngine
{
    public class RepairBackButton : MonoBehaviour
    {
        private void OnClick()
        {
            switch (SingletonMonoBehaviour<RepairSceneManager>.Instance.CurrentStateName)
            {
                case "Top":
                    SceneManager.TrySendEvent(SceneSendKey.Home);
                    break;

                case "WeaponSelect":
                    SingletonMonoBehaviour<RepairSceneManager>.TryAction(manager =>
                        manager.SendEvent(RepairSceneManager.SceneSendKey.Top));
                    break;
            }
        }
    }
}
