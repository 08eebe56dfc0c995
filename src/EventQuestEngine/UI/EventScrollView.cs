/*
 * Builds and refreshes the scrollable list of event areas. Init stretches the view to fill its
 * parent and sizes the panel clip region to match. Setup clones one EventParts per user area under
 * the grid, in area sequence order. Reset later re-runs Setup on the existing parts with current
 * data and destroys those whose area is gone. Both Setup and Reset end by enabling the grid.
 */
using System.Linq;
using UnityEngine;

namespace EventQuestEngine.UI
{
    public class EventScrollView : MonoBehaviour
    {
        [SerializeField]
        Prefab eventPartsPrefab = default;
        [SerializeField]
        UIScrollView scrollView = default;
        [SerializeField]
        UIGrid grid             = default;
        [SerializeField]
        UIPanel panel           = default;

        public UIScrollView ScrollView => scrollView;

        public void Init()
        {
            var rect = transform as RectTransform;
            rect.localScale = Vector3.one;
            rect.anchoredPosition = Vector2.zero;
            rect.sizeDelta = Vector3.zero;

            // The clip region's x and y stay zero so it is centred on the panel, while z and w
            // carry the view's width and height.
            var region = Vector4.zero;
            region.z = rect.rect.width;
            region.w = rect.rect.height;
            panel.baseClipRegion = region;
        }

        public void Setup()
        {
            var userAreas = EventQuestScene.Data.UserAreas.Values;
            // OrderBy is a stable sort, so areas with equal sequence keep the dictionary's
            // enumeration order.
            var ordered = userAreas.OrderBy(value => value.area.sequence);

            var parent = grid.transform;
            foreach(var userArea in ordered)
            {
                var instance = eventPartsPrefab.CloneAsChildren(parent);

                var trans = instance.transform as RectTransform;
                trans.localScale = Vector3.one;

                var parts = instance.GetComponent<EventParts>();
                // Each part's drag component points at this scroll view, so dragging an entry
                // scrolls the whole list.
                parts.DragView.scrollView = scrollView;
                parts.Setup(userArea);
            }
            grid.enabled = true;
        }

        public void Reset()
        {
            var userAreas = EventQuestScene.Data.UserAreas;
            foreach(Transform child in grid.transform)
            {
                var parts = child.GetComponent<EventParts>();
                // Children without EventParts are skipped, not destroyed.
                if(parts == null) continue;

                Model.UserArea userArea;
                // Reset only updates or removes existing parts; an area added to UserAreas after
                // Setup gets no new part here.
                if(userAreas.TryGetValue(parts.AreaId, out userArea))
                {
                    parts.Setup(userArea);
                }
                else
                {
                    Destroy(child.gameObject);
                }
            }
            grid.enabled = true;
        }
    }
}
