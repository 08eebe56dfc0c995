/*
 * Puts the repair screen in its idle state. It stops RepairMaker's coroutines and hides the back
 * button, roots, list, scroll bar, fade, receivers, camera, window, confirms, carte and cran root,
 * and it shows Cranberry. It then destroys the built weapons and starts the effect setup. Each
 * update it checks startFlag and sends DataLoad once it is true.
 */
namespace RepairEngine 
{
    using Nordatro;
    using LegacyNodeCanvas;
    using UnityEngine;

    [Category("Repair")]
    public class RepairStandbyAction : ActionTask
    {
        protected override void OnExecute()
        {
            // Stops coroutines running on RepairMaker before its objects are hidden and its
            // weapons destroyed.
            SingletonMonoBehaviour<RepairMaker>.Instance.StopAllCoroutines();
            SingletonMonoBehaviour<RepairMaker>.Instance.SetBackButton(false);
            SingletonMonoBehaviour<RepairMaker>.Instance.RootObjectEnable(false);
            SingletonMonoBehaviour<RepairMaker>.Instance.RepairListRootEnable(false);
            SingletonMonoBehaviour<RepairMaker>.Instance.ScrollBarTouchRootEnable(false);
            SingletonMonoBehaviour<RepairMaker>.Instance.FadeTextureEnable(false);
            SingletonMonoBehaviour<RepairMaker>.Instance.ReceiverEnable(false);
			SingletonMonoBehaviour<RepairMaker>.Instance.ScrollCameraActive(false);
			SingletonMonoBehaviour<RepairMaker>.Instance.ObjectsWindowTween(false, () => { });
			SingletonMonoBehaviour<RepairMaker>.Instance.ConfirmEnable(false);
			SingletonMonoBehaviour<RepairMaker>.Instance.LostConfirmEnable(false);
			SingletonMonoBehaviour<RepairMaker>.Instance.RepairCarteEnable(false);
            // Clearing this makes RepairTopAction play the cran cut-in the next time the top
            // screen is entered.
            SingletonMonoBehaviour<RepairEffectController>.Instance.cranStayFlag = false;
            SingletonMonoBehaviour<RepairMaker>.Instance.EffectReceiverEnable(false);
            SingletonMonoBehaviour<RepairMaker>.Instance.CranRootEnable(false);

            SingletonMonoBehaviour<RepairMaker>.Instance.CranberryEnable(true);

            SingletonMonoBehaviour<RepairMaker>.Instance.DestroyWeapons();
            // The effect setup is started but not waited on; the move to DataLoad depends only on
            // startFlag.
            StartCoroutine(SingletonMonoBehaviour<RepairEffectController>.Instance.EffectSetup());
        }

        protected override void OnUpdate()
        {
            // This action has no stop step, so startFlag is not reset here.
            if (SingletonMonoBehaviour<RepairSceneManager>.Instance.startFlag == true)
            {
                SingletonMonoBehaviour<RepairSceneManager>.Instance.SendEvent(RepairSceneManager.SceneSendKey.DataLoad);
            }
        }
    }
}
