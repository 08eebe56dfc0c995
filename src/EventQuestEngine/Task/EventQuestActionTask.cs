/*
 * Base class for the event quest actions. On init it caches the agent's EventQuestState, and it
 * provides helpers that switch the EventQuestScene UI between area, advent schedule, quest and
 * preparation modes. The helpers only toggle panels and the path label; filling the panels is left
 * to the callers.
 */
using LegacyNodeCanvas;
using UnityEngine;

namespace EventQuestEngine.Task
{
    [Category("EventQuestEngine")]
    public abstract class EventQuestActionTask : ActionTask
    {
        protected EventQuestState state;

        protected override string OnInit()
        {
            // GetComponent returns null when the agent has no EventQuestState, and state is then
            // null in every subclass.
            state = ownerSystem.agent.GetComponent<EventQuestState>();

            return base.OnInit();
        }

        /// <summary>
        /// Area mode shows the path, the event list and the event background. It hides the advent
        /// list, quest list, dungeon background and world map.
        /// </summary>
        protected void ActiveArea()
        {
            EventQuestScene.UI.TopicPath.SetActive(true);
            EventQuestScene.UI.TopicPath.SetPath("イベント");
            EventQuestScene.UI.EventList.SetActive(true);
            EventQuestScene.UI.AdventList.SetActive(false);
            EventQuestScene.UI.QuestList.SetActive(false);

            EventQuestScene.UI.DungeonBG.SetActive(false);
            EventQuestScene.UI.EventBG.SetActive(true);

            EventQuestScene.UI.WorldMap.SetActive(false);
        }

        /// <summary>
        /// Swaps the event list for the advent list and relabels the path. Every other panel keeps
        /// its current state.
        /// </summary>
        protected void ActiveAdvent()
        {
            EventQuestScene.UI.TopicPath.SetPath("イベントスケジュール");
            EventQuestScene.UI.EventList.SetActive(false);
            EventQuestScene.UI.AdventList.SetActive(true);
        }

        /// <summary>
        /// Quest mode shows the quest list, the dungeon background and the world map. It hides the
        /// event list, the preparation panel and the event background.
        /// </summary>
        protected void ActiveQuest()
        {
            EventQuestScene.UI.EventList.SetActive(false);
            EventQuestScene.UI.QuestList.SetActive(true);
            EventQuestScene.UI.Preparation.SetActive(false);

            EventQuestScene.UI.DungeonBG.SetActive(true);

            EventQuestScene.UI.EventBG.SetActive(false);

            EventQuestScene.UI.WorldMap.SetActive(true);
        }

        /// <summary>
        /// Changes only the quest list and the preparation panel.
        /// </summary>
        protected void ActivePreparation()
        {
            EventQuestScene.UI.QuestList.SetActive(false);
            EventQuestScene.UI.Preparation.SetActive(true);
        }
    }
}
