/*
 * Prepares a remodel while the objects window closes. OnExecute shows Mochi, runs SetupExecute,
 * initializes EvolveRoot, and activates the execute UI. It then closes the window with
 * CameraEnable as the callback, disables the receiver, starts the selected effect, and shows the
 * window object and parameters. OnUpdate moves to RemodelExecute once RemodelReadyFlag is set, and
 * OnStop clears that flag.
 */
using LegacyNodeCanvas;
using UnityEngine;
using Nordatro;

namespace ReinforceEngine
{
    [Category("Reinforce")]
    public class RemodelReadyAction : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<ReinforceMaker>.Instance.MochiEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.SetupExecute();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.EvolveRoot.Initialize();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.ExecuteUIActive(true);
            // CameraEnable runs only when the close tween completes, so the remodel button is
            // turned off after the window has closed, not immediately.
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ObjectsWindowTween(false, CameraEnable);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ReceiverEnable(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.SelectedEffectStart();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.WindowObjectEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.ParametersEnable(true);
        }

        protected override void OnUpdate()
        {
            // 強化合成Readyフラグが立ったら強化合成準備完了状態に移行する
            if (Menu.FlagManager.RemodelReadyFlag)
            {
                SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.RemodelExecute);
            }
        }

        protected override void OnStop()
        {
            // Clearing the flag on exit stops a later entry from jumping straight to
            // RemodelExecute.
            Menu.FlagManager.RemodelReadyFlag = false;
        }

        /// <summary>
        /// Only turns off ReinforceMaker's remodel button; it is used as the completion callback
        /// for the window close.
        /// </summary>
        void CameraEnable()
        {
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelButtonEnable(false);
        }
    }
}
