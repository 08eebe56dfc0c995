/*
 * Lays out a weapon's equipment slots. Slots at or beyond the weapon's slot count are hidden, and
 * filled slots show their materia. Only the first empty slot is clickable, and if the weapon is
 * hunting every slot is locked. Clicks from items are relayed through onClick.
 */
using System;
using UnityEngine;

namespace Materia.UI
{
	public interface IEquipItem
	{
		EquipItem.Type type { get; }
		int number { get; }
		int id { get; }
	}

	public class MateriaEquip: MonoBehaviour
	{
		[SerializeField] private EquipItem[] items;

		public enum Type
		{
			Select,
			Equip
		}
		public Action<IEquipItem> onClick;
		public Action onClose;

		public void Setup(Model.UserWeapon uWeapon, EquipItem.Type type)
		{
			// emptyLock becomes true after the first open empty slot. For example, with slot 4 and
			// one equipped materia, index 1 is clickable and indexes 2 and 3 are locked.
			bool emptyLock = false;
			bool hunting = uWeapon.hunting;
			for (int i = 0; i < items.Length; i++) {
				if (uWeapon.slot <= i) {
					items[i].SetActive(false);
				}
				else {
					items[i].SetActive(true);
					if (i < uWeapon.user_materials.Length) {
						// Slot numbers passed to items are 1-based.
						items[i].Setup(i + 1, uWeapon.user_materials[i], type);
						items[i].EnableClick(!hunting);
					}
					else {
						if (hunting || emptyLock) {
							items[i].Setup(i + 1, null, type);
							items[i].EnableClick(false);
						}
						else {
							items[i].Setup(i + 1, null, type);
							items[i].EnableClick(true);
							emptyLock = true;
						}
					}
				}
			}
		}

		public void ClickEvent(EquipItem item)
		{
			if (onClick != null) {
				onClick(item);
			}
		}

		public void OnClose()
		{
			if (onClose != null) {
				onClose();
			}
		}
	}
}
