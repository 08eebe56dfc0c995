/*
 * Top screen of the medal shop: Show sets the title, hides the back button, writes the player's
 * medal count and activates the view. This view owns its banner texture: setting a new one
 * destroys the previous one, and OnDestroy destroys whatever is still assigned.
 */
using UnityEngine;
using MedalShopEngine;
using Common;
using AssetLoad;

namespace MedalShopEngine
{
    public class TopView : MonoBehaviour, IView
    {
        [SerializeField] private UILabel medalAmountLabel;
        [SerializeField] private UITexture bannerTexture;

        public void Show()
        {
            var scene = Nordatro.SingletonMonoBehaviour<MedalShopScene>.Instance;

            scene.SetTitle("メダル交換");
            scene.ShowBackButton(false);

            UpdateMedalAmount(Menu.UserManager.medal);

            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Left empty; Show hides the back button on this view.
        /// </summary>
        public void Back()
        {
        }

        /// <summary>
        /// メダルの数値を変更する
        /// </summary>
        /// <param name="value">Value.</param>
        private void UpdateMedalAmount(int value)
        {
            medalAmountLabel.text = value.ToString();
        }

        public void SetBannerTexture(Texture2D texture)
        {
            ClearBanner();
            bannerTexture.mainTexture = texture;
        }

        void OnDestroy()
        {
            ClearBanner();
        }

        private void ClearBanner()
        {
            if (bannerTexture.mainTexture != null)
            {
                Destroy(bannerTexture.mainTexture);
                bannerTexture.mainTexture = null;
            }
        }
    }
}
