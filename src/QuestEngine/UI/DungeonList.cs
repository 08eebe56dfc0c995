/*
 * Dungeon list panel. Setup clones a DungeonScroll as the panel's first child, builds it and
 * points the shared drag view at its scroll view. The panel also exposes the scroll arrow,
 * position indicator and swipe sound that DungeonScroll toggles. Clear destroys the clone and
 * unbinds the drag view, and AreaChange sends AreaList.
 */
using UnityEngine;
using Nordatro.UI;
using Menu;
using Model;


namespace QuestEngine.UI
{
    public class DungeonList : MonoBehaviour
    {
        [SerializeField]
        private Prefab scrollParts = null;

        [SerializeField]
        private UIDragScrollView dragView = null;

        [SerializeField]
        private DungeonScroll scroll = null;

        [SerializeField]
        private ScrollPosition scrollPoint = null;

        [SerializeField]
        private SwipeSound swipeSound = null;

        [SerializeField]
        private GameObject scrollArrow = null;

        
        public GameObject ScrollArrow
        {
            get { return scrollArrow; }
        }


        public ScrollPosition ScrollPoint
        {
            get { return scrollPoint; }
        }


        public SwipeSound SwipeSound
        {
            get { return swipeSound; }
        }


        public bool IsScroll
        {
            get { return (scroll != null); }
        }


        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }


        /// <summary>
        /// 設定
        /// </summary>
        public void Setup()
        {
            // クローン
            var parentTrans = transform;
            var obj = scrollParts.CloneAsChildren(parentTrans, CloneMode.FollowParent);
            var trans = obj.transform as RectTransform;
            trans.SetAsFirstSibling();
            trans.localScale  = Vector3.one;
            scroll = obj.GetComponent<DungeonScroll>();
            // Init sizes the panel clip region before Setup clones the dungeon pages into it.
            scroll.Init();
            scroll.Setup();
            dragView.scrollView = scroll.ScrollView;
        }


        public void Clear()
        {
            if (scroll != null)
            {
                Destroy(scroll.gameObject);
            }
            // The field is nulled so IsScroll turns false at once, because Destroy only takes
            // effect later in the frame.
            scroll = null;
            dragView.scrollView = null;
        }


        public void AreaChange()
        {
            QuestScene.State.SendEvent(Task.StateEventKey.AreaList);
        }
    }
}
