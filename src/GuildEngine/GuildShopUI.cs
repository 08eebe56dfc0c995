/*
 * Fills the shared scroll grid owned by GuildSceneManager's GeneralUI with one shop entry per
 * label in shopItemList, in list order. CreateShopItems instantiates every entry first, then
 * repositions the grid, turns on the scroll camera and resets the scrollbar, so those layout steps
 * see all the new children.
 */
using Nordatro;
using System.Collections.Generic;
using UnityEngine;

namespace GuildEngine
{
    public class GuildShopUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject shopPrefab;

        private List<string> shopItemList = new List<string>() {
            "ギルドメンバー+2",
            "ロール1",
            "ロール2",
            "ロール3"
        };

        private void InstantiateShopItem(string str)
        {
            var shopItem = Object.Instantiate(shopPrefab);
            // Each entry is parented to the grid and then has its local position and scale reset,
            // so it takes the grid's layout instead of the prefab's transform before
            // GridReposition arranges it.
            shopItem.transform.SetParent(SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.Grid.transform);
            shopItem.transform.localPosition = Vector3.zero;
            shopItem.transform.localScale = Vector3.one;

            shopItem.GetComponent<GuildShopItemParts>().SetupParts(str);
            shopItem.GetComponent<GuildShopItemParts>().SetupCamera(SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.DraggableCamera);
        }

        public void CreateShopItems()
        {
            foreach (var str in shopItemList)
            {
                InstantiateShopItem(str);
            }
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.GridReposition(130);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ScrollCameraActive(true);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.Scrollbar.ResetPosition();
        }
    }
}
