/*
 * Builds the remodel execute screen. OnExecute first prepares the execute data and the remodel
 * button on RemodelMaker. It then shows Mochi, the reinforce button, the effect root, the selected
 * effect's UI frame, the remodel root and the execute UI. At the same time it hides the reinforce
 * root, stops scrolling, and turns off the sort button and scroll camera. Finally it calls
 * ChangeMode and sets the header to Modify with the Forge tips. OnUpdate is empty, so the state is
 * left only through events sent from elsewhere.
 */
using LegacyNodeCanvas;
using UnityEngine;
using Global;
using Nordatro;

namespace ReinforceEngine
{
    [Category("Reinforce")]
    public class RemodelExecuteAction : ActionTask
    {
        protected override void OnExecute()
        {
            // SetupExecute runs before SetupRemodelButton, and the button is set up before any of
            // the UI below is shown.
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.SetupExecute();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.SetupRemodelButton();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.MochiEnable(true);
            // This button belongs to RemodelMaker, while the reinforce root hidden on the next
            // line belongs to ReinforceMaker.
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.ReinforceButtonEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ReinforceRootEnable(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ScrollStop();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.SortButtonEnable(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ScrollCameraActive(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.EffectRootEnable(true);
            // ChangeMode takes no argument, so the mode it switches to is decided inside
            // ReinforceMaker. RemodelTopAction calls it as well.
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ChangeMode();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.SelectedEffect.UIFrameEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.RemodelRootEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.ExecuteUIActive(true);
            SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager => {
                manager.HeaderButton.ActiveLabel(Global.UI.HeaderLabel.Modify);
                manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.Forge);
            });
        }

        protected override void OnUpdate() { }

        protected override void OnStop()
        {
            // This turns off the remodel button on ReinforceMaker, not the one prepared by
            // RemodelMaker.SetupRemodelButton on entry.
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelButtonEnable(false);
        }
    }
}
