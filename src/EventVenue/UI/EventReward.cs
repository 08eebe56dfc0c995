/*
 * Fills the next-reward panel: the reward frame, icon and name with quantity, plus a row showing
 * the count and icon from next_item_quantity. The frame and labels come from the venue assets by
 * name. The reward icon comes from the asset holder's loaded reward, and the small icon from the
 * shared item icon lookup.
 */
namespace EventVenue.UI
{
    using AssetLoad;
    using Model;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// イベント進捗時に入手できる報酬.
    /// </summary>
    public class EventReward : MonoBehaviour
    {
        [SerializeField]
        private Image itemFlame;

        [SerializeField]
        private Image itemIcon;

        [SerializeField]
        private Text itemName;

        [SerializeField]
        private Image nextBack;

        [SerializeField]
        private Image nextLabel;

        [SerializeField]
        private Image nextIcon;

        [SerializeField]
        private Image nextSymbol;

        [SerializeField]
        private Image nextLine;

        [SerializeField]
        private Text nextPoint;

        /// <summary>
        /// 活性化。
        /// </summary>
        /// <param name="value"></param>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// セットアップ。
        /// </summary>
        /// <param name="data"></param>
        public void Setup(EventTop data)
        {
            // The reward icon below needs the reward that LoadEventAsset loads for reward-stage
            // events.
            var asset = EventVenueManager.Asset;

            // アイテムフレーム.
            itemFlame.sprite = asset.FindSprite("bg_eventtop_reward");
            itemFlame.SetNativeSize();

            // 報酬アイコン.
            itemIcon.sprite = asset.Reward;

            // 報酬名.
            itemName.text = data.next_reward.content_name;

            // 個数.
            if (1 < data.next_reward.quantity)
            {
                // A count is appended only above 1: quantity 3 gives the name followed by ×3, and
                // quantity 1 shows the name alone.
                itemName.text += "×" + data.next_reward.quantity;
            }

            // 次の報酬バック.
            nextBack.sprite = asset.FindSprite("eventtop_eventresult_back");
            nextBack.SetNativeSize();

            // 次の報酬テキスト.
            nextLabel.sprite = asset.FindSprite("eventtop_eventresult_next");
            nextLabel.SetNativeSize();

            // 小アイコイコン.
            nextSymbol.sprite = asset.FindSprite("eventtop_eventresult_x");
            nextSymbol.SetNativeSize();

            // ライン.
            nextLine.sprite = asset.FindSprite("eventtop_eventresult_line");
            nextLine.SetNativeSize();

            // 次の報酬ポイント。
            nextPoint.text = data.next_item_quantity.quantity.ToString();

            // 小アイコイコン.
            nextIcon.sprite = ItemIcon.GetIcon(data.next_item_quantity.item_id);
            nextIcon.SetNativeSize();
        }
    }
}
