/*
 * Idle state of the event quest flow. On entry it hides and clears every list, both backgrounds
 * and the world map, deactivates the UI and front roots, and empties the shared data and asset
 * stores. It then polls each update until the EventQuestScene singleton reports IsLoad, and ends.
 * On stop it reactivates only the UI and front roots; the individual panels stay hidden until
 * later steps show them.
 */
using UnityEngine;
using Model;
using Nordatro;

namespace EventQuestEngine.Task
{
    public class ActionWait : EventQuestActionTask
    {
        protected override string info { get { return "Wait"; } }

        protected override void OnExecute()
        {
            EventQuestScene.UI.TopicPath.SetActive(false);

            EventQuestScene.UI.EventList.Clear();
            EventQuestScene.UI.EventList.SetActive(false);

            EventQuestScene.UI.AdventList.Clear();
            EventQuestScene.UI.AdventList.SetActive(false);

            EventQuestScene.UI.QuestList.Clear();
            EventQuestScene.UI.QuestList.SetActive(false);

            EventQuestScene.UI.Preparation.Clear();
            EventQuestScene.UI.Preparation.SetActive(false);

            EventQuestScene.UI.DungeonBG.SetActive(false);
            EventQuestScene.UI.EventBG.SetActive(false);

            EventQuestScene.UI.WorldMap.SetActive(false);

            EventQuestScene.UI.Receiver.SetActive(false);

            EventQuestScene.UI.SetActive(false);
            EventQuestScene.Front.EventUnlock.SetActive(false);
            EventQuestScene.Front.SetActive(false);

            // Shared data and loaded assets are reset after the panels, so a later load starts
            // from empty stores.
            EventQuestScene.Data.Clear();
            EventQuestScene.Asset.Clear();
        }

        protected override void OnUpdate()
        {
            // Checked every update; the action finishes on the first update where IsLoad is true.
            if (Nordatro.SingletonMonoBehaviour<EventQuestScene>.Instance.IsLoad == true)
            {
                EndAction();
            }
        }

        protected override void OnStop()
        {
            EventQuestScene.UI.SetActive(true);
            EventQuestScene.Front.SetActive(true);
        }
    }
}
