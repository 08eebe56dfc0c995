/*
 * Puts the reinforce screen into an idle state and waits for it to be opened. OnExecute works
 * through the ReinforceMaker singleton: it stops its coroutines, stops the scroll, and hides the
 * scroll bar, objects window, header, receivers, sort button and remodel roots. It also destroys
 * the weapons and releases textures and effects. OnUpdate polls reinforceStartFlag on
 * ReinforceSceneManager and sends the DataLoad event once the flag is set.
 */
using LegacyNodeCanvas;
using UnityEngine;
using Nordatro;

namespace ReinforceEngine
{
    [Category("Reinforce")]
    public class ReinforceStandbyAction : ActionTask
    {
        protected override void OnExecute()
        {
            // 初期化関数
            SingletonMonoBehaviour<ReinforceMaker>.Instance.StopAllCoroutines();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ScrollStop();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ScrollBarRootEnable(false);
            // The window is closed with an empty callback because nothing has to follow the close
            // here.
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ObjectsWindowTween(false, () => { });
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RootObjectEnable(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.DestroyWeapons();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ScrollCameraActive(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ReceiverEnable(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.HeaderEnable(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.MochiEnable(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.SortButtonEnable(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.Refresh();
            // The sort camera belongs to ObjectController, not to the maker, so it has to be
            // turned off separately.
            ObjectController.Instance.SortCameraActive(false);

            SingletonMonoBehaviour<ReinforceMaker>.Instance.RidyReceiverEnable(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelButtonEnable(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ReinforceRootEnable(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelRootEnable(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.RemodelRootEnable(false);

            // Textures, effects and the Stand1 texture are unloaded last, after every object that
            // might show them has been disabled.
            SingletonMonoBehaviour<ReinforceMaker>.Instance.TextureDestroy();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.UnloadEffect();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.UnloadStand1Texture();
        }

        protected override void OnUpdate()
        {
            // 強化TOPフラグが建ったらDataLoadに遷移する
            if (SingletonMonoBehaviour<ReinforceSceneManager>.Instance.reinforceStartFlag)
            {
                // Nothing here clears reinforceStartFlag, so the event is sent on every update for
                // as long as the flag stays set and this task runs.
                SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.DataLoad);
            }
        }
    }
}
