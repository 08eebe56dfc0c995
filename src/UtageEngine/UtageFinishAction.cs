/*
 * Node-canvas action run when a scenario ends. It reports the sheet as read, releases the scenario
 * assets, then moves on to the tutorial, battle or root scene. OnExecute creates the FinishAction
 * coroutine, and OnUpdate advances it one step per frame, ending the action once it completes.
 * Each wait is a flag or counter that a callback sets and the coroutine polls every frame.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using LegacyNodeCanvas;

namespace UtageEngine
{
    [Category("Utage")]
    public class UtageFinishAction : ActionTask
    {
        /// <summary>
        /// Holds the running finish sequence and is null once it is finished, which is what lets
        /// OnUpdate end the action.
        /// </summary>
        IEnumerator enumerator = null;

        public UtageFinishAction()
        {
        }

        protected override void OnExecute()
        {
            enumerator = FinishAction();
        }

        protected override void OnUpdate()
        {
            if (enumerator != null)
            {
                // MoveNext resumes the coroutine up to its next yield, so each frame runs one
                // slice of the sequence.
                var result = enumerator.MoveNext();
                if (!result)
                {
                    enumerator = null;
                }
            }

            if (enumerator == null)
            {
                EndAction();
            }
        }

        IEnumerator FinishAction()
        {
            var isApi = true;
            // The result passed to the callback is ignored; only the callback being called
            // releases the wait below.
            ApiCall.ReadScenario(
                Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.CurrentSheetName,
                _ =>
                {
                    isApi = false;
                });
            while (isApi == true)
            {
                yield return null;
            }
            Debug.LogFormat("ReadScenario : {0}", Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.CurrentSheetName);

            var manager = Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance;
            // Utage画像読み込み解放
            var counter = 0;
            // Each part's Close callback bumps counter, and the loop below waits until every part
            // has reported, so three parts need three callbacks; an empty list passes straight
            // through.
            foreach (var parts in manager.assetList)
            {
                parts.Close(() =>
                {
                    counter++;
                });
            }
            while (counter < manager.assetList.Count)
            {
                yield return null;
            }

            // ダウンロード画像解放
            Utage.AssetFileManager.UnloadFileAll();
            // シナリオリソース解放
            Resources.UnloadAsset(manager.ScenarioData);
            Resources.UnloadAsset(manager.SettingData);

            manager.SetTutorialWeapon();
            if (Nordatro.GameData.IsTutee == true)
            {
                Nordatro.SceneFront.TryShowLoading(true, true);
                // Only the tutorial_001_b epilogue sends the chosen weapon to the server before
                // the tutorial step advances.
                if (Menu.MenuManager.epilogueId == "tutorial_001_b")
                {
                    var isWeaponSelectApi = true;
                    ApiCall.ChooseFirstWeapon(
                        Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.selectedWeaponId,
                        v =>
                        {
                            isWeaponSelectApi = false;
                        });
                    while (isWeaponSelectApi == true)
                    {
                        yield return null;
                    }
                }
                Tutorial.TutorialManager.Step(Nordatro.GameData.TuteeStep);
                manager.TutorialSceneStart();
            }
            else if (Menu.MenuManager.prologueId != null)
            {
                var front = Nordatro.SingletonMonoBehaviour<Nordatro.SceneFront>.Instance;
                // Without a SceneFront instance, the battle starts from the confirm dialog's
                // callback instead of after the tips loader completes.
                if (front == null)
                {
                    Nordatro.SceneFront.TryShowConfirm(
                        "バトルに進みます",
                        () =>
                        {
                            Nordatro.SceneFront.TryShowLoading(true, true);
                            Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.BattleSceneStart();
                        });
                }
                else
                {
                    front.TipsLoading.SetActive(true);
                    front.TipsLoading.Init(Nordatro.GameData.SelectDeckLeader);
                    while (front.TipsLoading.IsCompleted != true)
                    {
                        yield return null;
                    }
                    Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.BattleSceneStart();
                }
            }
            else
            {
                Nordatro.SceneFront.TryShowLoading(true, true);
                Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.RootSceneStart();
            }

            // Runs after the scene start was requested. It clears the epilogue state and, when a
            // guild scenario id is set, marks its entry false and writes the list back through the
            // property before clearing the id.
            if (Menu.MenuManager.scenarioType == Menu.ScenarioType.Epilogue)
            {
                Menu.MenuManager.epilogueId = null;
                Menu.MenuManager.scenarioType = Menu.ScenarioType.None;
                if (string.IsNullOrEmpty(Menu.UserManager.GuildScenarioId) == false)
                {
                    var list = Nordatro.GameData.GuildScenarioList;
                    list[Menu.UserManager.GuildScenarioId] = false;
                    Nordatro.GameData.GuildScenarioList = list;
                    Menu.UserManager.GuildScenarioId = string.Empty;
                }
            }
        }
    }
}
