/*
 * Fills the venue's event board from EventTop. Each of four panels is shown or hidden by its stage
 * flag, the visible ones are set up, and the board title sprite is chosen by stage. EventComplete
 * shows the end-of-rewards image. All sprites come from the venue asset holder by name, so they
 * must be loaded before Setup.
 */
namespace EventVenue.UI
{
    using Model;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// イベントの現前状況や報酬.
    /// </summary>
    public class EventBoard : MonoBehaviour
    {
        [SerializeField]
        private Image boardImage;

        [SerializeField]
        private Image boardTitle;

        [SerializeField]
        private EventRule eventRule;

        [SerializeField]
        private EventResult eventResult;

        [SerializeField]
        private EventReward eventReward;

        [SerializeField]
        private EventComplete eventComplete;

        public void Setup(EventTop data)
        {
            var asset = EventVenueManager.Asset;

            // ボード。
            boardImage.sprite = asset.FindSprite("bg_eventtop_eventresult");
            boardImage.SetNativeSize();

            // オブジェクトの有効 / 無効を設定。
            eventRule.SetActive(data.IsRuleFlame());
            eventResult.SetActive(data.IsScoreFlame());
            eventReward.SetActive(data.IsRewardFlame());
            eventComplete.SetActive(data.IsRewardComplatedFlame());

            // 各オブジェクトを開く。
            if (data.IsRuleFlame())
            {
                // Each matching stage overwrites the title, so when several flags hold, the last
                // one checked wins. When none holds, the title keeps its previous sprite.
                boardTitle.sprite = asset.FindSprite("eventtop_eventresult_eventrule");
                eventRule.Setup(data);
            }

            if (data.IsScoreFlame())
            {
                boardTitle.sprite = asset.FindSprite("eventtop_eventresult_result");
                eventResult.Setup(data);
            }

            if (data.IsRewardFlame())
            {
                boardTitle.sprite = asset.FindSprite("eventtop_eventresult_nextreward");
                eventReward.Setup(data);
            }

            if (data.IsRewardComplatedFlame())
            {
                boardTitle.sprite = asset.FindSprite("next_items_nothing_text");
                eventComplete.Setup();
            }

            // Sized after the final title choice, so only that sprite's native size applies.
            boardTitle.SetNativeSize();
        }
    }

    public class EventComplete : MonoBehaviour
    {
        [SerializeField]
        private Image image;

        /// <summary>
        /// 活性化。
        /// </summary>
        /// <param name="value"></param>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// Sets the image without resizing it.
        /// </summary>
        public void Setup()
        {
            image.sprite = EventVenueManager.Asset.FindSprite("next_items_nothing");
        }
    }
}
