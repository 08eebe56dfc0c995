/*
 * Cycles one item-quantity widget through the held items, showing each for a fixed interval and
 * wrapping back to the first. An itemIndex of -1 means nothing is shown, and the first Update that
 * finds items shows entry 0 at once. An empty or null list hides the widget and returns to that
 * state. Subclasses change the source list by overriding Quantities.
 */
using Nordatro;

namespace EventQuestEngine.UI
{
    using Menu;
    using Model;
    using UnityEngine;

    /// <summary>
    /// イベントアイテム.
    /// </summary>
    public class EventItem : MonoBehaviour
    {
        [SerializeField]
        private HomeEngine.UI.ItemQuantity itemQuantity;

        private float itemTimer;
        /// <summary>
        /// -1 marks the widget as not started, which makes the next Update restart from entry 0
        /// with no wait.
        /// </summary>
        private int itemIndex = -1;

        /// <summary>
        /// アクティブ.
        /// </summary>
        /// <param name="value">真でON.</param>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Restart()
        {
            itemQuantity.SetActive(false);
            // Resetting the index makes the next Update that finds items show entry 0 immediately.
            itemIndex = -1;
        }

        /// <summary>
        /// アイテム保有数の配列.
        /// </summary>
        /// <returns>配列.</returns>
        protected virtual ItemQuantity[] Quantities()
        {
            return EventQuestScene.Data.Items;
        }

        private void Update()
        {
            var quantities = Quantities();

            // 保有アイテムがない場合は、隠す.
            if (quantities == null || quantities.Length == 0)
            {
                if (0 <= itemIndex)
                {
                    itemQuantity.Hide();
                    itemIndex = -1;
                }
                return;
            }

            // 未表示の場合は表示を開始.
            if (itemIndex < 0)
            {
                itemQuantity.SetActive(true);   // ON.
                itemIndex = 0;                  // 0番目から表示.
                itemTimer = 0f;                 // 即時更新.
            }

            // 表示する時間をカウント.
            if (0f < itemTimer)
            {
                // While time remains, the shown entry is kept. Once the timer runs out, the index
                // advances; with 3 items it goes 0, 1, 2, then back to 0.
                itemTimer -= Time.deltaTime;
                if (0f < itemTimer)
                {
                    return;
                }

                // 他のアイテム表示へ進める.
                itemIndex++;
                if (quantities.Length <= itemIndex)
                {
                    itemIndex = 0;
                }
            }

            // 表示時間を再度設定.
            itemTimer = UserManager.ItemSwitchInterval;

            // 表示を更新.
            itemQuantity.Setup(
                quantities[itemIndex].item_id,
                quantities[itemIndex].item_name,
                quantities[itemIndex].quantity.ToString());
        }

        /// <summary>
        /// アイテム表示時間をリセット.
        /// </summary>
        public void ItemTimerReset()
        {
            // A tiny positive value makes the next frame longer than 0.01 seconds advance to the
            // following item instead of waiting out the full interval.
            itemTimer = 0.01f;
        }
    }
}
