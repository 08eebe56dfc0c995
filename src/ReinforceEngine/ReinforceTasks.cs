/*
 * State tasks for the reinforce scene graph. Most start work on a singleton, poll a flag each
 * update, send the next scene event once the flag is set, and reset the flag or frame rate when
 * stopped. Data load leads to Make, Make to MiddleTop, MiddleTop to Top or ItemLoad, and Ready to
 * Execute. The effect task plays the remodel effect and opens the confirm window when it stops.
 * The condition task succeeds when a matching custom event arrives.
 */
namespace ReinforceEngine
{
    using LegacyNodeCanvas;
    using Nordatro;
    using System.Collections.Generic;
    using System.Collections;

    /// <summary>
    /// Lowers the FPS, starts loading the weapon data and moves to Make once loading is flagged done.
    /// </summary>
    [Category("Reinforce")]
    public class ReinforceDataLoadAction : ActionTask
    {

        protected override void OnExecute()
        {
            Setting.SetFPS(30);
            DataLoad.LoadUserWeapons();
            // The parts coroutine runs alongside, but OnUpdate waits only on the weapon flag, not
            // on this coroutine.
            StartCoroutine(SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelPartsLoad());

        }

        protected override void OnUpdate()
        {

            // The event is sent on every update while the flag is true, until the graph leaves
            // this task. OnStop then clears the flag, so the next entry waits for a new load.
            if (Menu.FlagManager.IsUserWeaponLoaded)
            {

                SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.Make);
            }

        }

        protected override void OnStop()
        {

            Menu.FlagManager.IsUserWeaponLoaded = false;
        }
    }

    /// <summary>
    /// リモデル作成の演出
    /// </summary>
    [Category("Reinforce")]
    public class ReinforceEffectAction : ActionTask
    {

        protected override void OnExecute()
        {
            Setting.SetFPS(-1);
            // エフェクトカメラを有効に
            SingletonMonoBehaviour<ObjectController>.Instance.EffectCameraEnabled(true);

            // リモデルエフェクトを再生
            SingletonMonoBehaviour<ObjectController>.Instance.ReinforceEffect();


        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            Setting.SetFPS(20);
            // The confirm window that follows looks up the weapon by the maker's userWeaponId, so
            // DeckManager.userWeapons must hold an entry for that id.
            SingletonMonoBehaviour<ObjectController>.Instance.EffectCameraEnabled(false);

            // エフェクトを再生しきった後に確認画面表示
            SingletonMonoBehaviour<ReinforceMaker>.Instance.MakeReinforceExecuteWindow(DeckManager.userWeapons[SingletonMonoBehaviour<ReinforceMaker>.Instance.userWeaponId]);


        }
    }

    /// <summary>
    /// リモデルを実行する
    /// </summary>
    [Category("Reinforce")]
    public class ReinforceExecuteAction : ActionTask
    {

        protected override void OnExecute()
        {



            // リモデル成功画面に切り替えるUIを設定
            SingletonMonoBehaviour<ReinforceMaker>.Instance.SelectedEffect.UIFrameEnable(true);
            // Swaps the maker from remodel input to the result view. The remodel root and execute
            // UI go off, while the window, parameters, reinforce root, header and buttons come on,
            // and then the header label and tip are set for reinforcing.
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.RemodelRootEnable(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.ExecuteUIActive(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.WindowObjectEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.ParametersEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ReinforceRootEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.MochiEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.HeaderEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelButtonEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ChangeMode();
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ButtonEnable(true);
            SingletonMonoBehaviour<Global.UI.Manager>.TryAction((manager) =>
            {
                manager.HeaderButton.ActiveLabel(Global.UI.HeaderLabel.Enhance);
                manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.Reinforce);
            });
        }

        protected override void OnUpdate()
        {

        }

        protected override void OnStop()
        {
        }
    }


    [Category("Reinforce")]
    public class ReinforceMakeAction : ActionTask
    {

        protected override void OnExecute()
        {
            // The weapons are made here, and OnUpdate waits for IsReinforceMakeEnd to be set
            // before moving on.
            SingletonMonoBehaviour<ReinforceMaker>.Instance.MakeWeapons();
        }

        protected override void OnUpdate()
        {
            if (Menu.FlagManager.IsReinforceMakeEnd)
            {

                SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.MiddleTop);
            }
        }

        protected override void OnStop()
        {
            // Sets 20 fps and clears the end flag, so a later Make waits for a new finish.
            Setting.SetFPS(20);
            Menu.FlagManager.IsReinforceMakeEnd = false;
        }
    }

    [Category("Reinforce")]
    public class ReinforceMiddleTopAction : ActionTask
    {
        /// <summary>
        /// The setup iterator, stepped by OnUpdate and set to null once finished.
        /// </summary>
        private IEnumerator loadData;

        protected override void OnExecute()
        {
            loadData = StartMiddleTop();
        }

        protected override void OnUpdate()
        {
            // First update: stepping StartMiddleTop runs both enable calls and pauses at its
            // yield. Second update: MoveNext returns false, so the iterator is cleared and
            // LoadFinish is called. From the third update on, it waits for IsEnable, then sends
            // Top if IsReinforce is set and ItemLoad otherwise.
            if (loadData == null)
            {
                if (SingletonMonoBehaviour<ReinforceScene>.Instance.IsEnable)
                {
                    if (SingletonMonoBehaviour<ReinforceScene>.Instance.IsReinforce)
                    {
                        SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.Top);
                    }
                    else
                    {
                        SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.ItemLoad);
                    }
                }
            }
            else if (!loadData.MoveNext())
            {
                loadData = null;
                SingletonMonoBehaviour<ReinforceScene>.Instance.LoadFinish();
            }
        }

        protected override void OnStop()
        {
        }
        private IEnumerator StartMiddleTop()
        {
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ReinforceRootEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ReceiverEnable(true);


            // This single yield puts the root setup and LoadFinish on separate updates.
            yield return null;
        }
    }

    [Category("Reinforce")]
    public class ReinforceReadyAction : ActionTask
    {

        protected override void OnExecute()
        {
            SingletonMonoBehaviour<ReinforceMaker>.Instance.SelectedEffect.UIFrameEnable(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.WeaponInEffectStart();
            // Buttons are disabled while the weapon-in effect plays, and OnUpdate waits for
            // ReinforceReadyFlag before sending Execute.
            SingletonMonoBehaviour<ReinforceMaker>.Instance.ButtonEnable(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.MochiEnable(true);


        }

        protected override void OnUpdate()
        {

            if (Menu.FlagManager.ReinforceReadyFlag)
            {
                SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.Execute);
            }
        }

        protected override void OnStop()
        {
        }
    }

    [Category("Reinforce")]
    [Task.EventListener("OnCustomEvent")]
    public class ReinforceSceneCondition : ConditionTask
    {
        [UnityEngine.SerializeField]
        public ReinforceSceneManager.SceneSendKey sendKey;
        protected override string info
        {
            // Shows the key in brackets: a sendKey of Top gives "[Top]".
            get { return "[" + sendKey.ToString() + "]"; }
        }

        protected override bool OnCheck()
        {
            return false;
        }

        //外部からイベント受取
        public void OnCustomEvent(string receivedEvent)
        {
            // The received text is compared with the enum name, case-sensitively, so "Top" matches
            // only a sendKey of Top.
            if (receivedEvent == sendKey.ToString())
            {
                YieldReturn(true);
            }
        }
    }
}
