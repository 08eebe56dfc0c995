/*
 * Shows the slot panel for one weapon in either select or equip mode, and turns item clicks into
 * slot numbers on the shared MateriaManager.State. Closing only sets the IsHide animator flag, and
 * Update deactivates the object once the Hide state has played through.
 */
using UnityEngine;
using System;
using Model;
using Story;
using Nordatro;
using Materia.Task;

namespace Materia.UI {
	public class MateriaSlot : MonoBehaviour {
		[SerializeField] MateriaEquip materiaEquip;
		[SerializeField] Animator animator;
		AnimatorStateInfo info;

		public bool IsActive {
			get { return gameObject.activeSelf; }
		}
		void Update() {
			// Polls only after a hide was requested; a normalizedTime of 1 or more means the Hide
			// clip has finished one pass.
			if (animator.isActiveAndEnabled && animator.GetBool("IsHide")) {
				info = animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Hide") && 1 <= info.normalizedTime) {
					SetActive(false);
				}
			}
		}
		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}
		public void ShowSelect(UserWeapon uWeapon) {
			SetActive(true);
			materiaEquip.Setup(uWeapon, EquipItem.Type.Select);
			materiaEquip.onClick = ClickEvent;
			materiaEquip.onClose = CloseEvent;
		}
		public void ShowEquip(UserWeapon uWeapon) {
			SetActive(true);
			materiaEquip.Setup(uWeapon, EquipItem.Type.Equip);
			materiaEquip.onClick = ClickEvent;
			materiaEquip.onClose = CloseEvent;
		}
		/// <summary>
		/// In both modes an item with a positive id is written to SlotRemove and an item with id 0
		/// or less to SlotNumber. Only an empty item in select mode also hides the window: a
		/// select-mode item numbered 2 with id 0 sets SlotNumber to 2 and starts the hide
		/// animation.
		/// </summary>
		void ClickEvent(IEquipItem item) {
			if (item.type == EquipItem.Type.Equip) {
				//	外す
				if (0 < item.id) {
					MateriaManager.State.SlotRemove = item.number;
				} else {
					MateriaManager.State.SlotNumber = item.number;
				}
			}
			//	装備
			else {
				if (0 < item.id) {
					MateriaManager.State.SlotRemove = item.number;
				} else {
					MateriaManager.State.SlotNumber = item.number;
					HideWindow();
				}
			}
			SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
		}
		void CloseEvent() {
			// WeaponItem.OnClickAction accepts a new weapon only while WeaponId is 0, so clearing
			// it here lets the list pick again.
			MateriaManager.State.WeaponId = 0;
			HideWindow();
		}
		public void HideWindow() {
			// The guard keeps repeated calls from setting the flag again while the hide is already
			// running.
			if (!animator.GetBool("IsHide")) {
				animator.SetBool("IsHide", true);
			}
		}
	}
}
