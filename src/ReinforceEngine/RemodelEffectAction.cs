/*
 * Starts the evolve effect on RemodelMaker when entered and then waits. OnUpdate is empty, so the
 * transition out must come from elsewhere. On exit, RemodelTextureLoadFlag is cleared.
 */
using LegacyNodeCanvas;
using UnityEngine;
using Nordatro;

namespace ReinforceEngine
{
    [Category("Reinforce")]
    public class RemodelEffectAction : ActionTask
    {
        protected override void OnExecute()
        {
            // エフェクトのキュー登録から待機
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.EvolveEffectStart();
        }

        protected override void OnUpdate() { }

        protected override void OnStop()
        {
            Menu.FlagManager.RemodelTextureLoadFlag = false;
        }
    }
}
