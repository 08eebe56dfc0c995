/*
 * Runs the materia slot window. Show fills the slot list for the current weapon and hooks up its
 * tap and close callbacks. Once HideWindow has set IsHide, Update deactivates the window after the
 * Hide animation reaches its end.
 */
using UnityEngine;
using UnityEngine.UI;
using SmoothMoves;
using WeaponStatus.Task;
using Nordatro;

namespace WeaponStatus.UI {
	public class MateriaSlot : MonoBehaviour {
		[SerializeField]
		private MateriaEquip materiaEquip;
		[SerializeField]
		private Animator animator;

		private AnimatorStateInfo info;

		public bool IsActive{ get { return gameObject.activeSelf;}}

		private void Update()
		{
			if (animator.isActiveAndEnabled && animator.GetBool("IsHide"))
			{
				info = animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Hide") && 1.0f <= info.normalizedTime)
				{
					SetActive (false);
				}
			}
		}

		public void SetActive(bool value)
		{
			gameObject.SetActive (value);
		}

		public void Show()
		{
			SetActive (true);
			var uWeapon = StatusManager.Data.UserWeapon;
			materiaEquip.Setup (uWeapon);
			materiaEquip.onClick = ClickEvent;
			materiaEquip.onClose = CloseEvent;
		}

		private void ClickEvent(IEquipItem item)
		{

			// A slot holding materia (id above 0) requests removal of that slot. An empty slot
			// selects that slot number and hides the window.
			if (0 < item.id)
			{
				StatusManager.State.SlotRemove = item.number;
			}else
			{
				StatusManager.State.SlotNumber = item.number;
				HideWindow();
			}
			SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
		}

		private void CloseEvent()
		{
			// Closing sends the Status event before the hide animation starts.
			StatusManager.State.SendEvent (EventKey.Status);
			HideWindow ();
		}

		public void HideWindow()
		{
			if (!animator.GetBool ("IsHide"))
			{
				animator.SetBool ("IsHide", true);
			}
		}
	}
}
