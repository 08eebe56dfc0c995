/*
 * Starts the RemodelEffectFinish coroutine and polls RemodelFinishFlag, sending RemodelExecute
 * once the flag is set. On exit, the frame rate is set back to 20 and the flag is cleared.
 */
using LegacyNodeCanvas;
using UnityEngine;
using Nordatro;

namespace ReinforceEngine
{
    [Category("Reinforce")]
    public class RemodelEffectFinishAction : ActionTask
    {
        protected override void OnExecute()
        {
            // 終了演出開始
            StartCoroutine(SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.RemodelEffectFinish());
        }

        protected override void OnUpdate()
        {
            if (Menu.FlagManager.RemodelFinishFlag)
            {
                // フィニッシュフラグが立ったら強化執行画面へ
                SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.RemodelExecute);
            }
        }

        protected override void OnStop()
        {
            // This undoes the SetFPS(-1) from RemodelEffectWaitAction, so the cap is lifted only
            // across the effect states.
            Nordatro.Setting.SetFPS(20);
            // Clearing the flag stops the next entry into this state from moving on to
            // RemodelExecute straight away.
            Menu.FlagManager.RemodelFinishFlag = false;
        }
    }
}
