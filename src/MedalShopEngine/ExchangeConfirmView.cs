/*
 * Shows the confirmation screen for one medal shop exchange, filled from the item that
 * MedalShopScene currently has selected. Show makes the back button visible, activates the view
 * and fills it: weapon entries load a stand texture through a coroutine, and item entries use a
 * sprite icon. Hide deactivates the view and unloads any loaded stand texture, and Back returns
 * the scene to its list view.
 */
using UnityEngine;
using AssetLoad;
using Common;
using MedalShopEngine;

namespace MedalShopEngine
{
    public class ExchangeConfirmView : MonoBehaviour, IView
    {
        // 交換費用
        [SerializeField] private UILabel priceLabel;
        // アイテム名称
        [SerializeField] private UILabel itemNameLabel;
        // メダルの所持数
        [SerializeField] private UILabel medalAmountLabel;
        // 魔剣の立ち絵Texture
        [SerializeField] private UITexture weaponStandTexture;
        // アイテムのアイコン
        [SerializeField] private UI2DSprite itemSprite;
        // 交換ボタン
        [SerializeField] private UIButton exchangeButton;

        [SerializeField] private GameObject karmaObject; // 因縁Object

        [SerializeField] private UILabel karmaValue; // 因縁の進行度(0 -> 1)

        public void Show()
        {
            var scene = Nordatro.SingletonMonoBehaviour<MedalShopScene>.Instance;
            scene.ShowBackButton(true);

            // Activation must come before SetParams, because the weapon branch starts a coroutine
            // and Unity does not start coroutines on an inactive object.
            gameObject.SetActive(true);

            SetParams(scene.SelectedItem);
        }

        public void Hide()
        {
            gameObject.SetActive(false);

            if (weaponStandTexture.mainTexture != null)
            {
                Unloader.Texture(weaponStandTexture.mainTexture);
                weaponStandTexture.mainTexture = null;
            }
        }

        public void Back()
        {
            var scene = Nordatro.SingletonMonoBehaviour<MedalShopScene>.Instance;
            scene.SwitchToListView();
        }

        public void SetParams(Model.MedalShopItem shopItem)
        {
            // The karma row is hidden on every fill and shown again only for weapon items whose
            // mature value is above zero, so a previous weapon's row does not stay visible.
            karmaObject.SetActive (false);

            if (shopItem.content_type == "Weapon")
            {
                itemNameLabel.text = shopItem.weapon.name;
                weaponStandTexture.enabled = true;
                StartCoroutine(SetWeaponTexture(shopItem.weapon));
                itemSprite.enabled = false;

                if (shopItem.mature > 0)
                {
                    karmaObject.SetActive (true);
                    // For a mature value of 2 this reads "2 → 3": the current value, then that
                    // value plus one.
                    karmaValue.text = string.Concat (shopItem.mature, " → ", shopItem.mature + 1);
                }
            }
            else if (shopItem.content_type == "Item")
            {
                itemNameLabel.text = shopItem.item.name;
                weaponStandTexture.enabled = false;
                itemSprite.sprite2D = ItemIcon.GetIcon(shopItem.item.id);
                itemSprite.enabled = true;
            }
            priceLabel.text = shopItem.price.ToString();
            medalAmountLabel.text = Menu.UserManager.medal.ToString();

            // Exchange is allowed only when the owned medals cover the price: a price of 300 with
            // 250 medals disables the button, and 300 with 300 enables it.
            exchangeButton.isEnabled = (shopItem.price <= Menu.UserManager.medal);
        }

        /// <summary>
        /// 魔剣の立ち絵テクスチャセットする
        /// </summary>
        /// <returns>The weapon texture.</returns>
        /// <param name="weapon">Weapon.</param>
        private System.Collections.IEnumerator SetWeaponTexture(Model.Weapon weapon)
        {
            // The bundle is loaded before the texture is taken from it, and the parts object is
            // disposed when the block ends; the texture stays on the widget until Hide unloads it.
            using (WeaponParts parts = new WeaponParts(weapon.id))
            {
                yield return StartCoroutine(parts.LoadBundle());
                var tex = parts.LoadTexture("stand_s1");
                weaponStandTexture.mainTexture = tex;
            }
        }
    }
}
