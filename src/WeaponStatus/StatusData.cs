/*
 * Holds the weapon shown on the status screen and the grades of that weapon to switch between.
 * SetUserWeapon fills UserWeapon, Weapons and currentIndex together, so CurrentWeapon is valid
 * only after it runs.
 */
using System;
using Model;
using UnityEngine;
using Nordatro;
using System.Collections.Generic;

namespace WeaponStatus
{
	public partial class StatusData
	{
		public UserWeapon UserWeapon
		{
			get;
			private set;
		}

		int currentIndex;
		public Weapon[] Weapons
		{
			get;
			private set;
		}

		public Weapon CurrentWeapon
		{
			get
			{
				return Weapons [currentIndex];
			}
		}

		public void SetUserWeapon(UserWeapon userWeapon)
		{
			userWeapon.weapon = MasterData.GetWeapon (userWeapon.weapon_id);
			UserWeapon = userWeapon;

			// Example: id 1203 gives grade 3 and base 12, so ids 1203, 1202 and 1201 are looked
			// up, highest first, and any with no master entry are skipped.
			int weaponRarity = userWeapon.weapon_id % 100;
			int weaponIndex = userWeapon.weapon_id / 100;

			List<Weapon> weaponList = new List<Weapon>();
			for (int index = weaponRarity; 0 < index; index--) {
				int weaponId = weaponIndex * 100 + index;
				Weapon weapon  = MasterData.GetWeapon (weaponId);
				if (weapon != null) {
					weaponList.Add (weapon);
				}
			}
			Weapons = weaponList.ToArray ();

			SetCurrentWepon (userWeapon.weapon_id);
		}

		public void SetCurrentWepon(int weaponId)
		{
			// If no entry has weaponId, FindIndex returns -1 and CurrentWeapon then throws.
			currentIndex = Array.FindIndex<Weapon> (Weapons, (weapon) => {
				return weapon.id == weaponId;
			});
		}

		public void Clear()
		{
			UserWeapon = null;
			Weapons = null;
			ClearMateria();
		}
	}
}
