/*
 * Shows the quests of the selected event area. Setup clones a fresh QuestScrollView under the drag
 * object and fills it. It then shows a copy of the selected area's EventParts with its scrolling
 * switched off, and shows the map button only when map data exists. Clear destroys the view and
 * detaches the drag, and OpenMap sends the DungeonMap state event.
 */
using UnityEngine;
using Nordatro;
using Sound = Nordatro.Sound;

namespace EventQuestEngine.UI
{
    public class QuestList : MonoBehaviour
    {
        [SerializeField]
        Prefab scrollViewPrefab = default;
        [SerializeField]
        UIDragScrollView drag   = default;
        [SerializeField]
        QuestScrollView scroll  = default;
        [SerializeField]
        EventParts selectEvent  = default;
        [SerializeField]
        GameObject mapButton    = default;

        public bool IsScroll => scroll != null;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup()
        {
            // Each call clones a new view without checking for an old one, so Clear must run
            // between Setups.
            var instance = scrollViewPrefab.CloneAsChildren(drag.transform);
            scroll = instance.GetComponent<QuestScrollView>();
            drag.scrollView = scroll.ScrollView;
            scroll.Init();
            scroll.Setup();

            selectEvent.Setup(EventQuestScene.Data.SelectUserArea);
            // Keeps the header copy from dragging or taking touches as part of the list.
            selectEvent.ActiveScroll(false);

            mapButton.SetActive(EventQuestScene.Data.MapData != null);
        }

        public void Clear()
        {
            if(IsScroll)
            {
                Destroy(scroll.gameObject);
            }
            drag.scrollView = null;
        }

        public void OpenMap()
        {
            EventQuestScene.State.SendEvent(Task.StateEventKey.DungeonMap);
            SoundController.PlaySE(Sound.SE.PopupIn);
        }
    }
}
