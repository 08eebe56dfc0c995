/*
 * Builds sprite names for a weapon's icons by appending its rarity or one of its ids to a fixed
 * prefix; e.g. weapon_type_id 2 gives "icon_weapon_type_2" and "arms_2".
 */
using Model;

namespace ModelExtension
{
	public static class WeaponExtension
	{
		public static string RarityIconSpriteName( this Weapon weapon )
		{
			return "rarity_" + weapon.rarity;
		}

		public static string ElementIconSpriteName( this Weapon weapon )
		{
			return "icon_element_" + weapon.element_id;
		}

		public static string WeaponTypeIconSpriteName( this Weapon weapon )
		{
			return "icon_weapon_type_" + weapon.weapon_type_id;
		}

		public static string AttackTypeIconSpriteName( this Weapon weapon )
		{
			return "icon_atktype_" + weapon.attack_type_id;
		}

		public static string WeaponTypeLabelSpriteName( this Weapon weapon )
		{
			return "arms_" + weapon.weapon_type_id;
		}
	}
}
