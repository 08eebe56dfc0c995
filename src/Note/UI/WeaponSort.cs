/*
 * Shows and hides the weapon sort menu. SetActive(true) binds MenuClose and opens the menu with
 * the saved sort. MenuClose stores a chosen sort, rebuilds the weapon list and sets IsHide. Update
 * then deactivates the object once the Hide animation has finished.
 */
using Nordatro;
using Nordatro.Sort.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Note.UI
{
	public class WeaponSort : MonoBehaviour
	{
		[ SerializeField]
		WeaponMenu menu = null;

		[SerializeField]
		Animator animator = null;
		AnimatorStateInfo info;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
			if (value)
			{
				menu.onClose = MenuClose;
				menu.Setup(NoteManager.Data.WeaponSort);
			}
		}

		void Update()
		{
			if (animator.isActiveAndEnabled)
			{
				// The object is deactivated only after IsHide is set and the Hide state has played
				// to its end.
				if (animator.GetBool("IsHide"))
				{
					info = animator.GetCurrentAnimatorStateInfo(0);
					if(info.IsName("Hide"))
					{
						if (1f <= info.normalizedTime)
						{
							SetActive(false);
						}
					}
				}
			}
		}

		public void MenuClose(Nordatro.Sort.WeaponSort sort)
		{
			// Once IsHide is set, further close calls are ignored. A null sort closes the menu
			// without changing anything.
			if (!animator.GetBool("IsHide"))
			{
				if (sort != null)
				{
					NoteManager.Data.WeaponSort = sort;
					SortMenuData.NoteWeaponSort = sort;
					NoteManager.Front.Weapons.Setup();
				}
				animator.SetBool("IsHide", true);
			}
		}
	}
}
