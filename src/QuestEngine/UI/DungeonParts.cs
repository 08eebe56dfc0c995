/*
 * One dungeon page. Init resets its scale, position and size and copies the rect size into the
 * widget. Setup stores the dungeon id and shows the banner and name. It then clones a QuestScroll
 * under the drag view, builds it from the same UserDungeon and binds the drag view to it.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;


namespace QuestEngine.UI
{
    public class DungeonParts : MonoBehaviour
    {
        [SerializeField]
        private Prefab scrollParts = null;

        [SerializeField]
        private UIDragScrollView dragView = null;

        [SerializeField]
        private UIWidget widget = null;

        [SerializeField]
        private RawImage banner = null;

        [SerializeField]
        private Text dungeonName = null;


        public int DungeonId
        {
            get; private set;
        }


        public void Init()
        {
            var trans = transform as RectTransform;
            trans.localScale = Vector3.one;
            trans.anchoredPosition = Vector2.zero;
            trans.sizeDelta = (Vector2)Vector3.zero;
            // Widget size follows the rect truncated to whole units; for example, a width of 640.7
            // gives 640.
            widget.width    = (int)trans.rect.width;
            widget.height   = (int)trans.rect.height;
        }


        /// <summary>
        /// 設定
        /// </summary>
        public void Setup(UserDungeon userDungeon)
        {
            // DungeonScroll's center callback reads this id to select the dungeon.
            DungeonId = userDungeon.dungeon_id;

            int imageId = userDungeon.dungeon.background_id;
            banner.texture = QuestScene.Asset.DungeonBanner(imageId);
            banner.SetNativeSize();

            dungeonName.text = userDungeon.dungeon.name;

            // クローン
            var parentTrans = dragView.transform;
            var obj = scrollParts.CloneAsChildren(parentTrans, CloneMode.FollowParent);
            var trans = obj.transform as RectTransform;
            trans.localScale = Vector3.one;
            var scroll = obj.GetComponent<QuestScroll>();
            scroll.Init();
            scroll.Setup(userDungeon);
            // Each page gets its own nested scroll, and dragging this page's view scrolls that
            // nested list.
            dragView.scrollView = scroll.ScrollView;
        }
    }
}
