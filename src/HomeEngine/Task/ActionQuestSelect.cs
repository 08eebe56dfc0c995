/*
 * An action that moves the canvas to the single-quest page, toggles event quests there from
 * UserManager and sets the header tips. It never calls EndAction, so it runs until the graph
 * leaves the state.
 */
using Global.UI;
using Nordatro;
using Nordatro.Data;
using Menu;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace HomeEngine.Task
{
    public class ActionQuestSelect : HomeActionTask
    {
        protected override string info
        {
            get { return "QuestSelect"; }
        }

        protected override void OnExecute()
        {
            HomeScene.Canvas.MoveSingleQuest();
            HomeScene.Canvas.QuestSelect.EnableEventQuest(UserManager.EnableEventQuest);

            Manager.TryAction(manager => manager.HeaderText.SetTips(HeaderTips.QuestSingle));
        }
    }
}
