/*
 * Rule panel: Setup shows the leaflet image and keeps its id and title, which OpenLeaflet later
 * hands to the front scene's leaflet viewer.
 */
namespace EventVenue.UI
{
    using Nordatro;
    using Model;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// イベントルールパーツ。
    /// </summary>
    public class EventRule : MonoBehaviour
    {
        [SerializeField]
        private Image leaflet;     // ルール画像。

        private int assetId;    // 画像ID。
        private string title;   // タイトル。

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
            var asset = EventVenueManager.Asset;

            // 画像Id.
            assetId = data.leaflet_id;

            // タイトル.
            title = data.leaflet_title;

            // イメージ。
            leaflet.sprite = asset.FindSprite(data.leaflet_image_name);
            leaflet.SetNativeSize();
        }

        /// <summary>
        /// ルール画像の表示。
        /// </summary>
        public void OpenLeaflet()
        {
            // Uses the id and title from the last Setup; before any Setup they are 0 and null.
            SingletonMonoBehaviour<SceneFront>.TryAction(front =>
            {
                front.Leaflet.Show(assetId, title, false, null);
            });
        }
    }
}
