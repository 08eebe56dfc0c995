/*
 * Gift list screen that feeds a ListScrollRect through IContentFiller: the scroll rect asks for
 * the item count and builds or reuses rows through GetListItem, which clones the hidden giftItem
 * template. Setup hides the template, rebuilds the content and scrolls to the top. OnBulk stores
 * the bulk sentinel in gift_gid or shows a notice, and OnBack sends the Home event.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace GiftEngine.UI
{
    public class GiftList : MonoBehaviour, IContentFiller
    {
        [SerializeField]
        private GameObject uiCamera;
        [SerializeField]
        private GameObject giftItem;
        [SerializeField]
        private ListScrollRect scrollRect;

        /// <summary>
        /// The UI camera is switched together with the list.
        /// </summary>
        public void SetActive(bool value)
        {
            uiCamera.SetActive(value);
            this.gameObject.SetActive(value);
        }

        public void Setup()
        {
            giftItem.SetActive(false);
            scrollRect.RefreshContent();
            scrollRect.content.anchoredPosition = Vector2.zero;
        }

        public GameObject GetListItem(int index, int itemType, GameObject obj)
        {
            // A null obj means there is no row to recycle; otherwise the given row is refilled.
            if (obj == null)
            {
                obj = GameObject.Instantiate(giftItem);
            }

            obj.SetActive(true);
            // index goes straight into Gifts, so it must be below the gift count.
            Model.UserGift gift = GiftManager.Data.Gifts[index];

            GiftItem item = obj.GetComponent<GiftItem>();
            item.Setup(gift);

            return obj;
        }

        public int GetItemCount()
        {
            return GiftManager.Data.Gifts.CountData(null);
        }

        public int GetItemType(int index)
        {
            // Every row uses the same layout, type 0.
            return 0;
        }

        public void OnBulk()
        {
            // Bulk receive starts only when at least one gift is not important.
            if (0 < GiftManager.Data.UnimportantPresentCount)
            {
                SceneFront.TryShowLoading(true);
                GiftManager.State.ReceiveGift = State.BulkReceive;
            }
            else
            {
                SceneFront.TryShowConfirm("一括で受け取れる\nプレゼントがありません");
            }
        }

        public void OnBack()
        {
            SceneFront.TryShowLoading(true);

            SceneManager.TryAction(manager =>
            {
                manager.SendEvent(SceneSendKey.Home);
            });
        }
    }
}
