/*
 * Builds the quest screen in a single update: it switches the panels to quest mode, rebuilds the
 * quest list, sets the dungeon background and blurs the world map, then ends. OnStop restores 20
 * FPS and hides the loading screen left up by ActionQuestLoad.
 */
using UnityEngine;
using Model;

namespace EventQuestEngine.Task
{
    public class ActionQuestSetup : EventQuestActionTask
    {
        protected override string info { get { return "QuestSetup"; } }

        protected override void OnExecute()
        {
            ActiveQuest();
            // Cleared before Setup so the list is rebuilt from the current data.
            EventQuestScene.UI.QuestList.Clear();

            EventQuestScene.UI.QuestList.Setup();
            EventQuestScene.UI.DungeonBG.Setup();
            EventQuestScene.UI.WorldMap.SetBlur(true);

            EndAction();
        }

        protected override void OnStop()
        {
            Nordatro.Setting.SetFPS(20);
            Nordatro.SceneFront.TryShowLoading(false, true);
        }
    }
}
