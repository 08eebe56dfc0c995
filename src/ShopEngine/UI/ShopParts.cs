/*
 * One shop signboard in the portal grid. Setup sizes the image to the shop's signboard texture and
 * connects the drag camera. OnShop either sends the diamond shop scene event, or stores the shop
 * id and sends the Shop event.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using Model;

namespace ShopEngine.UI
{
    public class ShopParts : MonoBehaviour
    {
        [SerializeField]
        private UIDragCamera dragCamera;

        [SerializeField]
        private RawImage uiImage;

        [SerializeField]
        private LayoutElement layout;

        private Model.Shop shop;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(Model.Shop data, UIDraggableCamera draggable)
        {
            this.shop = data;
            if (draggable != null)
            {
                dragCamera.draggableCamera = draggable;
            }
            var tex = ShopManager.Asset.GetSignboard(shop.texture_name);
            uiImage.texture = tex;
            layout.preferredWidth = tex.width;
            layout.preferredHeight = tex.height;
        }
        public void OnShop()
        {
            // Diamond shops skip ShopId and the shop state machine entirely.
            if (shop.diamond)
            {
                Nordatro.SceneManager.TrySendEvent(SceneSendKey.DiamondShop);
                return;
            }
            ShopManager.Data.ShopId = shop.id;
            ShopManager.State.SendEvent(ShopEngine.Task.SendKey.Shop);
        }
    }
}
