/*
 * Fills the profile tab from an atlas and weapon data. The status block (level, HP, LP, attack,
 * defense, arts level, mature value and the two rank icons) is shown only when a user weapon is
 * passed and WeaponDetail.Instance.IsProfileStatus is true. Otherwise the status block is hidden
 * and the ability block is moved up into its place. The arts and skill texts always come from the
 * base weapon, so they appear in both layouts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WeaponDetailEngine
{
    public class Profile : MonoBehaviour
    {
        [SerializeField] private RectTransform statusTrans;
        [SerializeField] private RectTransform abilityTrans;
        [SerializeField] private Image statusFlame;
        [SerializeField] private Image abilityFlame;
        [SerializeField] private Image tabButton;

        [SerializeField] private Text levelLabel;
        [SerializeField] private Text hpLabel;
        [SerializeField] private Text lpLabel;
        [SerializeField] private Image attackRank;
        [SerializeField] private Text attackLabel;
        [SerializeField] private Image defenseRank;
        [SerializeField] private Text defenseLabel;
        [SerializeField] private Text blazeName;
        [SerializeField] private Text blazeLevel;
        [SerializeField] private Text blazeText;
        [SerializeField] private Text blazeCost;
        [SerializeField] private Text skillName;
        [SerializeField] private Text skillText;
        [SerializeField] private Text karmaLabel;
        
        #region - Method -

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(Nordatro.AtlasData atlas, Model.Weapon weapon, Model.UserWeapon userWeapon)
        {
            statusFlame.sprite = atlas.FindSprite("bg_detail_profile_status");
            abilityFlame.sprite = atlas.FindSprite("bg_detail_profile_skill");
            tabButton.sprite = atlas.FindSprite("tab_detail_profile");

            // Both checks matter: ShowSimplified passes a user weapon but sets IsProfileStatus
            // false, and Show(weapon) passes null, so only Show(userWeapon) reaches this branch.
            if (userWeapon != null && WeaponDetailEngine.WeaponDetail.Instance.IsProfileStatus)
            {
                statusTrans.gameObject.SetActive(true);
                abilityTrans.gameObject.SetActive(true);
                // Reset to zero because an earlier Setup on the same object may have shifted the
                // block in the other branch.
                abilityTrans.anchoredPosition = Vector2.zero;

                levelLabel.text = (userWeapon.level).ToString();
                hpLabel.text = (userWeapon.max_hp).ToString();
                lpLabel.text = (userWeapon.max_lp).ToString();
                attackLabel.text = (userWeapon.attack).ToString();
                defenseLabel.text = (userWeapon.defense).ToString();
                blazeLevel.text = (userWeapon.weapon_arts_level).ToString();
                karmaLabel.text = (userWeapon.mature).ToString();
                attackRank.sprite = Nordatro.UI.IconAtlas.ParameterRank(userWeapon.attack_rank);
                defenseRank.sprite = Nordatro.UI.IconAtlas.ParameterRank(userWeapon.defense_rank);
            }
            else
            {
                statusTrans.gameObject.SetActive(false);
                abilityTrans.gameObject.SetActive(true);
                // Raised 132 units on y to fill the space left by the hidden status block.
                abilityTrans.anchoredPosition = new Vector2(0f, 132f);
            }

            // weapon_arts and weapon_skill are dereferenced without a null check, so the weapon
            // must carry both.
            blazeName.text = weapon.weapon_arts_suffix;
            blazeText.text = weapon.weapon_arts.description;
            blazeCost.text = weapon.weapon_arts.cost.ToString();
            skillName.text = weapon.weapon_skill.name;
            skillText.text = weapon.weapon_skill.description;
        }

        #endregion
    }
}
