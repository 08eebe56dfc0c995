/*
 * Lifts the frame-rate cap with SetFPS(-1) and starts the StartEvolve animation that plays while
 * waiting for the API. OnUpdate sends RemodelEffect once RemodelApiEndFlag is set.
 */
using LegacyNodeCanvas;
using UnityEngine;
using Nordatro;

namespace ReinforceEngine
{
    [Category("Reinforce")]
    public class RemodelEffectWaitAction : ActionTask
    {
        protected override void OnExecute()
        {
            // FPS開放
            Nordatro.Setting.SetFPS(-1);

            // API前待機演出（合成エフェクトで押下感を出すため）
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.StartEvolve();
        }

        protected override void OnUpdate()
        {
            // APIから合成エフェクトへ移行
            if (Menu.FlagManager.RemodelApiEndFlag)
            {
                SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.RemodelEffect);
            }
        }

        protected override void OnStop()
        {
            // The flag is cleared on exit, so a later entry waits for a new API result instead of
            // passing through at once.
            Menu.FlagManager.RemodelApiEndFlag = false;
        }
    }
}
