/*
 * Fills one weapon cell of the medal shop list and keeps its exchange button in step with the
 * player's medal count. Setup writes the name, stats, price and sprite names, starts loading the
 * face texture and stores the item in ShopItem, which CheckItemPrice reads later. Press and drag
 * events go to the OpenWeaponDetail base, and the loaded texture is unloaded when the cell is
 * destroyed.
 */
using UnityEngine;
using System.Collections;
using Common;
using AssetLoad;
using FormationEngine;

namespace MedalShopEngine
{
    public class ExchangeWeapon : OpenWeaponDetail
    {
        // 名称
        [SerializeField] private UILabel nameLabel;
        // HP
        [SerializeField] private UILabel hpLabel;
        // 攻撃
        [SerializeField] private UILabel attackLabel;
        // 防御
        [SerializeField] private UILabel defenseLabel;
        // 価格
        [SerializeField] private UILabel priceLabel;

        [SerializeField]
        private UISprite raritySprite;              // レアリティ
        [SerializeField]
        private UISprite weaponTypeSprite;          // 魔剣タイプ
        [SerializeField]
        private UISprite elementIconSprite;         // 属性アイコン
        [SerializeField]
        private UISprite elementSprite;             // 属性名
        [SerializeField]
        private UITexture faceTexture;              // 顔

        [SerializeField]
        private UIButton exchangeButton;             //交換ぼたん

        public Model.MedalShopItem ShopItem { get; set; }

        public void Setup(Model.MedalShopItem shopItem)
        {
            Model.Weapon weapon = shopItem.weapon;

            // An item without a weapon leaves the cell untouched, including ShopItem, which keeps
            // its previous value.
            if (weapon == null)
            {
                return;
            }

            // 魔剣名
            nameLabel.text = weapon.name;

            //パラメータ
            hpLabel.text = weapon.max_hp.ToString();
            attackLabel.text = weapon.max_attack.ToString();
            defenseLabel.text = weapon.max_defense.ToString();
            priceLabel.text = shopItem.price.ToString ();

            // Sprite names are built from the ids; for example, rarity 3 gives "rearity_3".
            // MakePixelPerfect then sizes the sprite to match that image.
            raritySprite.spriteName = string.Format ("rearity_{0}", weapon.rarity);
            raritySprite.MakePixelPerfect ();
            
            weaponTypeSprite.spriteName = string.Format("label_weapontype_{0}", weapon.weapon_type_id);
            elementIconSprite.spriteName = string.Format("icon_element_{0}", weapon.element_id);
            elementSprite.spriteName = string.Format("label_element_{0}", weapon.element_id);

            StartCoroutine(SetTexture(weapon));

            ShopItem = shopItem;
        }

        /// <summary>
        /// 魔剣の立ち絵テクスチャセットする
        /// </summary>
        /// <returns>The weapon texture.</returns>
        /// <param name="weapon">Weapon.</param>
        private System.Collections.IEnumerator SetTexture(Model.Weapon weapon)
        {
            // The bundle must finish loading before the texture is read from it, and the parts
            // object is disposed when the block ends; the texture stays on faceTexture until
            // OnDestroy unloads it.
            using (WeaponParts parts = new WeaponParts(weapon.id))
            {
                yield return StartCoroutine(parts.LoadBundle());
                faceTexture.mainTexture = parts.LoadTexture("stand_s1");
            }
        }

        void OnDestroy()
        {
            if (faceTexture.mainTexture != null)
            {
                Unloader.Texture(faceTexture.mainTexture);
                faceTexture.mainTexture = null;
            }
        }

        public void CheckItemPrice()
        {
            // The button is enabled when the price is at most the current medal count.
            // WeaponListView calls this on every Show, so the buttons follow changes to the medal
            // count.
            exchangeButton.isEnabled = (ShopItem.price <= Menu.UserManager.medal);
        }

        void OnPress(bool isPress)
        {
            this.Press(isPress);
        }

        void OnDrag(Vector2 delta)
        {
            this.delta = delta;
        }
    }
}
