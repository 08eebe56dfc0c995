/*
 * Lays out a weapon's materia slots and hides any item past the weapon's slot count. Filled slots
 * show their materia. Of the empty slots only the first is tappable, and none is when the weapon
 * is hunting.
 */
using UnityEngine;
using System;

namespace WeaponStatus.UI
{
	public class MateriaEquip : MonoBehaviour {
		[SerializeField]
		private EquipItem[] items;

		public Action<IEquipItem> onClick;

		public Action onClose;

		public void Setup(Model.UserWeapon uWeapon)
		{
			bool empty = false;
			bool hunting = uWeapon.hunting;
			for (int i = 0; i < items.Length; i++)
			{
				if (uWeapon.slot <= i)
				{
					items [i].SetActive (false);
				} else
				{
					items [i].SetActive (true);
					if (i < uWeapon.user_materials.Length)
					{
						items [i].Setup(i + 1,uWeapon.user_materials[i]);
						items[i].EnableClick(!hunting);
					} else 
					{
						// Example: slot 4 with two materia, not hunting. Items 0–1 are filled,
						// item 2 is empty and clickable, item 3 is empty and locked, and items
						// from 4 on are hidden.
						if (hunting || empty)
						{
							items [i].Setup(i + 1, null);
							items[i].EnableClick (false);
						} else
						{
							items [i].Setup(i + 1, null);
							items[i].EnableClick (true);
							empty = true;
						}
					}
				}
			}
		}

		public void ClickEvent(EquipItem item)
		{
			if (onClick != null)
			{
				onClick (item);
			}
		}

		public void OnClose()
		{
			if (onClose != null)
			{
				onClose ();
			}
		}
	}
}
