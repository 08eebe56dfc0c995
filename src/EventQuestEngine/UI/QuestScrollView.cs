/*
 * Builds the scrollable quest list the same way EventScrollView builds areas. Init fits the view
 * to its parent and to the clip region. Setup clones one QuestParts per user quest in quest
 * sequence order and wires each part's drag to this scroll view. There is no Reset, so QuestList
 * replaces the whole view instead.
 */
using System.Linq;
using UnityEngine;

namespace EventQuestEngine.UI
{
    public class QuestScrollView : MonoBehaviour
    {
        [SerializeField]
        Prefab questPartsPrefab = default;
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

            var region = Vector4.zero;
            region.z = rect.rect.width;
            region.w = rect.rect.height;
            panel.baseClipRegion = region;
        }

        public void Setup()
        {
            var userQuests = EventQuestScene.Data.UserQuests.Values;
            var ordered = userQuests.OrderBy(value => value.quest.sequence);

            var parent = grid.transform;
            foreach(var userQuest in ordered)
            {
                var instance = questPartsPrefab.CloneAsChildren(parent);

                var trans = instance.transform as RectTransform;
                trans.localScale = Vector3.one;

                // Within this namespace, QuestParts means the event subclass, so the prefab must
                // carry it for clicks to lead to Preparation.
                var parts = instance.GetComponent<QuestParts>();
                parts.DragView.scrollView = scrollView;
                parts.Setup(userQuest);
            }
            grid.enabled = true;
        }
    }
}
