/*
 * Opens the reinforce top list. OnExecute shows the scroll bar, sort button and header, and opens
 * the objects window. When the window tween finishes, it resets the scroll bar and starts
 * ScrollCameraFit as a coroutine on this task. It then sets up the sort and the camera, shows the
 * reinforce tutorial popup, enables the back button, and sets the header label to Enhance with the
 * Reinforce tips. OnStop turns off the back button, scrolling, sort button, window, scroll camera
 * and receiver again.
 */
using LegacyNodeCanvas;
using UnityEngine;
using Nordatro;
using Global;
using Global.UI;

namespace ReinforceEngine
{
    [Category("Reinforce")]
    public class ReinforceTopAction : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ScrollBarRootEnable(true);
            // The scroll bar reset and the camera fit run only in the tween's completion callback,
            // so they act on the window after it has finished opening.
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ObjectsWindowTween(true, () => {
                SingletonMonoBehaviour<ReinforceMaker>.Instance.ResetScrollBarPosition();
                // The coroutine is started by this task, not by ReinforceMaker.
                StartCoroutine(SingletonMonoBehaviour<ReinforceMaker>.Instance.ScrollCameraFit());
            });
            SingletonMonoBehaviour<ReinforceMaker>.Instance.SortButtonEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RootObjectEnable(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.HeaderEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelButtonEnable(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.BalloonEnable(false);
            SingletonMonoBehaviour<ReinforceSceneManager>.Instance.Sort.Setup();

            SingletonMonoBehaviour<ReinforceMaker>.Instance.SetupCamera();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ScrollCameraActive(true);
            SingletonMonoBehaviour<SceneFront>.TryAction((front) => {
                front.PopupTutorial.Show(PopupTutorial.Type.tutorial_popup_reinforce);
            });
            // The back button is enabled only while this state runs, and OnStop turns it off
            // again.
            SingletonMonoBehaviour<Nordatro.SceneManager>.TryAction((scene) => {scene.BackButton.IsEnable = true; });
            SingletonMonoBehaviour<Global.UI.Manager>.TryAction((manager) => {
                manager.HeaderButton.ActiveLabel(Global.UI.HeaderLabel.Enhance);
                manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.Reinforce);
            });
        }

        protected override void OnStop()
        {
            SingletonMonoBehaviour<Nordatro.SceneManager>.TryAction((scene) => {scene.BackButton.IsEnable = false; });
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ScrollStop();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.SortButtonEnable(false);
            // Closing with an empty callback means the reset and fit from the open callback are
            // not repeated when the window closes.
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ObjectsWindowTween(false, () => { });
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ScrollCameraActive(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ReceiverEnable(false);
        }
    }
}
