/*
 * A setup step that flags BattleManager for recovery and shows the tips loading view, initialised
 * with the selected deck leader. Once that view reports completion, it starts loading the Battle
 * scene asynchronously.
 */
using Nordatro;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using System.Collections;
using UnityEngine;
using BattleEngine;
using Menu;

namespace HomeEngine.Task
{
    public class ActionBattleRecovery : HomeSetupTask
    {
        IEnumerator battleRecovery;

        protected override string info
        {
            get { return "BattleRecovery"; }
        }

        protected override void OnExecute()
        {
            battleRecovery = BattleRecovery();
            battleRecovery.MoveNext();
        }

        /// <summary>
        /// EndAction is never called, so the action stays running after the iterator finishes while
        /// the Battle scene loads.
        /// </summary>
        protected override void OnUpdate()
        {
            if(battleRecovery != null && !battleRecovery.MoveNext()) {
                battleRecovery = null;
            }
        }

        IEnumerator BattleRecovery()
        {
            BattleManager.IsRecovery = true;
            var tipsView = SceneFront.Instance;
            // Without a SceneFront instance the tips wait is skipped, and the scene load starts on
            // the first step.
            if(tipsView != null) {
                tipsView.TipsLoading.SetActive(true);
                tipsView.TipsLoading.Init(GameData.SelectDeckLeader);
                while(!tipsView.TipsLoading.IsCompleted) {
                    yield return null;
                }
            }

            Application.LoadLevelAsync("Battle");
        }
    }
}
