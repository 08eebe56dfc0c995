/*
 * Scrollable area grid. Init resets the object's scale, position and size and sets the panel clip
 * region to its rect size. Setup clones one AreaParts per user area in ascending area sequence and
 * binds each entry's drag view to this scroll view, then enables the grid.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Model;
using Quaternion = UnityEngine.Quaternion;


namespace QuestEngine.UI
{
    public class AreaScroll : MonoBehaviour
    {
        [SerializeField]
        private Prefab partsPrefab = null;

        [SerializeField]
        private UIScrollView scrollView = null;

        [SerializeField]
        private UIGrid grid = null;

        [SerializeField]
        private UIPanel panel = null;


        public UIScrollView ScrollView
        {
            get { return scrollView; }
        }


        public void Init()
        {
            var rt = transform as RectTransform;
            rt.localScale         = Vector3.one;
            rt.anchoredPosition   = Vector2.zero;
            // With zero sizeDelta, the rect size comes from the anchors alone; the clip below
            // copies that width and height.
            rt.sizeDelta          = Vector3.zero;

            var clip = Vector4.zero;
            clip.z = rt.rect.width;
            clip.w = rt.rect.height;
            panel.baseClipRegion = clip;
        }


        /// <summary>
        /// 設定
        /// </summary>
        public void Setup()
        {
            // Ordered by area.sequence; for example, areas with sequences 3, 1, 2 are cloned as 1,
            // 2, 3.
            var sorted = from value in QuestScene.Data.UserAreas.Values
                         orderby value.area.sequence
                         select value;

            var parentTrans = grid.transform;

            foreach(UserArea userArea in sorted)
            {
                // クローン
                var clone     = partsPrefab.CloneAsChildren(parentTrans, CloneMode.FollowParent);
                var cloneTrans = clone.transform as RectTransform;

                // 設定
                cloneTrans.localScale = Vector3.one;
                var parts = clone.GetComponent<AreaParts>();
                parts.Setup(userArea);
                parts.DragView.scrollView = scrollView;
            }

            // The grid is switched on only after every entry is cloned and set up.
            grid.enabled = true;
        }
    }
}
