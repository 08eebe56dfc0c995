/*
 * Fills the name plate. The frame comes from the passed atlas, and the weapon type, element and
 * rarity icons come from the shared IconAtlas, each sized to its sprite. The weapon's name goes
 * into the text label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WeaponDetailEngine
{
    public class WeaponName : MonoBehaviour
    {
        [SerializeField] private Image nameFlame;
        [SerializeField] private Image weaponIcon;
        [SerializeField] private Image elementIcon;
        [SerializeField] private Image rarityIcon;
        [SerializeField] private Text nameText;

        #region - Method -

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(Nordatro.AtlasData atlas, Model.Weapon weapon)
        {
            nameFlame.sprite = atlas.FindSprite("bg_detail_weaponname");
            weaponIcon.sprite = Nordatro.UI.IconAtlas.WeaponTypeIcon(weapon.weapon_type_id);
            // SetNativeSize follows each sprite assignment so icons of different sizes show
            // unscaled.
            weaponIcon.SetNativeSize();
            elementIcon.sprite = Nordatro.UI.IconAtlas.ElementIcon(weapon.element_id);
            elementIcon.SetNativeSize();
            rarityIcon.sprite = Nordatro.UI.IconAtlas.RarityDetailIcon(weapon.rarity_code);
            rarityIcon.SetNativeSize();
            nameText.text = weapon.name;
        }

        #endregion
    }
}
