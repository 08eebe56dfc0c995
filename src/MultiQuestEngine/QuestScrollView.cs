/*
 * Scroll view that lists quests. Init resets the view's transform and sets the panel's clip region
 * to the view's size. Setup clones one QuestParts per user quest under the grid, in ascending
 * quest sequence order, and links each entry's drag to this scroll view before filling it. The
 * grid is enabled once every entry has been added.
 */
using Model;
using System.Linq;
using UnityEngine;

namespace MultiQuestEngine
{
    /// <summary>
    /// クエストを表示するスクロールビュー.
    /// </summary>
    public class QuestScrollView : MonoBehaviour
    {
        /// <summary>クエストを表示するプレハブ場所.</summary>
        [SerializeField]
        private Prefab questPartsPrefab;

        /// <summary>UIScrollView.</summary>
        [SerializeField]
        private UIScrollView scrollView;

        /// <summary>UIGrid.</summary>
        [SerializeField]
        private UIGrid grid;

        /// <summary>Inspectorのサイズを固定にするために使用.</summary>
        [SerializeField]
        private UIPanel panel;

        /// <summary>UIScrollView取得.</summary>
        public UIScrollView ScrollView { get { return this.scrollView; } }

        /// <summary>初期設定.</summary>
        public void Init()
        {
            RectTransform rect = this.transform as RectTransform;
            rect.localScale = Vector3.one;
            rect.anchoredPosition = Vector2.zero;
            // The size offset is zeroed so the rect takes its size from its anchors. The clip
            // region then uses the resulting width and height, with a zero centre offset in x and
            // y.
            rect.sizeDelta = Vector3.zero;

            Vector4 clip = Vector4.zero;
            clip.z = rect.rect.width;
            clip.w = rect.rect.height;
            this.panel.baseClipRegion = clip;
        }

        /// <summary>セットアップ.</summary>
        public void Setup()
        {
            // OrderBy is stable, so quests with equal sequence values keep the dictionary's
            // enumeration order. The ordering is evaluated lazily, when the foreach below runs.
            var orderList = MultiQuestSceneManager.Data.UserQuests.Values.OrderBy(value => value.quest.sequence);

            Transform gridTransform = this.grid.transform;

            foreach (UserQuest userQuest in orderList)
            {
                GameObject obj = this.questPartsPrefab.CloneAsChildren(gridTransform, CloneMode.FollowParent);
                RectTransform rect = obj.transform as RectTransform;
                rect.localScale = Vector3.one;

                QuestParts partsUI = obj.GetComponent<QuestParts>();
                // Linking each entry's drag to this scroll view lets a drag that starts on an
                // entry scroll the whole list.
                partsUI.DragView.scrollView = this.scrollView;

                partsUI.Setup(userQuest);
            }

            // The grid is enabled only after all children exist, so its layout covers the complete
            // set of entries.
            this.grid.enabled = true;
        }
    }
}
