/*
 * Startup action for the scene. It shows the loading screen, and then a coroutine unlocks buttons,
 * unloads unused assets, and loads item icons, the home base background and menu assets one after
 * another. After that it either hands control to the tutorial or handles pending guild and story
 * returns.
 */
using ELG;
using Global.UI;
using Nordatro;
using Nordatro.NC;
using System.Collections;
using UnityEngine;
using LegacyNodeCanvas;

namespace Nordatro
{
    [Category("SceneManager")]
    public class SceneStartAction : SceneActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<SceneFront>.TryAction(front =>
            {
                front.TipsLoading.SetActive(false);
                front.Loading.SetActive(true);
                front.Loading.SetShadow(true);
            });
            StartCoroutine(StartAction());
        }

        private IEnumerator StartAction()
        {
            // ボタンロック解除
            Global.UI.Manager.IsButtonLock = false;
            // 先に不要なものを破棄
            var unusedLoad = Resources.UnloadUnusedAssets();
            // Each load is drained one step per frame, so the next load starts only after the
            // previous one finishes.
            while (!unusedLoad.isDone)
            {
                yield return null;
            }

            // アイテムアイコン
            var itemIcon = new AssetLoad.ItemIcon();
            var itemLoad = itemIcon.LoadBundle();  // Header表示に必須

            while (itemLoad.MoveNext())
            {
                yield return null;
            }

            // UserDataを読み込む
            var instance = SingletonMonoBehaviour<Global.UI.Manager>.Instance;
            // Without the UI manager, the background and menu loads are skipped and the flow goes
            // on.
            if (instance)
            {
                // 基地背景
                var homebase = Menu.UserManager.homebaseId;
                var load = instance.Background.Basement.Load(homebase);

                while (load.MoveNext())
                {
                    yield return null;
                }

                // メニューに必要なアセット
                load = instance.LoadMenuAsset();

                while (load.MoveNext())
                {
                    yield return null;
                }
            }

            // 初めてゲームをプレイしたユーザだった場合はチュートリアルを開始する
            if (GameData.IsTutee)
            {
                // At the QuestSelect step the flow stays in this scene and sends the Tutorial
                // event with buttons locked; any other step loads the Tutorial scene.
                if (GameData.TuteeStep == Tutorial.Tutee.QuestSelect)
                {
                    QuestEngine.QuestScene.PageType = QuestEngine.QuestScene.Type.Area;
                    Manager.SendEvent(SceneSendKey.Tutorial);
                    Global.UI.Manager.IsButtonLock = true;
                    SingletonMonoBehaviour<Global.UI.Manager>.Instance.OneLineLog.SetReducedSize(true);
                }
                else
                {
                    Tutorial.TutorialManager.Step(GameData.TuteeStep);
                    Application.LoadLevel("Tutorial");
                }
                // 以下のリターン通信セットはチュートリアルでは使用しない為、ここで抜ける。
                yield break;
            }

            // ギルド起動通信
            if (Menu.UserManager.IsGuildReturn)
            {
                // The return flag is cleared inside the same callback that sends the Guild event.
                SingletonMonoBehaviour<SceneManager>.TryAction(scene =>
                {
                    Menu.UserManager.IsGuildReturn = false;
                    scene.SendEvent(SceneSendKey.Guild);
                });
            }

            // バトル起動通信
            if (Menu.UserManager.IsStoryReturn)
            {
                // A guild return does not stop this check, so with both flags set both events are
                // sent.
                if (SingletonMonoBehaviour<SceneManager>.HasInstance)
                {
                    SingletonMonoBehaviour<ViralCampaignEngine.ViralCampaignSceneManager>.TryAction(vm =>
                    {
                        vm.startFlag = true;
                        vm.selectedSceneType = ViralCampaignEngine.ViralCampaignSceneManager.SelectSceneType.Story;
                    });
                    SceneManager.TrySendEvent(SceneSendKey.ViralCampaign);
                }

                // This runs outside the HasInstance check, setting the Home header and the story
                // tips.
                SingletonMonoBehaviour<Global.UI.Manager>.TryAction(uiManager =>
                {
                    uiManager.HeaderButton.ActiveLabel(HeaderLabel.Home);
                    uiManager.HeaderText.SetTips(Nordatro.Data.HeaderTips.Story);
                });
            }
            else
            {
                // EndAction is reached only here; the tutorial and story-return paths leave the
                // action without calling it.
                EndAction();
            }
        }
    }
}
