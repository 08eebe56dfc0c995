/*
 * Shop list entry for one ShopItem, showing its advertise image and a buy button. Setup resets the
 * entry to a hidden state at placeholder size and fills in whatever is already cached. UpdateItem
 * is called by the list with the visible world-space rectangle. It shows the entry only while the
 * entry overlaps that rectangle, queues the image load when the entry enters view and releases it
 * when the entry leaves. It also fades the image in once the image arrives and steps the sale
 * timer. When the timer runs out, the entry switches to the not-for-sale look. The detail and
 * trade buttons lead to the weapon or job status screens and to the shop state machine.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Global.UI;

namespace ShopEngine.UI
{
    public class ItemMaken : MonoBehaviour, IShopListItem
    {
        [SerializeField]
        private RectTransform uiRect;

        [SerializeField]
        private RawImage uiImage;

        [SerializeField]
        private LayoutElement uiLayout;

        [SerializeField]
        private CanvasGroup canvasGroup;

        /// <summary>所属できる ButtonEvent</summary>
        [SerializeField]
        private ButtonEvent buttonEvent;

        /// <summary>ボタン画像</summary>
        [SerializeField]
        private Image buttonImage;

        /// <summary>ローディング表示用 GameObject</summary>
        [SerializeField]
        private GameObject loading;

        /// <summary>購入／販売終了etc覆うやつの GameObject</summary>
        [SerializeField]
        private GameObject[] blackFilters;

        /// <summary>ドラッグカメラ設定用の UIDragCamera</summary>
        [SerializeField]
        private UIDragCamera[] dragCameras;

        /// <summary>
        /// Built on the first fade-in and kept alive by SetAutoKill(false) so that later fade-ins
        /// can restart it; OnDestroy kills it.
        /// </summary>
        private Tweener tween;
        private ShopItem itemData;
        /// <summary>
        /// Sale countdown advanced once per UpdateItem; it is null when the item has no time limit
        /// or when the countdown has ended.
        /// </summary>
        private System.Collections.IEnumerator timerUpdate;
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }
        public void UpdateItem(Vector2 cameraMin, Vector2 cameraMax)
        {
            // An inactive entry keeps its alpha and image state, and its timer is not advanced.
            if (!isActiveAndEnabled)
            {
                return;
            }
            // Corners of the rect in world space. The item counts as visible when this box
            // overlaps the camera box on both axes, and touching edges count as overlap.
            Vector3 l = uiRect.TransformPoint(new Vector3(uiRect.rect.xMin, uiRect.rect.yMin, 0f));
            Vector3 r = uiRect.TransformPoint(new Vector3(uiRect.rect.xMax, uiRect.rect.yMax, 0f));

            bool view = cameraMin.x <= r.x
                && l.x <= cameraMax.x
                && cameraMin.y <= r.y
                && l.y <= cameraMax.y;

            float alpha = (view) ? 1f : 0f;

            // Load and release requests are queued only when visibility changes, which is detected
            // through the alpha, so they are not repeated on every call.
            if (canvasGroup.alpha != alpha)
            {
                canvasGroup.alpha = alpha;
                if (view)
                {
                    ShopManager.Asset.LoadAdvertiseEnqueue(this.itemData.Advertise);
                }
                else
                {
                    // Leaving view drops the texture and shows the loading marker, so entering
                    // view again starts the load and the fade again.
                    loading.SetActive(true);
                    uiImage.enabled = false;
                    uiImage.texture = null;
                    ShopManager.Asset.ReleaseAdvertiseEnqueue(this.itemData.Advertise);
                }
            }

            // Checks on each call until the queued texture is available; the layout then takes the
            // texture's size in place of the 549 by 290 placeholder.
            if (view && uiImage.texture == null)
            {
                uiImage.texture = ShopManager.Asset.GetAdvertise(this.itemData.Advertise);
                if (uiImage.texture != null)
                {
                    loading.SetActive(false);
                    uiImage.enabled = true;
                    uiLayout.preferredWidth = (float)uiImage.texture.width;
                    uiLayout.preferredHeight = (float)uiImage.texture.height;
                    if (tween == null)
                    {
                        // The first arrival starts from transparent; later arrivals restart the
                        // stored tween, which goes back to the start it recorded.
                        uiImage.color = new Color(1f, 1f, 1f, 0f);
                        tween = uiImage.DOFade(1f, 0.2f).SetAutoKill(false);
                    }
                    else
                    {
                        tween.Restart();
                    }
                }
            }
            // The timer is advanced here rather than as a Unity coroutine, so it only runs while
            // the entry is active and being updated.
            if (timerUpdate != null && !timerUpdate.MoveNext())
            {
                timerUpdate = null;
            }
        }
        public void Setup(ShopItem shopItem, UIDraggableCamera draggable, bool lastSibling)
        {
            var asset = ShopManager.Asset;
            this.itemData = shopItem;

            // Starts hidden so that the first UpdateItem that finds the item in view changes the
            // alpha and queues the image load.
            canvasGroup.alpha = 0f;
            uiLayout.preferredWidth = 549f;
            uiLayout.preferredHeight = 290f;

            // A null draggable leaves the drag cameras set to whatever they had before.
            if (draggable != null)
            {
                foreach (var drag in dragCameras)
                {
                    drag.draggableCamera = draggable;
                }
            }

            if (lastSibling)
            {
                uiRect.SetAsLastSibling();
            }
            buttonImage.sprite = asset.ShopButton(shopItem.Button);
            buttonImage.SetNativeSize();

            // A negative SaleTimeLeft means there is no countdown; zero or more starts one.
            if (shopItem.SaleTimeLeft >= 0f)
            {
                timerUpdate = TimerUpdate();
            }
            else
            {
                timerUpdate = null;
            }
            // An image that is already cached is shown at once; otherwise the loading marker stays
            // until UpdateItem finds the image.
            uiImage.texture = asset.GetAdvertise(this.itemData.Advertise);
            if (uiImage.texture == null)
            {
                uiImage.enabled = false;
            }
            else
            {
                uiImage.enabled = true;
                uiImage.SetNativeSize();
            }
            loading.SetActive(!uiImage.enabled);
            EnableSale(shopItem.IsSale);
        }

        private void EnableSale(bool isSale)
        {
            foreach (var obj in blackFilters)
            {
                // Items that are not for sale get the covering filters and a button flagged as
                // taboo.
                obj.SetActive(!isSale);
            }
            buttonEvent.SetTaboo(!isSale);
        }

        /// <summary>
        /// Timer更新処理
        /// 残りの時間が過ぎた場合は、販売終了の表示にする。
        /// </summary>
        /// <returns>The update.</returns>
        System.Collections.IEnumerator TimerUpdate()
        {
            int timer = -1;
            int current = (int)itemData.CurrentTimeLeft;
            // Loops while the remaining time, truncated to whole seconds, is positive, so 0.9
            // seconds left already counts as ended.
            while (0f < current)
            {
                if (timer != current)
                {
                    timer = current;
                }
                yield return null;
                current = (int)itemData.CurrentTimeLeft;
            }
            EnableSale(false);
        }

        public void OnDetail()
        {
            // Both checks run, so an item with a positive weapon id and a positive job id opens
            // each status screen that master data returns.
            if (0 < itemData.WeaponId)
            {
                var weapon = Nordatro.MasterData.GetWeapon(itemData.WeaponId);
                if (weapon != null)
                {
                    WeaponStatus.StatusManager.Show(weapon, null);
                }
            }
            if (0 < itemData.JobId)
            {
                var job = Nordatro.MasterData.GetJob(itemData.JobId);
                if (job != null)
                {
                    JobStatus.StatusManager.Show(job);
                }
            }
        }

        public void OnTrade()
        {
            // Photo and voice items only set a state flag. Other items are stored as TradeItem
            // before the Trade event is sent, so the trade flow can read them.
            if (itemData.IsPhoto)
            {
                ShopManager.State.PhotoTrade = true;
            }
            else if (itemData.IsVoice)
            {
                ShopManager.State.VoiceTrade = true;
            }
            else
            {
                ShopManager.Data.TradeItem = itemData;
                ShopManager.State.SendEvent(Task.SendKey.Trade);
            }
        }

        private void OnDestroy()
        {
            if (tween != null)
            {
                tween.Kill();
                tween = null;
            }
        }
    }

}
