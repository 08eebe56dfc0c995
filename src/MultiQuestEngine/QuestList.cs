/*
 * Builds the quest list. Setup clones a QuestScrollView prefab under the drag target, wires the
 * drag component to it, runs its Init and Setup, fills the selection header with the selected area
 * with its scrolling turned off, and then sends the QuestList event a tenth of a second later.
 * Clear destroys the scroll view and unwires the drag component.
 */
using UnityEngine;
using EventQuestEngine;
using Nordatro;
using System.Collections;
using System.Collections.Generic;

namespace MultiQuestEngine
{
    /// <summary>
    /// クエストリスト.
    /// </summary>
    public class QuestList : MonoBehaviour
    {
        /// <summary>Inspectorでセットするクエストのプレハーブ.</summary>
        [SerializeField]
        private Prefab scrollViewPrefab;

        /// <summary>DragScrollView.</summary>
        [SerializeField]
        private UIDragScrollView drag;

        /// <summary>クエストスクロールビュー.</summary>
        [SerializeField]
        private QuestScrollView scroll;

        /// <summary>クエストの選択メッセージ.</summary>
        [SerializeField]
        private MultiQuestParts selectEvent;

        /// <summary>スクロールさせているかどうか.</summary>
        public bool IsScroll
        {
            get
            {
                // The field is not reset by Clear, so this becomes false only once Unity's
                // overloaded null check sees the destroyed object.
                return (scroll != null);
            }
        }

        /// <summary>アクティブ切り替え.</summary>
        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        /// <summary>初期設定.</summary>
        public void Setup()
        {
            // Unlike the area list, Setup does not clear first, so Clear must be called before
            // another Setup or the earlier scroll view stays in place.
            GameObject obj = scrollViewPrefab.CloneAsChildren(this.drag.transform, CloneMode.FollowParent);

            this.scroll = obj.GetComponent<QuestScrollView>();
            this.drag.scrollView = this.scroll.ScrollView;

            this.scroll.Init();

            this.scroll.Setup();
            this.selectEvent.Setup(MultiQuestSceneManager.Data.SelectUserArea);
            this.selectEvent.ActiveScroll(false);

            StartCoroutine(EndAction());
        }

        /// <summary>ワンテンポ遅らせてQuestListを表示させる.</summary>
        private IEnumerator EndAction()
        {
            // The scene event is sent 0.1 seconds after Setup returns, not immediately.
            yield return new WaitForSeconds(0.1f);
            SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.SendEvent(MultiQuestSceneManager.SceneSendKey.QuestList);
        }

        /// <summary>リストの要素を全て削除.</summary>
        public void Clear()
        {
            if (this.IsScroll)
            {
                GameObject.Destroy(this.scroll.gameObject);
            }

            this.drag.scrollView = null;
        }
    }
}
