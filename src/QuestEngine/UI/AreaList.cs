/*
 * Area list panel. Setup clones a scroll prefab under the drag view, points the drag view at the
 * clone's scroll view and builds the area entries through AreaScroll. SetSelectArea reparents a
 * tapped entry under a marker transform. Clear destroys both the scroll clone and any entries
 * reparented under the marker.
 */
using UnityEngine;
using UnityEngine.UI;


namespace QuestEngine.UI
{
    public class AreaList : MonoBehaviour
    {
        [SerializeField]
        private Prefab scrollPrefab = null;

        [SerializeField]
        private UIDragScrollView drag = null;
        
        [SerializeField]
        private AreaScroll scroll = null;

        [SerializeField]
        private CanvasGroup areaFade = null;

        [SerializeField]
        private RectTransform selectArea = null;

        
        public bool IsScroll
        {
            // True once Setup has assigned a scroll.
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
            var parentTrans = drag.transform;
            var obj = scrollPrefab.CloneAsChildren(parentTrans, CloneMode.FollowParent);
            scroll = obj.GetComponent<AreaScroll>();
            drag.scrollView = scroll.ScrollView;
            // Init sizes the panel clip region from the rect before Setup clones the entries into
            // it.
            scroll.Init();
            scroll.Setup();
        }


        /// <summary>
        /// 選択エリア位置合わせ
        /// </summary>
        public void SetSelectArea(RectTransform trans)
        {
            // The marker's rotation and scale are reset before it moves to the entry's world
            // position. The entry is then given unit scale and zero anchor offset, so it stays
            // where it was on screen.
            selectArea.localRotation = Quaternion.identity;
            selectArea.localScale    = Vector3.one;
            selectArea.position      = trans.position;
            
            trans.SetParent(selectArea);
            trans.localScale        = Vector3.one;
            trans.anchoredPosition  = Vector2.zero;
        }


        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            if (IsScroll)
            {
                Destroy(scroll.gameObject);
            }

            drag.scrollView = null;

            // Reparented entries live under selectArea rather than the scroll, so they have to be
            // destroyed separately.
            foreach(Transform child in selectArea)
            {
                Destroy(child.gameObject);
            }
        }
    }
}
