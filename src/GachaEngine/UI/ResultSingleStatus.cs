/*
 * Fills the stat panel for one UserWeapon. The weapon type, element, rarity and rank sprites come
 * from IconAtlas and are set to native size. Name, level and stats go into text fields, and the
 * karma area shows either a before-and-after pair or a single value.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;

namespace GachaEngine.UI
{
    public class ResultSingleStatus : MonoBehaviour
    {
        [SerializeField]
        Image typeIcon;
        [SerializeField]
        Image elementIcon;
        [SerializeField]
        Image rarityIcon;
        [SerializeField]
        Text nameText;
        [SerializeField]
        Text levelCurrent;
        [SerializeField]
        Text levelMaximum;
        [SerializeField]
        Text karmaText;
        [SerializeField]
        Text karmaBeforeText;
        [SerializeField]
        Text karmaAfterText;
        [SerializeField]
        Text hpText;
        [SerializeField]
        Text lpText;
        [SerializeField]
        Text atkText;
        [SerializeField]
        Text defText;
        [SerializeField]
        Image atkRank;
        [SerializeField]
        Image defRank;
        [SerializeField]
        GameObject karmaUp;

        public void Setup(UserWeapon userWeapon)
        {
            var weapon = userWeapon.weapon;

            typeIcon.sprite = Nordatro.UI.IconAtlas.WeaponTypeIcon(weapon.weapon_type_id);
            typeIcon.SetNativeSize();

            elementIcon.sprite = Nordatro.UI.IconAtlas.ElementIcon(weapon.element_id);
            elementIcon.SetNativeSize();

            rarityIcon.sprite = Nordatro.UI.IconAtlas.RarityIcon(weapon.rarity_code);
            rarityIcon.SetNativeSize();

            nameText.text = weapon.name;

            levelCurrent.text = userWeapon.level.ToString();
            // Only the maximum carries the slash; level 12 of 40 gives "12" and "/40".
            levelMaximum.text = "/" + userWeapon.max_level;

            // The format groups thousands with the culture's separator and always keeps at least
            // one digit: 12345 becomes 12,345 with a comma separator, and 0 becomes 0.
            hpText.text = string.Format("{0:#,##0}", userWeapon.hp);
            lpText.text = string.Format("{0:#,##0}", userWeapon.lp);
            atkText.text = string.Format("{0:#,##0}", userWeapon.attack);
            defText.text = string.Format("{0:#,##0}", userWeapon.defense);

            // For an auto limit break, the before value is worked out as mature minus mature_diff.
            // For example, mature 3 with mature_diff 2 shows 1 then 3. Otherwise only mature is
            // shown.
            if (userWeapon.auto_limit_break)
            {
                karmaUp.SetActive(true);
                karmaText.gameObject.SetActive(false);

                karmaBeforeText.text = (userWeapon.mature - userWeapon.mature_diff).ToString();
                karmaAfterText.text = userWeapon.mature.ToString();
            }
            else
            {
                karmaUp.SetActive(false);
                karmaText.gameObject.SetActive(true);

                karmaText.text = userWeapon.mature.ToString();
            }

            atkRank.sprite = Nordatro.UI.IconAtlas.ParameterRank(userWeapon.attack_rank);
            atkRank.SetNativeSize();

            defRank.sprite = Nordatro.UI.IconAtlas.ParameterRank(userWeapon.defense_rank);
            defRank.SetNativeSize();
        }
    }
}
