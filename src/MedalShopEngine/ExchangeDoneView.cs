/*
 * Shows the completion screen after a medal shop exchange. Show sets the title and back button,
 * writes the selected item's name and the current medal count, activates the view, then asks
 * MedalShopScene to update the shop. Back returns to the list view.
 */
using UnityEngine;
using AssetLoad;
using Common;
using MedalShopEngine;

namespace MedalShopEngine
{
    public class ExchangeDoneView : MonoBehaviour, IView
    {
        // アイテム名称
        [SerializeField] private UILabel itemNameLabel;
        // メダルの所持数
        [SerializeField] private UILabel medalAmountLabel;

        public void Show()
        {
            var scene = Nordatro.SingletonMonoBehaviour<MedalShopScene>.Instance;
            scene.SetTitle("交換完了!!");
            scene.ShowBackButton(true);

            SetParams(scene.SelectedItem);

            gameObject.SetActive(true);

            Nordatro.SingletonMonoBehaviour<MedalShopScene>.Instance.UpdateMedalShop();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Back()
        {
            var scene = Nordatro.SingletonMonoBehaviour<MedalShopScene>.Instance;
            scene.SwitchToListView();
        }

        public void SetParams(Model.MedalShopItem shopItem)
        {
            // Only the Weapon and Item content types set the name; any other type leaves the
            // previous label text in place.
            if (shopItem.content_type == "Weapon")
            {
                itemNameLabel.text = shopItem.weapon.name;
            }
            else if (shopItem.content_type == "Item")
            {
                itemNameLabel.text = shopItem.item.name;
            }
            medalAmountLabel.text = Menu.UserManager.medal.ToString();
        }
    }
}
