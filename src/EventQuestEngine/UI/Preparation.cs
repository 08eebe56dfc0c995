/*
 * Prepares the screen shown before entering a quest. Setup passes the selected user quest and the
 * OnLevelSelect callback to every level selector and picks the starting level from DifficultyData.
 * It then builds the deck scroll view on the first call and only recenters it on later calls.
 * Clear destroys that view and detaches the drag. EntryLock greys out the entry button, and
 * OnEntry sends the Entry state event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Model;
using Nordatro;
using Nordatro.UI;
using Global.UI;
using QuestEngine.UI;
using EventQuestEngine.Task;
using LevelSelectType = QuestEngine.UI.LevelSelect.Type;

namespace EventQuestEngine.UI
{
    public class Preparation : MonoBehaviour
    {
        [SerializeField]
        Prefab scrollViewPrefab   = default;
        [SerializeField]
        LevelSelect[] levelSelects= default;
        [SerializeField]
        UIDragScrollView drag     = default;
        [SerializeField]
        DeckScrollView scroll     = default;
        [SerializeField]
        ScrollPosition scrollPosition = default;
        [SerializeField]
        Image buttonImage         = default;
        [SerializeField]
        ButtonEvent entryButton   = default;

        public Nordatro.UI.ScrollPosition ScrollPosition => scrollPosition;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup()
        {
            UserQuest userQuest = EventQuestScene.Data.SelectUserQuest;
            for(int i = 0; i < levelSelects.Length; ++i)
            {
                levelSelects[i].Setup(userQuest, OnLevelSelect);
            }

            int diffNumber = DifficultyData.Get(userQuest.quest_id);
            // The stored difficulty number is cast straight to the selector type. If no active
            // selector has that type, the first active selector in array order is chosen.
            LevelSelectType selectType = (LevelSelectType)diffNumber;
            if(!Array.Exists(levelSelects, ls => ls.IsActive && ls.type == selectType))
            {
                selectType = Array.Find(levelSelects, ls => ls.IsActive).type;
            }
            OnLevelSelect(selectType);

            // A view built by an earlier Setup is reused. Once Clear has destroyed its object,
            // Unity's overloaded null check makes the next Setup build a new one.
            if(scroll == null)
            {
                var instance = scrollViewPrefab.CloneAsChildren(drag.transform);
                instance.transform.SetAsLastSibling();

                scroll = instance.GetComponent<DeckScrollView>();
                // The drag object is pointed at the new view before Init and Setup fill it.
                drag.scrollView = scroll.ScrollView;
                scroll.Init();
                scroll.Setup();
            }
            else
            {
                scroll.Recenter();
            }
        }

        public void Clear()
        {
            if(scroll != null)
            {
                Destroy(scroll.gameObject);
            }
            drag.scrollView = null;
        }

        public void OnLevelSelect(LevelSelectType type)
        {
            for(int i = 0; i < levelSelects.Length; ++i)
            {
                LevelSelect ls = levelSelects[i];
                // Exactly the selectors whose type matches are chosen, and all others are
                // deselected.
                ls.Choice(ls.type == type);
            }
        }

        public void EntryLock(bool value)
        {
            entryButton.SetTaboo(value);
            buttonImage.color = value ? Color.gray : Color.white;
        }

        public void OnEntry()
        {
            EventQuestScene.State.SendEvent(StateEventKey.Entry);
        }
    }
}
