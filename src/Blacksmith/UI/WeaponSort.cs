/*
 * Shows the sort menu for one work type and closes it through an animator flag. Show hooks the
 * menu's close callback and loads the saved sort. MenuClose saves and applies a new sort, rebuilds
 * the weapon list, then sets IsHide. Update deactivates the object once the Hide clip has
 * finished.
 */
using Nordatro;
using Nordatro.Sort.UI;
using Nordatro.UI;
using Model;
using UnityEngine;
using Blacksmith;

namespace Blacksmith.UI
{
	public class WeaponSort : MonoBehaviour
	{
		[SerializeField]
		private WeaponMenu menu;
		[SerializeField]
		private Animator animator;
		private AnimatorStateInfo info;
		private WorkType type;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Show(WorkType type)
		{
			SetActive(true);
			this.type = type;
			menu.onClose = MenuClose;

			menu.Setup(BlacksmithManager.Data.GetSort(type));
		}

		private void Update()
		{
			if (animator.isActiveAndEnabled && animator.GetBool("IsHide")) {
				info = animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Hide") && 1 <= info.normalizedTime)
					SetActive(false);
			}
		}

		public void MenuClose(Nordatro.Sort.WeaponSort sort)
		{
			// Once hiding has started, further closes are ignored; a null sort closes the menu
			// without saving.
			if (animator.GetBool("IsHide"))
				return;

			if (sort != null) {
				BlacksmithManager.Data.SaveSort(type, sort);
				BlacksmithManager.Data.SetSort(type, sort);
				BlacksmithManager.UI.Weapon.Setup(type);
			}
			animator.SetBool("IsHide", true);
		}
	}
}
