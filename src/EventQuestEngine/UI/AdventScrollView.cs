/*
 * Scroll view for advent schedules. Init resets the root rect and sets the panel clip region to
 * the resulting size. Setup clones one AdventParts entry per schedule into the grid, each with its
 * banner, then enables the grid. AdventList calls Init before Setup.
 */
using UnityEngine;
using Model;

namespace EventQuestEngine.UI
{
    public class AdventScrollView : MonoBehaviour
    {
        [SerializeField]
        private Prefab eventPartsPrefab;

        [SerializeField]
        private UIScrollView scrollView;

        [SerializeField]
        private UIGrid grid;

        [SerializeField]
        private UIPanel panel;

        public UIScrollView ScrollView { get { return scrollView; } }

        public void Init()
        {
            RectTransform rect = transform as RectTransform;
            rect.localScale = Vector3.one;
            rect.anchoredPosition = Vector2.zero;
            rect.sizeDelta = Vector3.zero;

            Vector4 clip = Vector4.zero;
            // x and y stay 0, so the clip is centered, and z and w take the rect's size; a 600×400
            // rect gives (0, 0, 600, 400).
            clip.z = rect.rect.width;
            clip.w = rect.rect.height;
            panel.baseClipRegion = clip;
        }

        public void Setup(AdventSchedule[] schedules)
        {
            Transform parent = grid.transform;
            EventQuestAsset asset = EventQuestScene.Asset;
            // One entry is created per schedule, in array order. An empty array leaves the grid
            // empty.
            foreach (var schedule in schedules)
            {
                GameObject obj = eventPartsPrefab.CloneAsChildren(parent, CloneMode.FollowParent);
                RectTransform rect = obj.transform as RectTransform;
                rect.localScale = Vector3.one;

                AdventParts parts = obj.GetComponent<AdventParts>();
                parts.Setup(schedule, asset.AdventBanner(schedule.banner_texture_id));
            }

            // The grid is enabled only after all entries have been added.
            grid.enabled = true;
        }
    }
}
