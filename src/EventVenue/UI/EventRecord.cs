/*
 * One row of the event's score list. Setup draws the background and line sprites from the venue
 * assets and writes the score's name and value text.
 */
namespace EventVenue.UI
{
    using Model;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// イベントの記録.
    /// </summary>
    public class EventRecord : MonoBehaviour
    {
        [SerializeField]
        private Image backImage;

        [SerializeField]
        private Image lineImage;

        [SerializeField]
        private Text nameText;

        [SerializeField]
        private Text valueText;

        /// <summary>
        /// 活性化。
        /// </summary>
        /// <param name="value"></param>
        public void SetActive(bool value)
        {
            // Used by the result list to hide rows left over from a longer previous list.
            gameObject.SetActive(value);
        }

        /// <summary>
        /// セットアップ。
        /// </summary>
        /// <param name="score"></param>
        public void Setup(EventScore score)
        {
            // Both sprites are looked up by fixed names each time, so every row shows the same
            // background and line.
            var asset = EventVenueManager.Asset;

            // フォルダの背景イメージ。
            backImage.sprite = asset.FindSprite("eventtop_eventresult_back");
            backImage.SetNativeSize();

            // フォルダラインイメージ。
            lineImage.sprite = asset.FindSprite("eventtop_eventresult_line");
            lineImage.SetNativeSize();

            // 名前。
            nameText.text = score.name;

            // 値。
            valueText.text = score.value;
        }
    }
}
