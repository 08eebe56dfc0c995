/*
 * A setup step for a recoverable battle whose kept data is neither multiplayer nor PvP. It hides
 * the loading screen and asks the player whether to resume, and the answer becomes the action's
 * success or failure. In every other case it fails at once, so the graph can branch on the result.
 */
using Menu;
using Nordatro;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using UnityEngine;
using BattleEngine;

namespace HomeEngine.Task
{
    public class ActionBattleConfirm : HomeSetupTask
    {
        /// <summary>
        /// The text asks whether to return to the battle in progress, warning in red that answering
        /// no counts as retiring.
        /// </summary>
        const string ConfirmMessage = "進行中のバトルがあります。\nバトルへ戻りますか？\n" +
            "<color=red>※「いいえ」の場合はリタイアしたことになります。</color>";

        protected override string info
        {
            get { return "BattleConfirm"; }
        }

        protected override void OnExecute()
        {
            bool isRecoverable = RecoveryPoint.IsRecoverable();
            if(isRecoverable && !keepData.IsMulti && !keepData.IsPVP) {
                SceneFront.TryShowLoading(false, true);
                SceneFront.TryShowSelect(ConfirmMessage, submit => EndAction(submit));
            }
            else {
                EndAction(false);
            }
        }
    }
}
