/*
 * Groups master weapons that share one base id by evolve count. A weapon with another base id is
 * ignored, and a repeated evolve count replaces the earlier weapon.
 */
using System.Collections.Generic;

namespace CollectionEngine
{
	public class WeaponBaseSet
	{
		public int BaseId { get; private set; }

		Dictionary<int, Model.Weapon> evolveWeapons = new Dictionary<int, Model.Weapon>();

		public WeaponBaseSet(int baseId)
		{
			BaseId = baseId;
		}

		/// <summary>
		/// An evolve count never added yields null.
		/// </summary>
		public Model.Weapon this[int index] { get { return evolveWeapons.ContainsKey(index) ? evolveWeapons[index] : null; } }

		public void Add(Model.Weapon weapon)
		{
			if (BaseId != weapon.base_id) return;
			evolveWeapons[weapon.evolve_count] = weapon;
		}
	}
}
