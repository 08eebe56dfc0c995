/*
 * Opens the remodel top list. OnExecute enables the scroll camera and RemodelMaker's receiver, and
 * sets up the camera. It shows the scroll bar, resets its position and fits the camera straight
 * away, without waiting for a window tween. It then calls ChangeMode, shows the header, sets up
 * the sort, and resizes the selected effect's face. It also shows the remodel root and sort
 * button, resets the face texture, and sets the header to Modify with the Forge tips. OnStop turns
 * the receiver, sort button, scrolling and scroll camera back off.
 */
using LegacyNodeCanvas;
using UnityEngine;
using Global.UI;
using Nordatro;

namespace ReinforceEngine
{
    [Category("Reinforce")]
    public class RemodelTopAction : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ScrollCameraActive(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.ReceiverEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.SetupCamera();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ScrollBarRootEnable(true);
            // The scroll bar is reset before the fit coroutine starts, so the fit begins from the
            // reset position.
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ResetScrollBarPosition();
            StartCoroutine(SingletonMonoBehaviour<ReinforceMaker>.Instance.ScrollCameraFit());
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ChangeMode();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.HeaderEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.BalloonEnable(false);
            SingletonMonoBehaviour<ReinforceSceneManager>.Instance.Sort.Setup();
            // This uses the SelectedEffect on ReinforceMaker, while RemodelExecuteAction uses the
            // one on RemodelMaker.
            SingletonMonoBehaviour<ReinforceMaker>.Instance.SelectedEffect.FaceSetNativeSize();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.RemodelRootEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.SortButtonEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.FaceTextureReset();
            SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager => {
                manager.HeaderButton.ActiveLabel(Global.UI.HeaderLabel.Modify);
                manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.Forge);
            });
        }

        protected override void OnUpdate() { }
        /// <summary>
        /// The remodel root and header stay visible on exit; only the receiver, sort button,
        /// scrolling and scroll camera are turned off.
        /// </summary>
        protected override void OnStop()
        {
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.ReceiverEnable(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.SortButtonEnable(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ScrollStop();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ScrollCameraActive(false);
        }
    }
}
