/*
 * Manages the area selection list. Setup first clears any earlier scroll view, clones a fresh one
 * under the drag target, publishes it to the scene manager's list UI, wires the drag component to
 * it, and then runs its Init and Setup. SetSelectEvent moves a chosen item under a dedicated
 * holder. Clear destroys both the scroll view and everything under that holder.
 */
using Nordatro;
using UnityEngine;
using UnityEngine.UI;

namespace MultiQuestEngine
{
    /// <summary>
    /// マルチエリア選択リスト.
    /// </summary>
    public class MultiAreaList : MonoBehaviour
    {
        /// <summary>Unity側に設置するPrefabデータ.</summary>
        [SerializeField]
        private Prefab scrollViewPrefab;

        /// <summary>UIDragScrollViewコンポーネント.</summary>
        [SerializeField]
        private UIDragScrollView drag;

        /// <summary>MultiQuestScrollViewコンポーネント.</summary>
        [SerializeField]
        private MultiQuestScrollView scroll;

        /// <summary>フェードパネル.</summary>
        [SerializeField]
        private CanvasGroup listFade;

        /// <summary>選択されたアイテムの置き場所.</summary>
        [SerializeField]
        private RectTransform selectEvent;

        /// <summary>リストにつけるパーティクル.</summary>
        [SerializeField]
        private SelectParticle selectParticle;

        /// <summary>MultiQuestScrollViewコンポーネント.</summary>
        public MultiQuestScrollView Scroll { get { return scroll; } }

        /// <summary>パーティクル.</summary>
        public SelectParticle Particle { get { return selectParticle; } }

        /// <summary>アクティブ切り替え.</summary>
        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        /// <summary>初期設定.</summary>
        public void Setup()
        {
            // Clearing first keeps repeated Setup calls from stacking old scroll views under the
            // drag target.
            Clear();

            GameObject obj = scrollViewPrefab.CloneAsChildren(this.drag.transform, CloneMode.FollowParent);

            this.scroll = obj.GetComponent<MultiQuestScrollView>();

            // The scene manager's list UI is pointed at the new instance so that other code
            // reaches the current scroll view.
            SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.ListUI.Scroll = this.scroll;

            this.drag.scrollView = this.scroll.ScrollView;

            this.scroll.Init();

            this.scroll.Setup();
        }

        /// <summary>回転を0にして座標をあわせる.</summary>
        public void SetSelectEvent(RectTransform trans)
        {
            // The holder is reset to no rotation and unit scale and placed at the item's world
            // position. After reparenting, setting the item's anchored position to zero therefore
            // keeps it where it was, with unit scale and without rotation.
            this.selectEvent.localRotation = Quaternion.identity;
            this.selectEvent.localScale    = Vector3.one;
            this.selectEvent.position      = trans.position;

            trans.SetParent(this.selectEvent);

            trans.localScale        = Vector3.one;
            trans.anchoredPosition  = Vector2.zero;
        }

        /// <summary>リストの要素を全て削除.</summary>
        public void Clear()
        {
            if (this.scroll != null)
            {
                GameObject.Destroy(this.scroll.gameObject);
            }

            // The drag reference is dropped so that it does not keep pointing at the scroll view
            // being destroyed.
            this.drag.scrollView = null;

            // Destroy is deferred to the end of the frame, so iterating the holder's children
            // while destroying them does not change the set being enumerated.
            foreach (Transform transform in this.selectEvent)
            {
                GameObject.Destroy(transform.gameObject);
            }
        }

        /// <summary>アドベントリストに画面移行.</summary>
        public void SwitchAdventList()
        {
            // The event goes through the static state object, not through the singleton instance.
            MultiQuestSceneManager.State.SendEvent(MultiQuestSceneManager.SceneSendKey.AdventList);
        }
    }
}
