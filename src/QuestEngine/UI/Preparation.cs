/*
 * Drives the quest preparation screen. Setup reads the selected user quest from the scene data,
 * hooks every difficulty selector to OnLevelSelect and picks a starting difficulty. It then builds
 * the deck scroll view on first use, or recenters it on later calls. Clear destroys that scroll
 * and detaches it from the drag area; once Unity has destroyed the object, its null check on
 * scroll passes, so a later Setup clones a new one. EntryLock greys out and blocks the entry
 * button, and OnEntry passes the Entry event to the scene state machine.
 */
namespace QuestEngine.UI
{
    using Model;
    using Global.UI;
    using AssetLoad;
    using Task;
    using System;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class Preparation : MonoBehaviour
    {
        [SerializeField]
        private Prefab scrollViewPrefab;
        [SerializeField]
        private LevelSelect[] levelSelects;
        [SerializeField]
        private UIDragScrollView drag;
        [SerializeField]
        private DeckScroll scroll;
        
        [SerializeField]
        private Nordatro.UI.ScrollPosition scrollPosition;
        [SerializeField]
        private Image buttonImage;
        [SerializeField]
        private ButtonEvent entryButton;

        public Nordatro.UI.ScrollPosition ScrollPosition { get { return scrollPosition; } }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup()
        {
            UserQuest userQuest = QuestScene.Data.SelectUserQuest;

            foreach (var level in levelSelects)
            {
                level.Setup(userQuest, OnLevelSelect);
            }

            LevelSelect.Type selectType;

            // Tutorial users get only the Normal difficulty: every other selector is hidden and
            // Normal is forced as the choice.
            if (Nordatro.GameData.IsTutee)
            {
                foreach (var level in levelSelects)
                {
                    if (level.type != LevelSelect.Type.Normal)
                    {
                        level.SetActive(false);
                    }
                }

                selectType = LevelSelect.Type.Normal;
            }
            else
            {
                // The saved difficulty for this quest is cast straight to the enum. If no active
                // selector has that type, the first active selector in array order is used
                // instead.
                int type = Nordatro.DifficultyData.Get(userQuest.quest_id);

                selectType = (LevelSelect.Type)type;
                if(!levelSelects.Any(ls => ls.IsActive && ls.type == selectType))
                {
                    selectType = Array.Find(levelSelects, ls => ls.IsActive).type;
                }
            }
                

            // Highlights the chosen difficulty by the same method a selector tap calls.
            OnLevelSelect(selectType);

            if (scroll == null)
            {

                // First Setup: the prefab is cloned under the drag area and moved to first
                // sibling, so later siblings draw over it. Its scroll view is given to the drag
                // area so drags on it scroll the deck, and Init and Setup run once for this clone.
                GameObject clone = scrollViewPrefab.CloneAsChildren(drag.transform, CloneMode.FollowParent);
                clone.transform.SetAsFirstSibling();
                scroll = clone.GetComponent<DeckScroll>();
                drag.scrollView = scroll.ScrollView;

                scroll.Init();
                scroll.Setup();
            }
            else
            {
                // A scroll kept from an earlier Setup is reused and only recentered.
                scroll.Recenter();
            }
        }

        public void Clear()
        {
            if (scroll != null)
            {

                Destroy(scroll.gameObject);
            }
            // Also cleared when there was no scroll, so the drag area never keeps a reference to a
            // destroyed view.
            drag.scrollView = null;
        }

        public void OnLevelSelect(LevelSelect.Type type)
        {
            foreach (var level in levelSelects)
            {
                // Each selector is chosen only when its type matches, so exactly the matching ones
                // are highlighted and all others are unchosen.
                level.Choice(level.type == type);
            }
        }

        public void EntryLock(bool value)
        {
            entryButton.SetTaboo(value);
            // A grey tint shows the locked state, and white shows the unlocked one.
            buttonImage.color = value ? Color.gray : Color.white;
        }

        public void OnEntry()
        {
            QuestScene.State.SendEvent(StateEventKey.Entry);
        }
    }
}
