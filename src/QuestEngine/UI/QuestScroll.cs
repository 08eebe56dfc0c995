/*
 * Builds the scrolling list of quest rows for one dungeon. Init makes the root fill its anchor
 * area and sizes the panel's clip region to the measured rect. Setup takes the dungeon's user
 * quests from the scene data and orders them by quest sequence, ascending. It then clones one
 * QuestParts row for each, wires each row's drag to this scroll view and switches the grid on.
 */
namespace QuestEngine.UI
{
    using Model;
    using Global.UI;
    using AssetLoad;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class QuestScroll : MonoBehaviour
    {
        [SerializeField]
        private Prefab partsPrefab;
        [SerializeField]
        private UIScrollView scrollView;
        [SerializeField]
        private UIGrid grid;
        [SerializeField]
        private UIPanel panel;
        public UIScrollView ScrollView { get { return scrollView; } }
        

        public void Init()
        {
            RectTransform rt = transform as RectTransform;
            rt.localScale = Vector3.one;
            rt.anchoredPosition = Vector2.zero;
            // A zero sizeDelta makes the rect match its anchor area, and the clip region below
            // takes that measured width and height.
            rt.sizeDelta = Vector3.zero;

            // The clip region's x and y are the centre offset, left at zero, and z and w are the
            // width and height.
            Vector4 clipRegion = Vector4.zero;
            clipRegion.z = rt.rect.width;
            clipRegion.w = rt.rect.height;

            panel.baseClipRegion = clipRegion;
        }

        public void Setup(UserDungeon userDungeon)
        {
            // The dictionary indexer throws KeyNotFoundException if the scene data has no entry
            // for this dungeon id.
            Dictionary<int, UserQuest> values = QuestScene.Data.DungeonUserQuests[userDungeon.dungeon_id];
            var orderValues = values.Values.OrderBy(vale => vale.quest.sequence);

            Transform parent = grid.transform;
            foreach(var userQuest in orderValues)
            {
                GameObject clone = partsPrefab.CloneAsChildren(parent, CloneMode.FollowParent);
                RectTransform rt = clone.transform as RectTransform;
                // Resets the clone's scale to one, whatever the prefab or parent carried.
                rt.localScale = Vector3.one;

                var parts = clone.GetComponent<QuestParts>();
                parts.Setup(userQuest);
                // Each row's drag is pointed at this list's scroll view, so dragging on a row
                // scrolls the whole list.
                parts.DragView.scrollView = scrollView;
            }
            // The grid is switched on only after every row has been added under it.
            grid.enabled = true;
        }
    }
}
