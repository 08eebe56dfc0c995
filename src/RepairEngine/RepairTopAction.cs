/*
 * Sets up the repair top screen. It toggles RepairMaker's UI parts, sets up the docks, signals
 * load finish and shows the repair tutorial popup when SceneFront exists. It also enables the back
 * button and sets the header label and tips. The cran cut-in plays unless the cran is already
 * shown, and the repair list root is enabled at the end of the frame. Leaving the state disables
 * the back button again.
 */
namespace RepairEngine 
{
    using Nordatro;
    using Global;
    using System.Collections;
    using LegacyNodeCanvas;
    using Menu;
	using UnityEngine;

    [Category("Repair")]
    public class RepairTopAction : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<RepairMaker>.Instance.ScrollBarTouchRootEnable(true);
            SingletonMonoBehaviour<RepairMaker>.Instance.SlideAreaColliderEnable(false);
            SingletonMonoBehaviour<RepairMaker>.Instance.FadeTextureEnable(false);
            SingletonMonoBehaviour<RepairMaker>.Instance.SetBackButton(true);
            SingletonMonoBehaviour<RepairMaker>.Instance.ScrollCameraActive(false);
			SingletonMonoBehaviour<RepairMaker>.Instance.ObjectsWindowTween(false, () => { });
            SingletonMonoBehaviour<RepairMaker>.Instance.ReceiverEnable(false);
            SingletonMonoBehaviour<RepairMaker>.Instance.ShopHeaderEnable(true);
            SingletonMonoBehaviour<RepairMaker>.Instance.sortButtonEnable(false);
            SingletonMonoBehaviour<RepairMaker>.Instance.RootObjectEnable(true);

            // The docks are set up before LoadFinish is called.
            SingletonMonoBehaviour<RepairMaker>.Instance.SetupRepairDocks();

            SingletonMonoBehaviour<RepairScene>.Instance.LoadFinish();

            SceneFront sceneFront = SingletonMonoBehaviour<SceneFront>.Instance;
            // The Unity object check skips the popup when SceneFront has no instance or it has
            // been destroyed.
            if (sceneFront)
                sceneFront.PopupTutorial.Show(PopupTutorial.Type.tutorial_popup_repair);

            // Paired with OnStop, which disables the back button again when this state ends.
            SceneManager.TryAction((scene) => scene.BackButton.IsEnable = true);

            SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager =>
            {
                manager.HeaderButton.ActiveLabel(Global.UI.HeaderLabel.Repair);
                manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.Asklepios);
            });


            //クランが表示状態じゃない場合にカットインを再生する
            if (!SingletonMonoBehaviour<RepairEffectController>.Instance.cranStayFlag)
            {
                SingletonMonoBehaviour<RepairMaker>.Instance.CranCutin();
            }

            // The list root is enabled through a coroutine instead of directly, so it comes on
            // only at the end of the current frame.
            StartCoroutine(RootEnable());
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            SceneManager.TryAction((scene) => scene.BackButton.IsEnable = false);
        }

        IEnumerator RootEnable()
        {
            // Waiting for the end of the frame turns the list root on after the other roots set in
            // OnExecute have been through this frame.
            yield return new WaitForEndOfFrame();
            SingletonMonoBehaviour<RepairMaker>.Instance.RepairListRootEnable(true);
        }
    }
}
