/*
 * Header shop shortcuts. The diamond shop opens through the global scene manager, and the medal
 * shop through its scene singleton. For the item shop, the shop type is set to Item before the
 * event is sent, so the shop opens on that type.
 */
using ShopEngine;
using UnityEngine;
using Nordatro;

namespace RepairEngine
{
    public class HeaderButtons : MonoBehaviour
    {
        public void OnDiamondShop()
        {
            Nordatro.SingletonMonoBehaviour<Nordatro.SceneManager>.Instance.SendEvent(Nordatro.SceneSendKey.DiamondShop);
        }

        public void OnItemShop()
        {
            ShopManager.SetType(ShopEngine.Task.ShopType.Item);
            Nordatro.SceneManager.TrySendEvent(Nordatro.SceneSendKey.Shop);
        }

        public void OnMedalShop()
        {
            Nordatro.SingletonMonoBehaviour<MedalShopEngine.MedalShopScene>.Instance.SetMedalShop();
        }
    }
}
