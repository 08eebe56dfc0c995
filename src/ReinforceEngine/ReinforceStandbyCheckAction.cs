/*
 * Acts as a watchdog that returns the scene to standby when something outside the reinforce screen
 * changes its state. Only OnUpdate does any work: while reinforceStartFlag is clear and the
 * current status is not "Standby", it sends the Standby event.
 */
using LegacyNodeCanvas;
using UnityEngine;
using Nordatro;

namespace ReinforceEngine
{
    [Category("Reinforce")]
    public class ReinforceStandbyCheckAction : ActionTask
    {
        protected override void OnExecute()
        {
        }

        protected override void OnUpdate()
        {
            // 強化画面に来ていない＝外部からの操作が発生した場合、
            // スタンバイ状態に移行させる
            if (!SingletonMonoBehaviour<ReinforceSceneManager>.Instance.reinforceStartFlag)
            {
                // This status check keeps Standby from being sent again on every update once the
                // scene is already in that state.
                if (SingletonMonoBehaviour<ReinforceSceneManager>.Instance.CurrentStatus != "Standby")
                {
                    SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.Standby);
                }
            }
        }

        protected override void OnStop()
        {
        }
    }
}
