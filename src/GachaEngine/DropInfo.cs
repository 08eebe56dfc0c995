/*
 * Fills the drop result panel for one drawn weapon: element, rarity and type icons plus the name,
 * then a message that is the weapon's intro text for a new arrival or, for a repeat, a fixed line
 * followed by the mature value and max level.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine
{
	public class DropInfo : MonoBehaviour
	{
		[SerializeField]
		Image elementIcon;
		[SerializeField]
		Image rarityIcon;
		[SerializeField]
		Image typeIcon;
		[SerializeField]
		Text weaponName;
		[SerializeField]
		Text message;

		public void Setup(Model.UserWeapon userWeapon)
		{
			Model.Weapon weapon = userWeapon.weapon;

			elementIcon.sprite = Nordatro.UI.IconAtlas.ElementIcon(weapon.element_id);
			// Each icon is resized to its sprite's native size right after assignment, so atlas
			// sprites of different sizes are not stretched.
			elementIcon.SetNativeSize();
			rarityIcon.sprite = Nordatro.UI.IconAtlas.RarityDetailIcon(weapon.rarity_code);
			rarityIcon.SetNativeSize();
			typeIcon.sprite = Nordatro.UI.IconAtlas.WeaponTypeIcon(weapon.weapon_type_id);
			typeIcon.SetNativeSize();
			weaponName.text = weapon.name;

			if (userWeapon.new_arrival) {
				message.text = userWeapon.weapon.intro;
			} else {
				message.text = "魔剣の新たなる扉が開かれた！\n";
				message.text += "熟度：" + userWeapon.mature + "\n";
				message.text += "最大Lv：" + userWeapon.max_level;
			}
		}
	}
}
