/*
 * Shows one row of a quest list. Setup copies a user quest's id, name, description, next and
 * cleared flags, type icon and per-difficulty result badges onto the row. A click runs the onClick
 * callback when one is set. Otherwise it stores the quest id as the selected quest, moves the
 * scene state to Preparation and plays a tap sound. The drag view lets a drag on the row scroll
 * the list that holds it.
 */
namespace QuestEngine.UI
{
    using Global.UI;
    using Nordatro;
    using Sound = Nordatro.Sound;
    using Model;
    using Task;
    using System;
    using UnityEngine;
    using UnityEngine.UI;


    public class QuestParts : MonoBehaviour
    {
        [SerializeField]
        private UIDragScrollView dragView;
        [SerializeField]
        private Text nameText;
        [SerializeField]
        private Text description;
        [SerializeField]
        private GameObject nextIcon;
        [SerializeField]
        private GameObject clearIcon;
        [SerializeField]
        private Image typeIcon;
        [SerializeField]
        private Image[] results;

        [Space(10f)]
        [SerializeField]
        private Sprite[] typeSprites;
        [SerializeField]
        private Sprite winSprite;
        [SerializeField]
        private Sprite perfectSprite;

        /// <summary>
        /// Kept from Setup so OnClick can select the quest without holding the whole user quest.
        /// </summary>
        protected int questId;

        public UIDragScrollView DragView { get { return dragView; } }

        /// <summary>
        /// When set, a click calls this instead of selecting the quest here (the story quest list
        /// and the war room pick the quest themselves).
        /// </summary>
        public Action onClick;

        /// <summary>
        /// Lets a drag on this entry scroll the list that holds it.
        /// </summary>
        public void SetScrollView(UIScrollView scrollView)
        {
            dragView.scrollView = scrollView;
        }

        public void Setup(Model.UserQuest userQuest)
        {
            questId = userQuest.quest_id;
            nextIcon.SetActive(userQuest.is_next);
            clearIcon.SetActive(userQuest.cleared);
            nameText.text = userQuest.quest.name;
            description.text = userQuest.quest.description;

            // Takes the first sprite whose name contains the quest type text: a type of X matches
            // any sprite with X anywhere in its name. When nothing matches, the icon is hidden
            // rather than left showing an old sprite.
            Sprite sprite = Array.Find(typeSprites, sp => sp.name.Contains(userQuest.quest.type));
            if(sprite == null)
            {
                typeIcon.gameObject.SetActive(false);
            }
            else
            {
                typeIcon.gameObject.SetActive(true);
                typeIcon.sprite = sprite;
                typeIcon.SetNativeSize();
            }

            // Badge slot i stands for difficulty i + 1, so slot 0 is difficulty 1 and slot 2 is
            // difficulty 3. A slot shows only when that difficulty's result contains "win". A
            // result that also contains "perfect" gets the perfect sprite, any other win gets the
            // win sprite, and a missing or non-winning difficulty hides the slot.
            for (int i = 0; i < results.Length; i++)
            {
                var result = Array.Find(userQuest.user_quest_difficulties, d => d.difficulty == (i + 1));
                if (result != null && result.result.Contains("win"))
                {
                    results[i].gameObject.SetActive(true);
                    results[i].sprite = result.result.Contains("perfect") ? perfectSprite : winSprite;
                    results[i].SetNativeSize();
                }
                else
                {
                    results[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Virtual so a derived row can replace the click handling.
        /// </summary>
        public virtual void OnClick()
        {
            if (onClick != null)
            {
                onClick();
                // Returning here makes the callback replace the default selection instead of
                // running in addition to it.
                return;
            }

            QuestScene.Data.SelectQuestId = questId;
            QuestScene.State.SendEvent(StateEventKey.Preparation);
            // The casts pick the overload that takes two callbacks, and both are passed as null.
            SoundController.PlaySE(Sound.SE.TapNext, (Action<ISoundPlayer>)null, (Action<ISoundPlayer>)null);
        }
    }
}
