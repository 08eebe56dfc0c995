/*
 * One difficulty button for a quest. Setup looks up the quest's difficulty that matches this
 * button's type and hides the button if there is none. Otherwise it fills in the level, the
 * element icons and a win or perfect badge from the user's results. Choice records the difficulty
 * for the quest when the button is selected and tweens the focus fade and a 12-unit lift in or out
 * over 0.3 seconds. A press passes this button's type to the callback given in Setup.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Model;


namespace QuestEngine.UI
{
    public class LevelSelect : MonoBehaviour
    {
        public enum Type
        {
            /// <summary>
            /// These values are compared with the difficulty numbers in Setup and stored by Choice.
            /// </summary>
            Normal = 1,
            Hard   = 2,
            Lunatic= 3,
        };

        public Type type;

        [SerializeField]
        private RectTransform rectTransform = null;

        [SerializeField]
        private Image focus = null;

        [SerializeField]
        private Text levelText  = null;

        [SerializeField]
        private GameObject winIcon = null;

        [SerializeField]
        private GameObject perfectIcon = null;

        [SerializeField]
        private GameObject[] elements = null;

        private UnityEngine.Events.UnityAction<Type> onClick;

        private int  questId;
        private bool isChoice;

        private DG.Tweening.Sequence tweenBase;

        
        public bool IsActive
        {
            get { return gameObject.activeSelf; }
        }


        /// <summary>
        /// 表示/非表示
        /// </summary>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }


        /// <summary>
        /// 設定
        /// </summary>
        public void Setup(UserQuest userQuest, UnityEngine.Events.UnityAction<Type> onAction)
        {
            var difficulty = Array.Find(userQuest.quest.quest_difficulties,d => d.difficulty == (int)type);
            // The callback is cleared first, so a hidden button ignores presses; OnPress checks
            // onClick before calling it.
            onClick = null;
            if (difficulty == null)
            {
                SetActive(false);
                return;
            }

            questId = userQuest.quest_id;
            onClick = onAction;
            SetActive(true);

            isChoice = false;
            // Resets the lift and the focus alpha so a reused button starts unselected, matching
            // isChoice being false.
            Vector2 pos = rectTransform.anchoredPosition;   // 強制移動をしたい場合を考えて
            pos.y = 0.0f;
            rectTransform.anchoredPosition = pos;
            var col = focus.color;
            col.a = 0.0f;
            focus.color = col;

            levelText.text = difficulty.level.ToString();

            // Element i is shown when the difficulty's flag at i is true, and slots beyond the
            // data are hidden. For example, 4 icons with 2 flags leave icons 3 and 4 off.
            for (int i = 0; i < elements.Length; i++)
            {
                if (i < difficulty.elements.Length)
                {
                    elements[i].SetActive(difficulty.elements[i]);
                }
                else
                {
                    elements[i].SetActive(false);
                }
            }

            var uqd = Array.Find(userQuest.user_quest_difficulties, d => d.difficulty == (int)type);
            winIcon.SetActive(false);
            perfectIcon.SetActive(false);

            // A result containing both win and perfect shows only the perfect icon, and win alone
            // shows the win icon. No record, or a result without win, shows neither.
            if ((uqd != null) && (uqd.result.Contains("win")))
            {
                if (uqd.result.Contains("perfect"))
                {
                    perfectIcon.SetActive(true);
                }
                else
                {
                    winIcon.SetActive(true);
                }
            }
        }


        public void Choice(bool value)
        {
            // The difficulty is recorded even when this button is already chosen, before the early
            // return below.
            if (value)  // 自分として設定されたのであれば
            {
                Nordatro.DifficultyData.Set(questId, (int)type);
            }

            if (isChoice == value)
            {
                return;
            }
            isChoice = value;

            // Kill(false) stops the running tween without completing it, so the new tween starts
            // from the current mid-way values.
            if (tweenBase != null)
            {
                tweenBase.Kill(false);  // 上書きをする為
            }

            float fade = value ? 1.0f : 0.0f;
            Vector2 pos = rectTransform.anchoredPosition;
            pos.y = value ? 12.0f : 0.0f;
            // An inactive object skips the tween and jumps to the target lift; its focus alpha is
            // left as it is.
            if (!gameObject.activeSelf)
            {
                rectTransform.anchoredPosition = pos;
                return;
            }

            tweenBase = DOTween.Sequence()
                               .Join(focus.DOFade(fade, 0.3f))
                               .Join(rectTransform.DOAnchorPos(pos, 0.3f))
                               .OnComplete(() =>
                               {
                                   // Cleared on completion so that a later Choice has nothing to
                                   // kill.
                                   tweenBase = null;
                               })
                               .Play();
        }


        /// <summary>
        /// クリック
        /// </summary>
        private void OnPress(bool isDown)
        {
            if (isDown && (onClick != null))
            {
                onClick(type);
                Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
            }
        }
    }
}
