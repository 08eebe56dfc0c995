/*
 * An action that sets up the quest menu from user flags and the area battle timer. It slides the
 * canvas to quest selection, sets the header tips, and shows the PvP tutorial popup when event
 * quests are on. A countdown iterator then keeps the PvP label current each frame; the action
 * never ends on its own.
 */
using Global.UI;
using Nordatro;
using Nordatro.Data;
using Menu;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using System.Collections;

namespace HomeEngine.Task
{
    public class ActionQuestMenu : HomeActionTask
    {
        IEnumerator timeCounter;

        protected override string info
        {
            get { return "QuestMenu"; }
        }

        protected override void OnExecute()
        {
            var menu = HomeScene.Canvas.QuestMenu;
            bool enableEventQuest = UserManager.EnableEventQuest;
            bool inPvPEvent = UserManager.InPvPEvent;
            var timer = AreaBattle.AreaBattleData.Timer;

            menu.SetChampion(HomeScene.State.Data.MyData.current_champion, HomeScene.State.Asset.ChampionTexture);
            menu.EnableEventQuest(enableEventQuest);
            // PvP entry visibility follows the event-quest flag, not the PvP event flag.
            menu.EnablePVPEntry(enableEventQuest);
            menu.EnablePVPEvent(inPvPEvent);
            // The entry is shown as closed only when event quests are on and the timer is not
            // open.
            menu.ClosePVPEntry(enableEventQuest && !timer.opened);
            timeCounter = PvPTimeCounter(timer);
            timeCounter.MoveNext();
            HomeScene.Canvas.MoveQuestSelect();

            Manager.TryAction(manager => manager.HeaderText.SetTips(HeaderTips.QuestType));
            if(enableEventQuest) {
                SceneFront.TryAction(front => front.PopupTutorial.Show(PopupTutorial.Type.tutorial_popup_pvp));
            }
        }

        protected override void OnUpdate()
        {
            if(timeCounter != null && !timeCounter.MoveNext()) {
                timeCounter = null;
            }
        }

        IEnumerator PvPTimeCounter(AreaBattle.Timer timer)
        {
            var menu = HomeScene.Canvas.QuestMenu;
            // The label is refreshed only when CurrentTimeLeft changes. For example, values of 3,
            // 2, 1 and 0 are each pushed once, and the loop stops after 0. If the timer starts at
            // 0 or below, the label is set once and the iterator ends.
            int timeLeft = timer.CurrentTimeLeft;

            menu.SetPvPNextTime(timeLeft);
            while(0 < timeLeft) {
                if(timeLeft != timer.CurrentTimeLeft) {
                    timeLeft = timer.CurrentTimeLeft;
                    menu.SetPvPNextTime(timeLeft);
                }
                yield return null;
            }
        }
    }
}
