/*
 * Sub menu button that shows a menu entry's image at native size and, when clicked, follows the
 * entry's link.
 */
namespace EventVenue.UI
{
    using HomeEngine.UI;
    using UnityEngine;
    using UnityEngine.UI;
    using Model;

    /// <summary>
    /// メニューボタン.
    /// </summary>
    public class SubButton : MonoBehaviour
    {
        [SerializeField]
        private Image image;

        private string linkTo;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// セットアップ。
        /// </summary>
        /// <param name="menu"></param>
        public void Setup(EventMenu menu)
        {
            var asset = EventVenueManager.Asset;
            linkTo = menu.link_to;

            // ジャンルのアイコン。
            image.sprite = asset.FindSprite(menu.image_name);
            image.SetNativeSize();
        }

        // ボタンイベント。
        public void ClickEvent()
        {
            // Uses the link from the last Setup; before any Setup it is null.
            StilBanner.LinkEvent(linkTo);
        }
    }
}
