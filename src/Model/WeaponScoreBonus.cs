/*
 * Serializable bonus record: short and long descriptions, bonus type, weapon type id, rarity and
 * element id.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class WeaponScoreBonus
	{
		public string description;

		public string long_description;

		public string bonus_type;

		public int weapon_type_id;

		public int rarity;

		public int element_id;
	}
}
